/*
 * Drives one achievement reward entry. The constructor stores the collector and config, caches the
 * integer Id, then calls Init, which looks up the child objects by key and wires the receive
 * button. A click checks completion through Game.AchievementDataMgr. If the achievement is done,
 * it claims the reward, shows the first reward, re-runs InitData on the achievement view and
 * records a click event. Otherwise it shows a tip. UpdateIsDone is called separately to switch the
 * background and icon effects.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;

    public class UIAchievementRewardItems
    {
        private int Id;
        public UIImage IconImage;
        public UIButton ReceiveButton;
        public UIText SumText;
        
        public GameObject Hook;
        public Transform Item;
        private ReferenceCollector _rc;
        private AchievementConfig _config;
        private UIImageEffectToggle _bgEffectToggle;
        private UIImageEffectToggle _iconEffectToggle;
        
        public UIAchievementRewardItems(ReferenceCollector referenceCollector, AchievementConfig config)
        {
            _rc = referenceCollector;
            _config = config;
            // Id is cast from config.Id once and reused for both the completion check and the
            // claim.
            Id = (int)config.Id;
            // Init reads every reference through _rc, so _rc must be assigned before this call.
            Init();
        }

        private void Init()
        {
            IconImage = _rc.Get<GameObject>("IconImage").GetComponent<UIImage>();
            ReceiveButton = _rc.Get<GameObject>("ReceiveButton").GetComponent<UIButton>();
            SumText = _rc.Get<GameObject>("SumText").GetComponent<UIText>();
            Hook = _rc.Get<GameObject>("Hook");
            Item = _rc.Get<GameObject>("Item").transform;
            _bgEffectToggle = _rc.Get<GameObject>("Bg").GetComponent<UIImageEffectToggle>();
            // The icon's effect toggle sits on the same GameObject as IconImage, so IconImage must
            // be assigned first.
            _iconEffectToggle = IconImage.GetComponent<UIImageEffectToggle>();
            
            // Clearing the listeners first leaves OnReceiveButtonClick as the only handler on this
            // button.
            ReceiveButton.onClick.RemoveAllListeners();
            ActionHelper.Add(ReceiveButton.onClick, OnReceiveButtonClick);
        }

        private void OnReceiveButtonClick()
        {
            //领取奖励
            if (Game.AchievementDataMgr.CheckAchievemetnDone(Id))
            {
                Game.AchievementDataMgr.GetAchievementReward(Id);
                // Only index 0 of RewardTypeId and RewardCount is shown, so both arrays need at
                // least one entry.
                UICommonRewardItemView.Show(_config.RewardTypeId[0], _config.RewardCount[0]);
                // The callback runs InitData on UIAchievementView after the claim.
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAchievementView>(
                    (view)=>view.InitData()
                );
                
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chengjiulingjiang.ToString());
            }
            else
            {
                UITipView.ShowTips(G.R("成就尚未达成"),true,2f);
            }
        }

        /// <summary>
        /// 刷新是否可领取
        /// </summary>
        /// <param name="canGet"></param>
        public void UpdateIsDone(bool canGet)
        {
            // The flag is inverted for both toggles. For example, canGet false turns the effect on
            // for the background and the icon alike.
            _bgEffectToggle.ToggleEffect(!canGet);
            _iconEffectToggle.ToggleEffect(!canGet);
        }
    }
}
