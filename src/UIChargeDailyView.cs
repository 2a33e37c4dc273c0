/*
 * Drives one daily-purchase card in the store. The constructor binds the prefab's references,
 * wires the Buy and Detail buttons, and fills the card from its ChargeConfig. If the first item is
 * a gun body, it is shown as a 3D model in the slot, and the three item cells skip it and show the
 * following items. Update refreshes the countdown text and asks the store to RefreshDaily once the
 * cooldown has ended. A successful purchase also triggers RefreshDaily.
 */
namespace ETHotfix
{
    using UnityEngine;
    using ETModel;

    public class UIChargeDailyView
    {
        private ChargeConfig _config;
        private ReferenceCollector _rc;
        private GameObject _obj;
        private UIStoreChargeDailyBind _bind;
        private GameObject _parentObj;
        /// <summary>
        /// Set by SetGun. It shifts SetItem's indexing past the gun and routes OnDetail to the gun
        /// preview.
        /// </summary>
        private bool _isHaveGun = false;
        private bool _isHaveDetail = false;
        private UIStoreView _storeView;

        /// <summary>
        /// obj is the card root holding a ReferenceCollector. parent must carry a
        /// UIMaskScrollModel, which is updated after a gun model loads.
        /// </summary>
        public UIChargeDailyView(ChargeConfig config, GameObject obj, GameObject parent, UIStoreView storeView)
        {
            this._config = config;
            this._obj = obj;
            this._parentObj = parent;
            this._rc = obj.transform.GetComponent<ReferenceCollector>();
            this._bind = new UIStoreChargeDailyBind();
            this._bind.Init(this._rc);
            this._bind.GoldButton.onClick.RemoveAllListeners();
            this._bind.GoldButton.onClick.Add(this.OnBuy);

            this._bind.DetailButton.onClick.RemoveAllListeners();
            this._bind.DetailButton.onClick.Add(this.OnDetail);

            this._storeView = storeView;
            this.Init();
        }

        /// <summary>
        /// Resets the flags before rebuilding, so a card reused for a non-gun config does not keep
        /// the gun offset.
        /// </summary>
        public void Init()
        {
            this._isHaveGun = false;
            this._isHaveDetail = false;
            this.InitUI();
        }

        /// <summary>
        /// 更新界面显示
        /// </summary>
        private void InitUI()
        {
            // Everything starts visible with Detail hidden. SetItem then hides surplus cells and
            // shows Detail if any listed item is a gun or a teammate.
            GameObjectUtility.SetActiveSafe(_bind.DetailButton.gameObject, false);
            GameObjectUtility.SetActiveSafe(_bind.add2, true);
            GameObjectUtility.SetActiveSafe(_bind.add3, true);
            GameObjectUtility.SetActiveSafe(_bind.Item1, true);
            GameObjectUtility.SetActiveSafe(_bind.Item2, true);
            GameObjectUtility.SetActiveSafe(_bind.Item3, true);
            _bind.Name.text = G.R(this._config.Name);

            // Only the first item is checked for a gun; a gun in a later position is shown as a
            // normal cell.
            var itemConfig = ConfigUtility.TryGet<ItemConfig>(this._config.ItemIds[0]);
            if (itemConfig.Type == (int)EItemType.GunBody)
            {
                this.SetGun(itemConfig);
                this._bind.SlotItem.SetActive(true);
            }
            else
            {
                this._bind.SlotItem.SetActive(false);
            }

            // The card has exactly three item cells, and each one is filled or hidden by SetItem.
            for (var i = 0; i < 3; i++)
            {
                this.SetItem(i);
            }

            if (string.IsNullOrEmpty(this._config.ExcessDes))
            {
                GameObjectUtility.SetActiveSafe(_bind.PromotionIcon, false);
            }
            else
            {
                GameObjectUtility.SetActiveSafe(_bind.PromotionIcon, true);
                _bind.PromotionText.text = G.R(this._config.ExcessDes);
            }

            UIUtility.SetSprite(_bind.Bg, EImagePath.Atlas_StoreSprites, this._config.Background);
            // Prices are stored in cents; for example, BuyPrice 499 is shown as "$4.99".
            _bind.GoldCostText.text = string.Format("{0}{1}", "$", this._config.BuyPrice / 100.0f);
            _bind.GoldCostTextLast.text = string.Format("{0}{1}", "$", this._config.OriginalPrice / 100.0f);
            _bind.RemainTimeText.text = Game.ChargeMgr.GetRemainCount((int)this._config.Id).ToString();
        }
        /// <summary>
        /// 枪械
        /// </summary>
        /// <param name="itemConfig"></param>
        private void SetGun(ItemConfig itemConfig)
        {
            this._isHaveGun = true;
            // The slot is cleared before the async load, so a previous model does not stay next to
            // the new one.
            GameObjectUtility.DestroyAllChild(this._bind.Slot);
            var gunConfig = ConfigUtility.TryGet<GunBodyConfig>(itemConfig.SubType);
            ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(itemConfig.Model, (itemObj) =>
           {
               // The card may have been destroyed before the asset arrived; in that case the
               // loaded asset is discarded instead of being placed.
               if (this._obj == null)
               {
                   GameObjectUtility.DestroyAllChild(this._bind.Slot);
                   UnityEngine.Object.Destroy(itemObj);
                   return;
               }
               var model = UnityEngine.Object.Instantiate(itemObj, this._bind.Slot.transform, true) as GameObject;
               model.transform.localPosition = Vector3.zero;
               model.transform.localScale = Vector3.one;
               model.transform.localRotation = Quaternion.identity;
               GameObjectUtility.SetLayer(model.transform, (int)LayerEnum.UI);
               // The scroll mask is updated after the model is added so it covers the new
               // renderers.
               this._parentObj.GetComponent<UIMaskScrollModel>().Set();
           });
        }

        /// <summary>
        /// 设置道具
        /// </summary>
        /// <param name="index"></param>
        private void SetItem(int index)
        {
            // Trace for ItemIds [gun, A, B]: num 3 becomes 2 because of the gun. Cells 0 and 1
            // show ItemIds[1] and ItemIds[2]. Cell 2 has index 2 ≥ 2, so it is hidden along with
            // its separator add3.
            int num = this._config.ItemIds.Length;

            // The Detail check uses the unshifted index, so with a gun at position 0 it is
            // detected by cell 0.
            if (index < num)
            {
                var config = ConfigUtility.TryGet<ItemConfig>(this._config.ItemIds[index]);
                if (config.Type == (int)EItemType.GunBody || config.Type == (int)EItemType.Teamer)
                {
                    GameObjectUtility.SetActiveSafe(this._bind.DetailButton.gameObject, true);
                }
            }

            if (this._isHaveGun) num--;
            if (index >= num)
            {
                // A gun alone leaves no cell.
                if (index == 0)
                {
                    GameObjectUtility.SetActiveSafe(_bind.Item1, false);
                }
                //只有一个道具就隐藏
                else if (index == 1)
                {
                    GameObjectUtility.SetActiveSafe(_bind.add2, false);
                    GameObjectUtility.SetActiveSafe(_bind.add3, false);
                    GameObjectUtility.SetActiveSafe(_bind.Item2, false);
                }
                else if (index == 2)//两个道具则隐藏第三个道具
                {
                    GameObjectUtility.SetActiveSafe(_bind.add3, false);
                    GameObjectUtility.SetActiveSafe(_bind.Item3, false);
                }
            }
            else
            {
                UIRewardItemBind itemBind = null;
                if (index == 0)
                {
                    itemBind = new UIRewardItemBind(this._bind.Item1.GetComponent<ReferenceCollector>());
                }
                else if (index == 1)
                {
                    itemBind = new UIRewardItemBind(this._bind.Item2.GetComponent<ReferenceCollector>());
                }
                else if (index == 2)
                {
                    itemBind = new UIRewardItemBind(this._bind.Item3.GetComponent<ReferenceCollector>());
                }

                // Skips past the gun so that cell i shows item i + 1.
                if (_isHaveGun) index += 1;

                var config = ConfigUtility.TryGet<ItemConfig>(this._config.ItemIds[index]);
                // Teammate portraits are drawn at 75x101 without a count, while other items are
                // square at 105x105 with their count.
                if (config.Type == (int)EItemType.Teamer)
                {
                    GameObjectUtility.SetActiveSafe(itemBind.TextShadow, false);
                    GameObjectUtility.SetActiveSafe(itemBind.ItemText.gameObject, false);

                    itemBind.ItemImage.Width = 75;
                    itemBind.ItemImage.Height = 101;
                }
                else
                {
                    GameObjectUtility.SetActiveSafe(itemBind.TextShadow, true);
                    GameObjectUtility.SetActiveSafe(itemBind.ItemText.gameObject, true);

                    itemBind.ItemImage.Width = 105;
                    itemBind.ItemImage.Height = 105;
                }

                // ItemNum is read with the same shifted index as ItemIds.
                itemBind.SetItem(this._config.ItemIds[index], this._config.ItemNum[index]);
            }
        }

        private void Refresh()
        {
            this.SetData();
        }

        /// <summary>
        /// Once the cooldown has run out while HaveCdTime still reports one, the whole daily
        /// section is refreshed. The label is set from the remaining seconds each time this runs.
        /// </summary>
        public void Update()
        {
            if (Game.ChargeMgr.GetNextCdTime((int)this._config.Id) <= 0 && Game.ChargeMgr.HaveCdTime((int)this._config.Id))//倒计时结束
            {
                this._storeView.RefreshDaily();
            }

            this._bind.Refresh.text = TimeManager.GetStrBySecond((int)Game.ChargeMgr.GetNextCdTime((int)this._config.Id));
        }

        /// <summary>
        /// With no purchases left, a tip is shown and no purchase is attempted.
        /// </summary>
        private void OnBuy()
        {
            if (Game.ChargeMgr.GetRemainCount((int)this._config.Id) <= 0)
            {
                UITipView.ShowTips(G.R("次数已用完，请明天再来"), true);
            }
            else {
                Game.ChargeMgr.OnBuy((int)this._config.Id, () =>
                {
                    this._storeView.RefreshDaily();
                });
            }
        }

        /// <summary>
        /// 查看详情/枪械预览
        /// </summary>
        private void OnDetail()
        {
            // Always looks at the first item. A gun opens the gun preview by its SubType. A
            // teammate opens a description-only view of its level 1 config, and only if that
            // config exists.
            var itemConfig = ConfigUtility.TryGet<ItemConfig>(this._config.ItemIds[0]);
            if (_isHaveGun)
            {
                UIGunDisplayView.Show(itemConfig.SubType);
            }
            else
            {
                if (itemConfig.Type == (int)EItemType.Teamer)
                {
                    TeamerLevelConfig config = Game.TeamerMgr.GetTeamerConfig(itemConfig.SubType, 1);

                    if (config != null)
                    {
                        Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesDescView>(
                    view =>
                    {
                        view._teamerLevelConfig = config;
                        view.IsDescOnly = true;
                    }
                    );
                    }
                }
            }

        }

        /// <summary>
        /// Only the remaining-purchase count is updated; the rest of the card is left as it is.
        /// </summary>
        private void SetData()
        {
            this._bind.RemainTimeText.text = Game.ChargeMgr.GetRemainCount((int)this._config.Id).ToString();
        }
    }
}
