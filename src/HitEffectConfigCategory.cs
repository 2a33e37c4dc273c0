namespace ETHotfix
{
	[ETModel.Config(-1073741824)]
	public  class HitEffectConfigCategory : ACategory<HitEffectConfig>
	{
	}

	/// <summary>
	/// Default, Flesh, Concrete and Metal are string arrays. Each entry packs its parts with '|',
	/// so an effect path cannot itself contain that character.
	/// </summary>
	public class HitEffectConfig : IConfig
	{
		/// <summary>
		///  id
		/// </summary>
		public long Id { get; set; }

		/// <summary>
		///  默认
		///(如何击中没配说明时会使用这个,格式:资源|时长|绑点;) 特效路径|特效时长|绑点|偏移|旋转|缩放 绑定点传arm_right时 不填写true或false 为默认绑定 绑定点传root时 不填写true或false 为默认世界坐标填写true为世界坐标  填写false为root下坐标
		/// </summary>
		public string[] Default;

		/// <summary>
		///  殭屍被击中死亡时播放特效的绑点
		/// </summary>
		public string DieEffcetSlot;

		/// <summary>
		///  肉类(数组随机)
		/// </summary>
		public string[] Flesh;

		/// <summary>
		///  混凝土
		/// </summary>
		public string[] Concrete;

		/// <summary>
		///  金属
		/// </summary>
		public string[] Metal;

	}
}
