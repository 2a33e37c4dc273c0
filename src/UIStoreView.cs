/*
 * Shows a store screen built from three sources: store items from StoreConfig, and gold and daily
 * charge entries from the charge manager. The bind and containers are created when loading
 * finishes. Each show asks the charge manager to check for a refresh, rebuilds item data, resets
 * the content position and fills the gold and daily sections, then subscribes to "update_gold"
 * until close. A gold update rebinds every store item to its config, while RefreshDataByStoreId
 * updates a single item through the id-to-item map. Update ticks store items and daily views only
 * while the view is shown.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UIStoreView : UIViewBase
    {
        private UIStoreViewBind _bind;
        private StoreConfig _storeConfig;
        /// <summary>
        /// Maps each StoreConfig Id to the bound item at the same list index. RefreshData rebuilds
        /// it on each show, and RefreshDataByStoreId reads it.
        /// </summary>
        private Dictionary<int, UIStoreViewItem> _itemDic;
        private List<UIChargeGoldView> _chargeGoldViews;
        private List<UIChargeDailyView> _dailyViews;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            var referenceCollector = this.GameObject.GetComponent<ReferenceCollector>();
            this._bind               = new UIStoreViewBind(referenceCollector);

            ActionHelper.Add(_bind.CloseButton.onClick, OnCloseButtonClicked);
            
            _itemDic = new Dictionary<int, UIStoreViewItem>();
            _chargeGoldViews = new List<UIChargeGoldView>();
            _dailyViews = new List<UIChargeDailyView>();
        }
        
        private void OnCloseButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIStoreView>(this);
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            ETModel.Game.ChargeMgr.CheckRefresh();
            this.Init();
            
            // Removed again in OnClose, so the gold handler runs only between a show and the
            // following close.
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_gold", UpdateMoneyGameEvent);
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_gold", UpdateMoneyGameEvent);
        }
        
        private void UpdateMoneyGameEvent(object arg)
        {
            Debug.Log($"UpdateMoneyGameEvent:{arg}");
            RefreshUIData();
        }
        
        #region Public Method

        /// <summary>
        /// Runs on every show. Item data is rebuilt first, so _itemDic is filled before the charge
        /// sections are built.
        /// </summary>
        private void Init()
        {
            RefreshData();
            InitBoxPosition();
            InitChargeGold();
            InitChargeDaily();
        }

        private void InitChargeGold()
        {
            // Views are created only on the first call, and later calls just re-Init them against
            // the same objects. The set of gold entries is therefore fixed after the first show.
            if (_chargeGoldViews.Count > 0)
            {
                for (int i = 0; i < _chargeGoldViews.Count; i++)
                {
                    _chargeGoldViews[i].Init();
                }
                return;
            }
            var goldList = ETModel.Game.ChargeMgr.GetGoldAllConfig();
            for (int i = 0; i < goldList.Count; i++)
            {
                // Uses one child of ChargeGold per config entry and stops as soon as the children
                // run out. For example, 5 configs with 3 children give 3 views.
                if (_bind.ChargeGold.transform.childCount <= i) return;
                GameObject go = _bind.ChargeGold.transform.GetChild(i).gameObject;
                GameObjectUtility.SetActiveSafe(go, true);
                UIChargeGoldView gold = new UIChargeGoldView(goldList[i], go, this);
                _chargeGoldViews.Add(gold);
            }
        }

        /// <summary>
        /// Public refresh of the charge sections: it checks for a refresh, re-inits the existing
        /// gold views and rebuilds the daily views.
        /// </summary>
        public void RefreshDaily()
        {
            ETModel.Game.ChargeMgr.CheckRefresh();
            InitChargeGold();
            InitChargeDaily();
        }
        
        private void InitChargeDaily()
        {
            var dailyList =  ETModel.Game.ChargeMgr.GetDailyConfigList();
            // With no daily entries, both daily objects are hidden, Content's grid cell is set to
            // a fixed 650 by 2050, and no views are built.
            if (dailyList.Count <= 0)
            {
                //隐藏该界面
                GameObjectUtility.SetActiveSafe(_bind.DailyPanel,false);
                GameObjectUtility.SetActiveSafe(_bind.DailyPreference,false);
                _bind.Content.transform.GetComponent<GridLayoutGroup>().cellSize = new Vector2(650,2050);
                return;
            }
            // Every current daily object is moved back under DailyHide. Each pass moves child 0,
            // so after childCount passes DailyContent is empty.
            _dailyViews.Clear();
            for (int i = _bind.DailyContent.transform.childCount-1; i >= 0; i--)
            {
                _bind.DailyContent.transform.GetChild(0).transform.parent = _bind.DailyHide.transform;
            }
            for (int i = 0; i < dailyList.Count; i++)
            {
                // DailyHide works as a pool. Each entry takes its first child, and building stops
                // when the pool is empty.
                if (_bind.DailyHide.transform.childCount <= 0) return;
                GameObject go = _bind.DailyHide.transform.GetChild(0).gameObject;
                GameObjectUtility.SetActiveSafe(go, true);
                go.transform.parent = _bind.DailyContent.transform;
                UIChargeDailyView daily = new UIChargeDailyView(dailyList[i], go, _bind.DailyPanel, this);
                _dailyViews.Add(daily);
            }

            // With exactly two entries, two more pooled objects are bound to entries 0 and 1
            // again, so four daily views exist. InitUI below receives true for this case.
            if (dailyList.Count == 2)
            {
                GameObject go = _bind.DailyHide.transform.GetChild(0).gameObject;
                go.SetActive(true);
                go.transform.parent = _bind.DailyContent.transform;
                UIChargeDailyView daily = new UIChargeDailyView(dailyList[0], go, _bind.DailyPanel, this);
                _dailyViews.Add(daily);
                
                GameObject go1 = _bind.DailyHide.transform.GetChild(0).gameObject;
                go1.SetActive(true);
                go1.transform.parent = _bind.DailyContent.transform;
                UIChargeDailyView daily1 = new UIChargeDailyView(dailyList[1], go1, _bind.DailyPanel, this);
                _dailyViews.Add(daily1);
                
            }
            _bind.DailyPanel.GetComponent<UICenterOnChild>().InitUI(dailyList.Count == 2);
        }
        
        #endregion

        #region Data

        private void RefreshData()
        {
            // Rebuilt from scratch each time. Config order must match ItemsList order, ItemsList
            // needs at least as many entries as there are configs, and Dictionary.Add throws on a
            // repeated Id.
            _itemDic.Clear();
            var storeConfig = ConfigUtility.GetAll<StoreConfig>();
            for (int i = 0; i < storeConfig.Length; i++)
            {
                StoreConfig config = (StoreConfig) storeConfig[i];
                _bind.ItemsList[i].RefreshData(config);
                _itemDic.Add((int)config.Id, _bind.ItemsList[i]);
            }
        }
        
        private void RefreshUIData()
        {
            // Pairs configs and items by index as RefreshData does, but leaves _itemDic unchanged.
            var storeConfig = ConfigUtility.GetAll<StoreConfig>();
            for (int i = 0; i < storeConfig.Length; i++)
            {
                StoreConfig config = (StoreConfig) storeConfig[i];
                _bind.ItemsList[i].RefreshData(config);
            }
        }

        public void RefreshDataByStoreId(int storeId)
        {
            // Ids that are not in the map are ignored.
            if (_itemDic.TryGetValue(storeId, out var item))
            {
                StoreConfig config = ConfigUtility.TryGet<StoreConfig>(storeId);
                item.RefreshData(config);
            }
        }
        #endregion

        #region View
        
        /// <summary>
        /// Zero vector, so InitBoxPosition returns Content to its local origin on every show.
        /// </summary>
        private Vector3 _initBoxLocalPosition = Vector3.zero;

        private void InitBoxPosition()
        {
            _bind.Content.localPosition = _initBoxLocalPosition;
        }
        #endregion

        #region Update
        
        public void Update()
        {
            // Returns at once while the view is hidden. Otherwise it also asks the model-side UI
            // manager to check whether all UI is masked on each tick.
            if(!IsShow)return;
            ETModel.Game.Scene.GetComponent<ETModel.UIMgrComponent>().CheckIsMaskAllUI();
            for (int i = 0; i < _bind.ItemsList.Count; i++)
            {
                _bind.ItemsList[i].Update();
            }

            for (int i = 0; i < _dailyViews.Count; i++)
            {
                _dailyViews[i].Update();
            }
        }
        #endregion
    }
}
