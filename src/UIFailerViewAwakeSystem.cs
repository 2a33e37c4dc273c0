/*
 * Passes the failure view's UIInfo and GameObject to UIViewBase.Awake.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
	[ObjectSystem]
	public class UIFailerViewAwakeSystem : AwakeSystem<UIFailerView, UIInfo, GameObject>
	{
		public override void Awake(UIFailerView self, UIInfo info, GameObject gameObject)
		{
			self.Awake(info, gameObject);
		}
	}

}
