using System;

namespace ETHotfix
{
	public enum ConfigType
	{
		Json,
		Server,
		Unity,
	}

	/// <summary>
	/// Marks a config category for ConfigComponent to load; the value is a ConfigType.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ConfigAttribute : Attribute
	{
		public int Type { get; }

		public ConfigAttribute(int type)
		{
			this.Type = type;
		}
	}
}
