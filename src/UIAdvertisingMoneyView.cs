/*
 * Offers a fixed amount of one item in exchange for watching a rewarded ad. Show opens the view
 * and runs InitData, which sets the item icon, reads the amount from the account level config and
 * shows today's remaining count for money rewards. The buttons are wired in OnLoadingFinish and
 * each records a click event. When the ad completes, the callback adds _itemCount of _itemId to
 * the inventory, opens the common reward popup and closes this view.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIAdvertisingMoneyViewAwakeSystem : AwakeSystem<UIAdvertisingMoneyView, UIInfo, GameObject>
    {
        public override void Awake(UIAdvertisingMoneyView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIAdvertisingMoneyView : UIViewBase
    {
        private int _itemId;
        private int _itemCount;

        private UIButton _openBtn;
        private UIButton _closeBtn;
        private UIImage _icon;
        private UIText _count;
        
        private UIText _residueCount;

        public static void Show(int itemId)
        {
            // InitData runs in the show callback after the UI manager opens the view, so it can
            // fill the controls bound in OnLoadingFinish.
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAdvertisingMoneyView>(view => view.InitData(itemId));
        }

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _openBtn = rc.Get<GameObject>("PlayBtn").GetComponent<UIButton>();
            _closeBtn = rc.Get<GameObject>("CloseBtn").GetComponent<UIButton>();
            _icon = rc.Get<GameObject>("icon").GetComponent<UIImage>();
            _count = rc.Get<GameObject>("count").GetComponent<UIText>();
            _residueCount = rc.Get<GameObject>("ResidueCount").GetComponent<UIText>();

            ActionHelper.Add(_closeBtn.onClick, () =>
            {
                Close();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.junxuguanjujue.ToString());
            });
            ActionHelper.Add(_openBtn.onClick, () =>
            {
                Open();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.junxuguanlingqu.ToString());
            });
        }

        private void InitData(int itemId)
        {
            _itemId = itemId;
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(_itemId);
            UIUtility.SetSprite(_icon,EImagePath.eScenePic,config.icon);
            
            AccountUpgradeConfig accountConfig = ETModel.Game.AccountMgr.GetConfig();
            // Only ids 101 and 102 set an amount, from SupplementMoney and SupplementGold; any
            // other id keeps the previous _itemCount, which starts at 0.
            switch (itemId)
            {
                case 101:
                    _itemCount = accountConfig.SupplementMoney;
                    break;
                case 102:
                    _itemCount = accountConfig.SupplementGold;
                    break;
            }

            _count.text = _itemCount.ToString();
            // The remaining count shown here is for the eMoney reward type.
            _residueCount.text = string.Format(G.R("今天剩余次数：")) + ETModel.Game.AdvertisingRewardMgr.GetRewardCountByType(AdvertisingRewardType.eMoney);
        }
        
        private void Close()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAdvertisingMoneyView>(this);
        }

        private void Open()
        {
            // Earlier ad callbacks are cleared so that the reward below is the one that runs when
            // this ad completes.
            AdMgr.ClearAdsCallBack();
            Game.OnAdCallBack = () =>
            {
                // The reward is granted before Close, while _itemId and _itemCount still hold this
                // view's values.
                OpenBox();
                Close();
            };
            AdMgr.RewardShow("SendMoney","军需官",(int)AdPlace.Quartermaster,"随机事件");
        }
        
        private void OpenBox()
        {
            ETModel.Game.ItemManager.AddItem(_itemId, _itemCount, false, "军需官");
            // The popup gets the same id and count that were just added, so the amount shown
            // matches the amount granted.
            UICommonRewardItemView.Show(_itemId,_itemCount);
        }
    }
}
