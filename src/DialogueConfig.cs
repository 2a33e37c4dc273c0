//自动生成代码 不要修改

namespace ETHotfix
{
	[Config((int)(ETHotfix.ConfigType.Json))]
	public class DialogueConfigCategory : ACategory<DialogueConfig>
	{
		
	}

	/// <summary>
	/// Only Id is indexed. DialogueId and stepId are ordinary fields with no dictionary of their
	/// own.
	/// </summary>
	public class DialogueConfig: IConfig
	{
		public long Id { get; set; }
		public int DialogueId;
		public int stepId;
		public int Type;
		public int IsFinalStep;
		public string Name;
		public float Delay;
		public string Icon;
		public string Content;
	}
	
}
