/*
 * Fills one gold-pack card in the store from its ChargeConfig: name, price, gold amount and a
 * first-purchase badge. The Buy button is rebound on every InitUI. A purchase goes through
 * ChargeMgr, and its success callback refreshes the store's daily section.
 */
namespace ETHotfix
{
    using UnityEngine;
    using ETModel;

    /// <summary>
    /// 商店金币界面
    /// </summary>
    public class UIChargeGoldView
    {
        private ChargeConfig _config;
        private ReferenceCollector _rc;
        private GameObject _obj;
        private UIStoreChargeGoldBind _bind;
        private UIStoreView _storeView;

        public UIChargeGoldView(ChargeConfig config, GameObject obj, UIStoreView storeView)
        {
            this._config = config;
            this._obj = obj;

            this._rc = obj.transform.GetComponent<ReferenceCollector>();
            this._bind = new UIStoreChargeGoldBind();
            this._bind.Init(this._rc);

            this._storeView = storeView;
            this.Init();
        }

        public void Init()
        {
            this.InitUI();
        }

        /// <summary>
        /// 更新界面显示
        /// </summary>
        private void InitUI()
        {
            _bind.Name.text = G.R(this._config.Name);

            // DoubleText and FirstObj are always shown or hidden together, following IsCanFirstBuy
            // for this pack.
            if (Game.ChargeMgr.IsCanFirstBuy((int)this._config.Id))
            {
                GameObjectUtility.SetActiveSafe(_bind.DoubleText.gameObject, true);
                GameObjectUtility.SetActiveSafe(_bind.FirstObj.gameObject, true);
            }
            else
            {
                GameObjectUtility.SetActiveSafe(_bind.FirstObj.gameObject, false);
                GameObjectUtility.SetActiveSafe(_bind.DoubleText.gameObject, false);
            }

            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(this._config.ItemIds[0]);

            // Prices are stored in cents; for example, 99 is shown as "$0.99". The gold amount
            // shown is the first ItemNum entry.
            _bind.CostText.text = string.Format("{0}{1}", "$", this._config.BuyPrice / 100.0f);
            _bind.GoldCount.text = this._config.ItemNum[0].ToString();

            // Old listeners are cleared first, so calling Init again does not trigger the purchase
            // twice.
            this._bind.GoldButton.onClick.RemoveAllListeners();
            this._bind.GoldButton.onClick.Add(this.OnBuy);
        }

        public void Update()
        {
        }

        /// <summary>
        /// 商店刷新操作
        /// </summary>
        public void Refresh()
        {
        }

        public void SetData(params object[] a)
        {
        }

        //点击购买按钮
        private void OnBuy()
        {
            // On success the daily section is refreshed as well, through the same store callback
            // the daily cards use.
            Game.ChargeMgr.OnBuy((int)this._config.Id, () =>
            {
                this._storeView.RefreshDaily();
            });
        }
    }
}
