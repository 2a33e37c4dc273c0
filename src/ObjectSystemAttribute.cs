using System;

namespace ETHotfix
{
	/// <summary>
	/// Marks a system class for EventSystem to find.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ObjectSystemAttribute : Attribute
	{
	}
}
