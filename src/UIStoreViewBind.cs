/*
 * Builds the store screen's bindings. The constructor stores the collector and runs Init. Init
 * looks up seven entry objects, wraps each one in a UIStoreViewItem built from that object's own
 * ReferenceCollector, and gathers the seven wrappers in ItemsList. It then reads the remaining
 * panels, content roots and close button by key from the store's collector.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// Store.prefab
    /// 自动生成代码请勿修改！
    /// </summary>
    public class UIStoreViewBind
    {
        private ReferenceCollector _rc;
        public GameObject GoldItem1;  //UnityEngine.GameObject
        public GameObject BoxItem1;  //UnityEngine.GameObject
        public GameObject BoxItem2;  //UnityEngine.GameObject
        public GameObject BoxItem3;  //UnityEngine.GameObject
        public GameObject BillItem1;  //UnityEngine.GameObject
        public GameObject BillItem2;  //UnityEngine.GameObject
        public GameObject BillItem3;  //UnityEngine.GameObject
        public GameObject BillItem;  //UnityEngine.GameObject
        public Transform Bill; //Transform
        public UIStoreViewItem GoldItemBind1; //UIStoreViewItem
        public UIStoreViewItem BoxItemBind1; //UIStoreViewItem
        public UIStoreViewItem BoxItemBind2; //UIStoreViewItem
        public UIStoreViewItem BoxItemBind3; //UIStoreViewItem
        public UIStoreViewItem BillItemBind1; //UIStoreViewItem
        public UIStoreViewItem BillItemBind2; //UIStoreViewItem
        public UIStoreViewItem BillItemBind3; //UIStoreViewItem
        /// <summary>
        /// Init fixes the order of ItemsList: index 0 is the gold entry, 1 to 3 are the box
        /// entries, and 4 to 6 are the bill entries. Init appends without clearing the list, so a
        /// second call leaves fourteen entries.
        /// </summary>
        public List<UIStoreViewItem> ItemsList = new List<UIStoreViewItem>();
        public UIButton CloseButton;    //ET.UIButton
        public Transform Content;    //UnityEngine.Transform
        public GameObject ChargeGold;    //UnityEngine.GameObject
        public GameObject DailyContent;    //UnityEngine.GameObject
        public GameObject DailyPanel;//UnityEngine.GameObject
        public GameObject DailyHide; //UnityEngine.GameObject
        public GameObject DailyPreference; //UnityEngine.GameObject
    
        public UIStoreViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            this.Init();
        }

        public void Init()
        {
            this.GoldItem1 = _rc.Get<GameObject>("GoldItem1");
            this.BoxItem1 = _rc.Get<GameObject>("BoxItem1");
            this.BoxItem2 = _rc.Get<GameObject>("BoxItem2");
            this.BoxItem3 = _rc.Get<GameObject>("BoxItem3");
            this.BillItem1 = _rc.Get<GameObject>("BillItem1");
            this.BillItem2 = _rc.Get<GameObject>("BillItem2");
            this.BillItem3 = _rc.Get<GameObject>("BillItem3");
            this.DailyPreference = _rc.Get<GameObject>("DailyPreference");

            // Each wrapper reads its widgets from the ReferenceCollector on its own entry object.
            // Every entry object must carry one and must be looked up before this block.
            this.GoldItemBind1 = new UIStoreViewItem(GoldItem1.GetComponent<ReferenceCollector>());
            this.BoxItemBind1 = new UIStoreViewItem(BoxItem1.GetComponent<ReferenceCollector>());
            this.BoxItemBind2 = new UIStoreViewItem(BoxItem2.GetComponent<ReferenceCollector>());
            this.BoxItemBind3 = new UIStoreViewItem(BoxItem3.GetComponent<ReferenceCollector>());
            
            this.BillItemBind1 = new UIStoreViewItem(BillItem1.GetComponent<ReferenceCollector>());
            this.BillItemBind2 = new UIStoreViewItem(BillItem2.GetComponent<ReferenceCollector>());
            this.BillItemBind3 = new UIStoreViewItem(BillItem3.GetComponent<ReferenceCollector>());

            this.ItemsList.Add(GoldItemBind1);
            this.ItemsList.Add(BoxItemBind1);
            this.ItemsList.Add(BoxItemBind2);
            this.ItemsList.Add(BoxItemBind3);
            this.ItemsList.Add(BillItemBind1);
            this.ItemsList.Add(BillItemBind2);
            this.ItemsList.Add(BillItemBind3);
            
            // BillItem is a separate object from BillItem1 to BillItem3. It is not wrapped and is
            // not added to ItemsList.
            this.BillItem = _rc.Get<GameObject>("BillItem");
            // Bill and Content keep only the Transform of the looked-up object.
            this.Bill = _rc.Get<GameObject>("Bill").transform;
            this.CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
            this.Content = _rc.Get<GameObject>("Content").transform;
            this.DailyPanel = _rc.Get<GameObject>("DailyPanel");
            this.DailyHide = _rc.Get<GameObject>("DailyHide");
            this.ChargeGold = _rc.Get<GameObject>("ChargeGold");
            this.DailyContent = _rc.Get<GameObject>("DailyContent");
        }  
    }
}
