/*
 * Shows a confirmation for spending gold bars to clear a teammate's recovery time. Init prices the
 * remaining time, writes the price into ContentText and wires the yes and no buttons. Yes asks the
 * teamer manager to clear the time, shows a tip for a -1 or -2 result and closes the popup; no
 * only closes it.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    public class UITeammatesChoose
    {
        private ReferenceCollector _rc;
        private TeamerLevelConfig _teamerLevelConfig;

        public GameObject Choose;
        public UIText ContentText;
        public UIButton YesBtn;
        public UIButton NoBtn;
        
        

        public UITeammatesChoose(ReferenceCollector referenceCollector, TeamerLevelConfig config)
        {
            _rc = referenceCollector;
            _teamerLevelConfig = config;
            Init();
        }
        
        public void Init()
        {
            Choose = _rc.Get<GameObject>("Choose");
            ContentText = _rc.Get<GameObject>("ContentText").GetComponent<UIText>();
            YesBtn = _rc.Get<GameObject>("YesBtn").GetComponent<UIButton>();
            NoBtn = _rc.Get<GameObject>("NoBtn").GetComponent<UIButton>();
            
            // Clearing first leaves exactly one handler per button when another instance is built
            // on the same collector.
            YesBtn.onClick.RemoveAllListeners();
            NoBtn.onClick.RemoveAllListeners();
            
            YesBtn.onClick.Add(OnYesBtn);
            NoBtn.onClick.Add(OnNoBtn);

            TeamerData teamerData = ETModel.Game.TeamerMgr.GetTeamerDataByTid(_teamerLevelConfig.TeamerID);
            // Seconds left of recovery; it is held at zero when recovery has already ended.
            float time = Mathf.Max(0, teamerData.RecoverTime - ETModel.TimeHelper.UnbiasedTimeNowSeconds());
            CommonConfig commonConfig = ConfigUtility.TryGet<CommonConfig>(1);
            // Rounded up, so any fraction costs a whole bar. For example, 90.2 s left at a
            // TeamerRecover of 2 gives 180.4, shown as 181; a finished recovery costs 0.
            int costGold = Mathf.CeilToInt(time * commonConfig.TeamerRecover);

            // The price is fixed when Init runs and is not refreshed as the time runs down; a
            // shortfall only wraps the number in a rich-text colour tag.
            if (ETModel.Game.ItemManager.GoldBar < (ulong) costGold)
            {
                //金币不足
                ContentText.text = string.Format("需要花费<color=#ff3b3b>{0}</color>黄金".R(), costGold);
            }
            else
            {
                ContentText.text = string.Format("需要花费{0}黄金".R(), costGold); 
            }
        }

        private void OnYesBtn()
        {
            var ret = ETModel.Game.TeamerMgr.TryClearTeamerRecoverTime(_teamerLevelConfig.TeamerID,false,true, "加速治疗");
            if (ret == -1)
            {
                UITipView.ShowTips("不是重伤的队友".R());
            }
            else if(ret == -2)
            {
                UITipView.ShowTips("黄金不足".R());
            }

            // The popup closes and the event is tracked whatever the result, including results
            // other than -1 and -2, which show no tip.
            Choose.SetActiveSafe(false);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.jiasuzhiliao.ToString());
        }
        
        private void OnNoBtn()
        {
            Choose.SetActiveSafe(false);
        }
    }
}
