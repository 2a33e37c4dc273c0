/*
 * Offers a random box in exchange for watching a rewarded ad. On load it reads the box's store
 * config from the common config, then shows the box name, the icon of its item and today's
 * remaining count for box rewards. Both buttons record a click event as well as acting. Open sets
 * the ad completion callback, which rolls the box drop, plays the open effect, grants the first
 * item and count pair and closes the view.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIAdvertisingBoxViewAwakeSystem : AwakeSystem<UIAdvertisingBoxView, UIInfo, GameObject>
    {
        public override void Awake(UIAdvertisingBoxView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIAdvertisingBoxView : UIViewBase
    {
        private int _boxId;

        private UIButton _openBtn;
        private UIButton _closeBtn;
        private UIImage _boxIcon;
        private UIText _boxName;
        
        private UIText _residueCount;
        
        public static void Show()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAdvertisingBoxView>();
        }
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _openBtn = rc.Get<GameObject>("PlayBtn").GetComponent<UIButton>();
            _closeBtn = rc.Get<GameObject>("CloseBtn").GetComponent<UIButton>();
            _boxIcon = rc.Get<GameObject>("icon").GetComponent<UIImage>();
            _boxName = rc.Get<GameObject>("name").GetComponent<UIText>();
            _residueCount = rc.Get<GameObject>("ResidueCount").GetComponent<UIText>();

            _boxId = ETModel.Game.CommonConfig.AdvertisingBoxId;
            // The store entry gives the box name, and its ItemID gives the icon through
            // ItemConfig.
            StoreConfig config = ConfigUtility.TryGet<StoreConfig>(_boxId);
            _boxName.text = G.R(config.Desc);
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(config.ItemID);
            UIUtility.SetSprite(_boxIcon,EImagePath.eScenePic,itemConfig.icon);
            
            ActionHelper.Add(_closeBtn.onClick, () =>
            {
                Close();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.suijibaoxiangjujue.ToString());
            });
            ActionHelper.Add(_openBtn.onClick, () =>
            {
                Open();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.suijibaoxianglingqu.ToString());
            });
            _residueCount.text = string.Format(G.R("今天剩余次数：")) + ETModel.Game.AdvertisingRewardMgr.GetRewardCountByType(AdvertisingRewardType.eBox);
        }

        private void Close()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAdvertisingBoxView>(this);
        }

        private void Open()
        {
            // Earlier ad callbacks are cleared first, so Game.OnAdCallBack holds only this view's
            // reward when the ad completes.
            AdMgr.ClearAdsCallBack();
            Game.OnAdCallBack = () =>
            {
                // The reward runs before Close so that _boxId is still this view's box.
                OpenBox();
                Close();
            };
            AdMgr.RewardShow("WelfareBox","随机宝箱",(int)AdPlace.Treasurebox,"随机事件");
        }

        private void OpenBox()
        {
            // The drop is read as item and count pairs; only items[0] and items[1] are added to
            // the inventory.
            int[] items = ETModel.Game.BoxDropMgr.GetBoxDropById(_boxId);
            // Box type 1 picks the normal box object, and store id 0 is passed on, so the effect
            // view's store lookup for 0 chooses which reward popup follows.
            UIBoxOpenEffectView.Show(1, items, 0);
            
            ETModel.Game.ItemManager.AddItem(items[0],items[1],false, "随机宝箱");
        }
    }
}
