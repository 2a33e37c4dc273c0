/*
 * Caches the widgets of the store reward item view from a ReferenceCollector, so store code can
 * fill in the title, reward slots, description, prices and stock count. Init must run before any
 * field is used. Every lookup except the bare GameObjects is dereferenced at once, so those keys
 * must resolve to objects that carry the requested component.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// StoreRewardItemView.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIStoreRewardItemViewBind
    {
	    public UIText Title;    //ETModel.UIText
	    public GameObject Rewards;    //UnityEngine.GameObject
	    public GameObject Item;    //UnityEngine.GameObject
	    public UIButton Bg;    //ET.UIButton
        public GameObject Slot;  //UnityEngine.GameObject
	    public UIText SlotName;  //ETModel.UIText
		public UIText ItemDesc;  //ETModel.UIText
		/// <summary>
		/// TryAgainObj and TryAgeinBtn are looked up separately, from the keys TryAgain and
		/// TryAgeinBtn.
		/// </summary>
		public GameObject TryAgainObj;  //UnityEngine.GameObject
		public UIText SrcCost;  //ETModel.UIText
        public UIText DiscountCost;  //ETModel.UIText
        public UIText StoreCount;  //ETModel.UIText
        public UIButton TryAgeinBtn;  //UIButton
        public void Init(ReferenceCollector referenceCollector)
        {
	        // Bg is read as a UIButton, so the background object needs that component.
	        this.Bg = referenceCollector.Get<GameObject>("Bg").GetComponent<UIButton>();
	        this.Title = referenceCollector.Get<GameObject>("Title").GetComponent<UIText>();
	        this.Rewards = referenceCollector.Get<GameObject>("Rewards");
	        this.Item = referenceCollector.Get<GameObject>("Item");
	        this.Slot = referenceCollector.Get<GameObject>("Slot");
	        this.SlotName = referenceCollector.Get<GameObject>("SlotName").GetComponent<UIText>();
	        this.ItemDesc = referenceCollector.Get<GameObject>("ItemDesc").GetComponent<UIText>();
            this.SrcCost = referenceCollector.Get<GameObject>("SrcCost").GetComponent<UIText>();
            this.DiscountCost = referenceCollector.Get<GameObject>("DiscountCost").GetComponent<UIText>();
            this.StoreCount = referenceCollector.Get<GameObject>("StoreCount").GetComponent<UIText>();
			this.TryAgainObj = referenceCollector.Get<GameObject>("TryAgain");
	        this.TryAgeinBtn = referenceCollector.Get<GameObject>("TryAgeinBtn").GetComponent<UIButton>();
        }
    }
}
