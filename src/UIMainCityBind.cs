/*
 * Binds the four main-city buttons from the collector when Init is called.
 */
namespace ETHotfix
{
    using ETModel;
	
	public class UIMainCityBind
	{
		public UIButton MissionBtn;
		public UIButton GunBtn;
		public UIButton CharacterBtn;
		public UIButton KnapackBtn;

		public void Init(ReferenceCollector referenceCollector)
		{
			// The keys differ from the field names: MissionBtn uses "Bat", GunBtn uses "Weapon",
			// CharacterBtn uses "character" and KnapackBtn uses "Knapack".
			MissionBtn = referenceCollector.Get<UnityEngine.GameObject>("Bat").GetComponent<UIButton>();
			GunBtn = referenceCollector.Get<UnityEngine.GameObject>("Weapon").GetComponent<UIButton>();
			CharacterBtn = referenceCollector.Get<UnityEngine.GameObject>("character").GetComponent<UIButton>();
			KnapackBtn = referenceCollector.Get<UnityEngine.GameObject>("Knapack").GetComponent<UIButton>();
		}
	}
}
