/*
 * Popup for a store chest. Show stores the store id and calls Init, which reads the StoreConfig,
 * fills the remaining count and the original and discounted prices, and shows the item with a
 * grow-in animation advanced every frame by the update system. While the item grows, the title,
 * texts, try-again object and background clicks are off, and they return when scaling ends. The
 * try-again button runs OpenBox, which checks the remaining count and gold, charges the discounted
 * cost, drops box items, refreshes any open store view and closes the popup.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIStoreRewardItemViewAwakeSystem : AwakeSystem<UIStoreRewardItemView, UIInfo, GameObject>
    {
        public override void Awake(UIStoreRewardItemView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    /// <summary>
    /// Calls the view's Update every frame so the scale animation advances.
    /// </summary>
    [ObjectSystem]
    public class UIStoreRewardItemViewUpdateSystem : UpdateSystem<UIStoreRewardItemView>
    {
        public override void Update(UIStoreRewardItemView self)
        {
            self.Update();
        }
    }

    [HideInHierarchy]
    public class UIStoreRewardItemView : UIViewBase
    {
        private UIStoreRewardItemViewBind _bind;
        private Vector3 _srcScale;
        private Transform _updateTransform;
        private bool _beginScale;
        /// <summary>
        /// Starts true, so ScaleUpdate does nothing until OnBeginScale starts a run.
        /// </summary>
        private bool _updateFinish = true;
        /// <summary>
        /// OnBeginScale recomputes this value before any frame uses it, so the initial 3 is always
        /// replaced.
        /// </summary>
        private float _speed = 3;
        /// <summary>
        /// _scaleTime sets the speed and _scalePre multiplies it, so a run finishes in _scaleTime /
        /// _scalePre = 0.25 s.
        /// </summary>
        private const float _scaleTime = 0.5f;
        private const float _scalePre = 2.0f;
        private int _storeId;
        /// <summary>
        /// Discount factor read from CommonConfig on load; each price is Cost times this value,
        /// floored.
        /// </summary>
        private float _discountPre;
        private StoreConfig _storeConfig;
        /// <summary>
        /// Sets _storeId before Init, because Init reads it to look up the StoreConfig and the
        /// remaining count.
        /// </summary>
        public static void Show(int storeId, int itemId, int itemCount)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIStoreRewardItemView>(view =>
            {
                view._storeId = storeId;
                view.Init(itemId, itemCount);
            });
        }
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var go = GameObject.GetComponent<ReferenceCollector>();
            _discountPre = ETModel.Game.CommonConfig.StoreDiscount;
            _bind = new UIStoreRewardItemViewBind();
            _bind.Init(go);
            _bind.Bg.onClick.RemoveAllListeners();
            _bind.Bg.onClick.Add(OnCloseButtonClicked);
            _bind.TryAgeinBtn.onClick.Add(OpenBox);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void ShowSound()
        {
            ETModel.Game.Sound.PlayUiAudioOneShot(1012);
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
            ETModel.Game.Scene.GetComponent<ETModel.UIMgrComponent>().OnTryShowAutoResolve();
        }
        /// <summary>
        /// Resets the animation state before filling item and price data, so a new run starts from
        /// scratch.
        /// </summary>
        private void Init(int itemId, int itemCount)
        {
            _storeConfig = ConfigUtility.TryGet<StoreConfig>(_storeId);
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            _updateTransform = null;
            _beginScale = false;
            _updateFinish = false;
            InitItemData(itemId, itemCount,0);
            _bind.StoreCount.text = Game.StoreDataMgr.GetItemRemainTime(_storeId).ToString();
            _bind.SrcCost.text = _storeConfig.Cost.ToString();
            // For example, Cost 100 with a discount of 0.8 gives FloorToInt(80.0) = 80. That value
            // is shown and colored WarnColor when the player has fewer than 80 gold bars.
            var current = Mathf.FloorToInt(_storeConfig.Cost * _discountPre);
            _bind.DiscountCost.text = current.ToString();
            _bind.DiscountCost.color = (int)ETModel.Game.ItemManager.GoldBar < current ? GameColor.WarnColor : GameColor.TextColor;
        }

        #region 购买

        /// <summary>
        /// Checks run in order and return early with a tip: first no remaining count, then not
        /// enough gold for the floored discounted price. The charge uses the same formula as Init,
        /// so the displayed and charged amounts match.
        /// </summary>
        public void OpenBox()
        {
            var storeId = _storeId;
            if (Game.StoreDataMgr.GetItemRemainTime(storeId) <= 0)
            {
                UITipView.ShowTips("次数已用完，请明天再来".R(), true);
                return;
            }
            if ((int)ETModel.Game.ItemManager.GoldBar < Mathf.FloorToInt(_storeConfig.Cost * _discountPre))
            {
                UITipView.ShowTips("黄金不足".R(), true);
                return;
            }
            string item = "";

            // Store ids 3 and 4 also set a purchase label and a tracking event; other ids pass an
            // empty label.
            if (storeId == 3)// 黄金宝箱
            {
                item = "黄金宝箱";
                 DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.buy_gold.ToString());
            }
            else if (storeId == 4)//白金宝箱
            {
                item = "顶级宝箱";
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.buy_diamond.ToString());
            }
            var data = ConfigUtility.TryGet<StoreConfig>(storeId);
            DataRangersMgr.SetShopEventTrack(data.Name, 1);
            ETModel.Game.ItemManager.UseItemByCount(102, Mathf.FloorToInt(_storeConfig.Cost * _discountPre), item);
            Game.StoreDataMgr.SetItemRemainTime(storeId);

            // Type 2 drops with argument 1 and type 3 with argument 2; other types drop nothing
            // here.
            if (_storeConfig.Type == 2)
                Game.StoreDataMgr.DropBoxItem(storeId, 1);
            if (_storeConfig.Type == 3)
            {
                Game.StoreDataMgr.DropBoxItem(storeId, 2);
            }

            // Refreshes the store view only if one is open, then closes this popup.
            UIStoreView view = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIStoreView>() as UIStoreView;
            if (view != null)
            {
                view.RefreshDataByStoreId(storeId);
            }
            OnCloseButtonClicked();
        }

        #endregion

        #region 缩放动画

        /// <summary>
        /// Records the target's current scale as the goal, shrinks it to a tenth, and sets the
        /// speed so the gap closes in _scaleTime. For example, a scale of 1 gives (1 - 0.1) / 0.5 =
        /// 1.8 per second. Bg stays disabled until the run ends.
        /// </summary>
        private void OnBeginScale()
        {
                _beginScale = true;
                _updateFinish = false;
                var scale = _updateTransform.localScale;
                _srcScale = scale;
                scale = _srcScale * 0.1f;
                _updateTransform.localScale = scale;
                _speed = (_srcScale.x - scale.x) / _scaleTime;
                _bind.Bg.isEnable = false;
        }
        public void Update()
        {
            ScaleUpdate();
        }
        private void ScaleUpdate()
        {
            if (_beginScale && !_updateFinish)
            {
                // Each frame adds deltaTime * speed * 2 on every axis; with the numbers above that
                // is 3.6 per second, so 0.9 of growth takes 0.25 s.
                var t = Time.deltaTime;
                var scale = _updateTransform.localScale;
                scale.x += t * _speed * _scalePre;
                scale.y += t * _speed * _scalePre;
                scale.z += t * _speed * _scalePre;
                // Passing the goal on x or y snaps back to the recorded scale, ends the run, shows
                // the hidden texts and re-enables Bg.
                if (scale.x > _srcScale.x || scale.y > _srcScale.y)
                {
                    scale = _srcScale;
                    _beginScale = false;
                    _updateFinish = true;
                    ShowOtherText(true);
                }
                _updateTransform.localScale = scale;
            }
        }

        /// <summary>
        /// One switch for the texts, the try-again object and the Bg click, used to hide them
        /// during the animation and show them after it.
        /// </summary>
        private void ShowOtherText(bool value)
        {
            GameObjectUtility.SetActiveSafe(_bind.Title.gameObject, value);
            GameObjectUtility.SetActiveSafe(_bind.SlotName.gameObject, value);
            GameObjectUtility.SetActiveSafe(_bind.ItemDesc.gameObject, value);
            GameObjectUtility.SetActiveSafe(_bind.TryAgainObj, value);
            _bind.Bg.isEnable = value;
        }

        /// <summary>
        /// Takes one of two paths. Gun bodies load a model asynchronously into Slot and animate
        /// Slot; other items reuse or create a reward item under Rewards and animate Rewards.
        /// rewardIndex picks which child to reuse, and Init passes 0.
        /// </summary>
        private void InitItemData(int itemId, int itemCount, int rewardIndex)
        {
            GameObject rewardObject;
            ShowOtherText(false);
            var itemConfig = ConfigUtility.TryGet<ItemConfig>(itemId);
            _bind.Title.text = itemConfig.Name.R();
            // Slot name starts empty; only the non-gun path fills it with the item count.
            _bind.SlotName.text = "";
            _bind.ItemDesc.text = itemConfig.Desc.R();

            if (itemConfig.Type == (int)EItemType.GunBody)
            {
                var gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(itemConfig.SubType);
                ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(itemConfig.Model, itemObj =>
                {
                    // The asset may arrive after the view is gone; in that case Slot is cleared
                    // and the loaded object is destroyed instead of placed.
                    if (GameObject == null)
                    {
                        GameObjectUtility.DestroyAllChild(_bind.Slot);
                        UnityEngine.Object.Destroy(itemObj);
                        return;
                    }
                    rewardObject = UnityEngine.Object.Instantiate(itemObj, _bind.Slot.transform, true) as GameObject;
                    // Position comes from the first three values of the gun body config, and scale
                    // and rotation are reset so the model sits in Slot's local space on the UI
                    // layer.
                    rewardObject.transform.localPosition = new Vector3(gunBodyConfig.Position[0], gunBodyConfig.Position[1], gunBodyConfig.Position[2]);
                    rewardObject.transform.localScale = Vector3.one;
                    rewardObject.transform.localRotation = Quaternion.identity;
                    GameObjectUtility.SetLayer(rewardObject.transform, (int)LayerEnum.UI);
                    _updateTransform = _bind.Slot.transform;
                    OnBeginScale();
                });
            }
            else
            {
                //奖励objs
                if (rewardIndex < _bind.Rewards.transform.childCount)
                {
                    rewardObject = _bind.Rewards.transform.GetChild(rewardIndex).gameObject;
                }
                else
                {
                    rewardObject = UnityEngine.Object.Instantiate(_bind.Item, _bind.Rewards.transform, false);
                }
                _updateTransform = _bind.Rewards.transform;

                UIRewardItemBind bind = new UIRewardItemBind(rewardObject.GetComponent<ReferenceCollector>());
                bind.SetItem(itemId);
                _bind.SlotName.text = itemCount.ToString();
                GameObjectUtility.SetActiveSafe(rewardObject, true);

                OnBeginScale();
            }
        }
        #endregion
        /// <summary>
        /// Only hides reward items so the next show can reuse them, while Slot's children are
        /// destroyed.
        /// </summary>
        private void OnCloseButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIStoreRewardItemView>(this);
        }
        private void HideRewardsItems()
        {
            for (int i = 0; i < _bind.Rewards.transform.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Rewards.transform.GetChild(i).gameObject, false);
            }

        }
    }
}
