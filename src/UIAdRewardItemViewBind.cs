/*
 * Collects the references for a reward item popup. Init takes a ReferenceCollector and fills ten
 * fields by key. Some are kept as bare GameObjects, others as UIText or UIButton components. Every
 * field stays null until Init runs.
 */
using UnityEngine;

namespace ETHotfix
{
    using ETModel;
    
	public class UIAdRewardItemViewBind
	{
		public UIText Title;
		public GameObject Rewards;
		public GameObject Item;
		public UIButton Bg;
		public GameObject Slot;
		public UIText SlotName;
		public UIText ItemDesc;
		public UIButton GoButton;
		public GameObject Model;
		public GameObject ItemSlot;

		public void Init(ReferenceCollector referenceCollector)
		{
			// Bg is read as a UIButton component rather than kept as a plain GameObject.
			Bg = referenceCollector.Get<GameObject>("Bg").GetComponent<UIButton>();
			Title = referenceCollector.Get<GameObject>("Title").GetComponent<UIText>();
			Rewards = referenceCollector.Get<GameObject>("Rewards");
			Item = referenceCollector.Get<GameObject>("Item");
			Slot = referenceCollector.Get<GameObject>("Slot");
			SlotName = referenceCollector.Get<GameObject>("SlotName").GetComponent<UIText>();
			ItemDesc = referenceCollector.Get<GameObject>("ItemDesc").GetComponent<UIText>();
			GoButton = referenceCollector.Get<GameObject>("GoButton").GetComponent<UIButton>();
			Model = referenceCollector.Get<GameObject>("Model");
			// ItemSlot and Slot come from two different keys and are both kept as bare
			// GameObjects.
			ItemSlot = referenceCollector.Get<GameObject>("ItemSlot");
		}
	}
}
