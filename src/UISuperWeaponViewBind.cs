/*
 * Caches the super weapon view's eight named references when Init gets the view's collector: the
 * box and its three slots, the BoxItem and SuperWeaponItem objects, the list content and the close
 * button. It adds no listeners and holds no data; every field stays null until Init runs.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    public class UISuperWeaponViewBind
    {
        public Transform Box;
        public Transform BoxItem0;
        public Transform BoxItem1;
        public Transform BoxItem2;
        public GameObject BoxItem ;
        public Transform Content;
        public GameObject SuperWeaponItem;
        public UIButton CloseButton;
        public void Init(ReferenceCollector referenceCollector)
        {
            Box = referenceCollector.Get<GameObject>("Box").transform;
            BoxItem0 = referenceCollector.Get<GameObject>("BoxItem0").transform;
            BoxItem1 = referenceCollector.Get<GameObject>("BoxItem1").transform;
            BoxItem2 = referenceCollector.Get<GameObject>("BoxItem2").transform;
            BoxItem = referenceCollector.Get<GameObject>("BoxItem");
            Content = referenceCollector.Get<GameObject>("Content").transform;
            SuperWeaponItem = referenceCollector.Get<GameObject>("SuperWeaponItem");
            CloseButton = referenceCollector.Get<GameObject>("CloseButton").GetComponent<UIButton>();
        }
    }
}
