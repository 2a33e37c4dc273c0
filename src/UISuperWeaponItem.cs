/*
 * Drives one entry in the super weapon list and places its choice into one of three box slots.
 * Init caches the widgets, records the slots BoxItem0–2 in order and wires the four buttons. With
 * a SuperSkillConfig it also sets the icon; a null config gives a placeholder whose icon clicks do
 * nothing. Clicking the icon finds the first free slot, then either reuses that slot's hidden box
 * or clones BoxItem into it, and binds the box with a fresh UISuperWeaponBoxItem.
 * UISuperWeaponItemBind is a separate binder for a SuperWeaponConfig that clones its own box copy
 * in Init.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    public class UISuperWeaponItem 
    {
        /// <summary>
        /// Config id; it stays 0 for a placeholder built without a config.
        /// </summary>
        public int Index;
        
        private SuperSkillConfig _config;
        
        public UIButton IconBg;
        public UIImage IconImgae;
        public GameObject Mask;
        public UIButton ExplainButton;
        public GameObject IconLeftDown;
        public UIText CountText;
        public UIButton GoldButton;
        public GameObject Gold;
        public UIText CostGoldText;
        public UIButton ADButton;
        public GameObject AD;
        /// <summary>
        /// Object cloned into a slot when the slot has no child yet.
        /// </summary>
        private GameObject BoxItem;
        
        /// <summary>
        /// Slots in search order; EmptyBoxIndex and GetBoxTrans both scan from index 0.
        /// </summary>
        private List<Transform> _boxItemList = new List<Transform>();

        public Transform BoxItem0;
        public Transform BoxItem1;
        public Transform BoxItem2;
        
        private int _watchAddSum;
        private GameObject obj;
        private Transform objTrans;
        private ReferenceCollector rc;
        public UISuperWeaponItem(ReferenceCollector referenceCollector,SuperSkillConfig config = null)
        {
            rc = referenceCollector;
            _config = config;
            Init();
        }
        
        /// <summary>
        /// The constructor runs this. A second call would append the three slots again and add each
        /// listener a second time.
        /// </summary>
        public void Init()
        {
            if (_config != null)
            {
                Index = (int)_config.Id;
            }

            IconBg = rc.Get<GameObject>("IconBg").GetComponent<UIButton>();
            IconImgae = rc.Get<GameObject>("IconImgae").GetComponent<UIImage>();
            Mask = rc.Get<GameObject>("Mask");
            ExplainButton = rc.Get<GameObject>("ExplainButton").GetComponent<UIButton>();
            IconLeftDown = rc.Get<GameObject>("IconLeftDown");
            CountText = rc.Get<GameObject>("CountText").GetComponent<UIText>();
            GoldButton = rc.Get<GameObject>("GoldButton").GetComponent<UIButton>();
            Gold = rc.Get<GameObject>("Gold");
            CostGoldText = rc.Get<GameObject>("CostGoldText").GetComponent<UIText>();
            ADButton = rc.Get<GameObject>("ADButton").GetComponent<UIButton>();
            AD = rc.Get<GameObject>("AD");
            BoxItem = rc.Get<GameObject>("BoxItem");
            BoxItem0 = rc.Get<GameObject>("BoxItem0").transform;
            BoxItem1 = rc.Get<GameObject>("BoxItem1").transform;
            BoxItem2 = rc.Get<GameObject>("BoxItem2").transform;
            
            _boxItemList.Add(BoxItem0);
            _boxItemList.Add(BoxItem1);
            _boxItemList.Add(BoxItem2);
            
            IconBg.onClick.Add(OnIconBgClicked);
            ExplainButton.onClick.Add(OnExplainButtonClicked);
            GoldButton.onClick.Add(OnGoldButtonClicked);
            ADButton.onClick.Add(OnADButtonClicked);
            if (_config != null)
            {
                InitData();
            }
        }

        public void InitData()
        {
            UIUtility.SetSprite(IconImgae, EImagePath.UI_ICON, _config.Icon, true);
        }

        /// <summary>
        /// Masks the entry and hides its explain, corner and purchase controls; the icon button
        /// stays wired.
        /// </summary>
        public void ShowLastItem()
        {
            Mask.SetActive(true);
            ExplainButton.gameObject.SetActive(false);
            IconLeftDown.SetActiveSafe(false);
            GoldButton.gameObject.SetActiveSafe(false);
            ADButton.gameObject.SetActiveSafe(false);
        }

        /// <summary>
        /// A slot is free when it has no child or its first child is inactive, as after a box was
        /// closed. For example, slot 0 active, slot 1 holding a hidden box and slot 2 empty returns
        /// 1; all three active returns -1. Only child 0 of each slot is checked.
        /// </summary>
        private int EmptyBoxIndex()
        {
            for (int i = 0; i < _boxItemList.Count; i++)
            {
                if (_boxItemList[i].childCount == 0 || !_boxItemList[i].GetChild(0).gameObject.activeSelf)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the first slot with no child at all, or null. It is called only when
        /// EmptyBoxIndex chose a child-less slot; every earlier slot then has an active child, so
        /// this returns that same slot.
        /// </summary>
        private Transform GetBoxTrans()
        {
            for (int i = 0; i < _boxItemList.Count; i++)
            {
                if (_boxItemList[i].childCount == 0)
                {
                    return _boxItemList[i];
                }
            }
            return null;
        }

        private void OnIconBgClicked()
        {
            Debug.Log("OnIconBgClicked" + Index);
            // The placeholder item has no config, so it fills no slot.
            if (_config == null)
            {
                return;
            }
            int index = EmptyBoxIndex();
            // -1 means all three slots hold a visible box, so the pick is refused and only logged.
            if (index != -1)
            {
                GameObject box;
                if (_boxItemList[index].childCount <= 0)
                {
                    // Clones the object, keeps its local layout under the slot through
                    // SetParent(…, false), and then zeroes its position.
                    box = GameObject.Instantiate(BoxItem);
                    box.transform.SetParent(GetBoxTrans(), false);
                    box.transform.localPosition = Vector3.zero; 
                }
                else
                {
                    box = _boxItemList[index].GetChild(0).gameObject;
                }
                // Needed for the reused case, where the box was hidden by its close button.
                box.SetActiveSafe(true);
                // A fresh UISuperWeaponBoxItem is built on every click; it replaces the reused
                // box's listeners.
                UISuperWeaponBoxItem item = new UISuperWeaponBoxItem(box.GetComponent<ReferenceCollector>(),_config);
                item.InitData();
            }
            else
            {
                Debug.Log("盒子满了，不能再选择超级武器");
            }
        }

        /// <summary>
        /// A placeholder has no description, so its explain button shows nothing.
        /// </summary>
        private void OnExplainButtonClicked()
        {
            if(_config != null)
            {
                Debug.Log("OnExplainButtonClicked" + Index);
                UITipView.ShowTips(_config.Des.R());   
            }
        }
        
        /// <summary>
        /// The gold and AD handlers only log the click with the index.
        /// </summary>
        private void OnGoldButtonClicked()
        {
            Debug.Log("OnGoldButtonClicked" + Index);
        }
        
        private void OnADButtonClicked()
        {
            Debug.Log("OnADButtonClicked" + Index);
        }

    }

    /// <summary>
    /// Unlike UISuperWeaponItem, this binder takes a SuperWeaponConfig and is filled in two steps:
    /// Init, then InitData. InitData reads _config, so it throws if Init was skipped.
    /// </summary>
    public class UISuperWeaponItemBind
    {
        public int Index;
        
        private SuperWeaponConfig _config;
        
        public UIImage IconImgae;
        public UIButton ExplainButton;
        public UIText CountText;
        public GameObject Mask;
        public UIButton GoldButton;
        public UIButton ADButton;
        public UIText CostGoldText;
        
        private int _watchAddSum;
        private GameObject BoxItem;
        private GameObject obj;
        private Transform objTrans;
        public void Init(ReferenceCollector referenceCollector,SuperWeaponConfig config)
        {
            _config = config;
            IconImgae = referenceCollector.Get<GameObject>("IconImgae").GetComponent<UIImage>();
            ExplainButton = referenceCollector.Get<GameObject>("ExplainButton").GetComponent<UIButton>();
            CountText = referenceCollector.Get<GameObject>("CountText").GetComponent<UIText>();
            Mask = referenceCollector.Get<GameObject>("Mask");
            GoldButton = referenceCollector.Get<GameObject>("GoldButton").GetComponent<UIButton>();
            ADButton = referenceCollector.Get<GameObject>("ADButton").GetComponent<UIButton>();
            CostGoldText = referenceCollector.Get<GameObject>("CostGoldText").GetComponent<UIText>();
            
            ExplainButton.onClick.Add(OnExplainButtonClicked);
            GoldButton.onClick.Add(OnGoldButtonClicked);
            ADButton.onClick.Add(OnADButtonClicked);
            //创建盒子
            BoxItem = referenceCollector.Get<GameObject>("BoxItem");
            // Each Init call clones one more box copy under the item, so Init should run once per
            // instance.
            obj = GameObject.Instantiate(BoxItem);
            // worldPositionStays is false, so the copy keeps its local position and scale under
            // the item.
            obj.transform.SetParent(referenceCollector.transform, false);
            objTrans = obj.transform;
        }

        /// <summary>
        /// CountText always starts at 0 here, whatever the config holds.
        /// </summary>
        public void InitData()
        {
            UIUtility.SetSprite(IconImgae, EImagePath.UI_ICON, _config.Icon, true);
            CountText.text = "0";
            CostGoldText.text = _config.CostGold.ToString();
            _watchAddSum = _config.WatchAddSum;
        }

        /// <summary>
        /// Unlike UISuperWeaponItem.ShowLastItem, this leaves the explain button visible.
        /// </summary>
        public void ShowLastItem()
        {
            Mask.SetActive(true);
            GoldButton.gameObject.SetActive(false);
            ADButton.gameObject.SetActive(false);
        }

        private void OnExplainButtonClicked()
        {
            //不需有效果
        }
        
        /// <summary>
        /// Passes the config's CostGold as the count to UseItemByCount; no UI refresh follows.
        /// </summary>
        private void OnGoldButtonClicked()
        {
            ETModel.Game.ItemManager.UseItemByCount(102, _config.CostGold, "", 0, 0);
        }
        
        private void OnADButtonClicked()
        {
        }
    }
}
