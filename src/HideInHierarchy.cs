using System;

namespace ETHotfix
{
	/// <summary>
	/// Keeps a component out of the editor's hierarchy view; no effect here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class HideInHierarchy : Attribute
	{
	}
}
