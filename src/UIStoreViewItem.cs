/*
 * Drives one shop entry. RefreshData takes a StoreConfig, fills in the name, icon, description,
 * remaining uses and price, and then picks the button look from the store data manager. The config
 * Type selects the behaviour: types 1 and 5 are claimed through the AD button and have a cooldown,
 * types 2 and 3 are boxes bought with gold bars and limited by remaining uses, and type 4 buys
 * money. Update polls the cooldown only while _isInCd is set, a flag that only SetButtonState
 * turns on. Both click handlers call RefreshData again so the labels follow the new counts.
 */
using DG.Tweening;
using ETModel;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ETHotfix
{
    public class UIStoreViewItem
    {
        /// <summary>
        /// Set from config.Id in RefreshData, where ids above 4 also take their icon from the item
        /// config.
        /// </summary>
        public int Index;//item商类型
        
        public UIText NameText;
        public UIImage IconImgae;
        public UIText IntroduceText;
	    public UIText RemainTimeText;
        /// <summary>
        /// Fetched from "MoneyCount" on the first type 4 refresh and reused after that; it stays
        /// null for an entry that never shows type 4.
        /// </summary>
        private UIText _minuteCountText;

        public UIButton ADButton;
        public UIButton GoldButton;
        public UIText GoldCostText;

        public UIImage AD;
        public UIImage Gold;

        /// <summary>
        /// Null when the prefab has no "ADText" object.
        /// </summary>
        private UIText ADText;
        private GameObject _redPoint;

        private ReferenceCollector _rc;
        
		private StoreConfig _storeConfig;
        
        /// <summary>
        /// Seconds left on the cooldown, refreshed by Update and shown through ADText.
        /// </summary>
        private long _nextTime;
        /// <summary>
        /// Set only by SetButtonState when the entry still has uses but is cooling down; Update
        /// clears it once the store data manager reports the cooldown over.
        /// </summary>
        private bool _isInCd;

        /// <summary>
        /// Init runs at once, so all widget references and listeners exist on return; RefreshData
        /// must still run before Update or a click, since both read _storeConfig.
        /// </summary>
        public UIStoreViewItem(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            Init();
        }

        /// <summary>
        /// Optional object; when it is present, Init starts an endless bobbing tween on it.
        /// </summary>
        public GameObject Box;

        public void Init()
        {
            NameText = _rc.Get<GameObject>("NameText").GetComponent<UIText>();
            IconImgae = _rc.Get<GameObject>("IconImgae").GetComponent<UIImage>();
            IntroduceText = _rc.Get<GameObject>("IntroduceText").GetComponent<UIText>();
            RemainTimeText = _rc.Get<GameObject>("RemainTimeText").GetComponent<UIText>();
            ADButton = _rc.Get<GameObject>("ADButton").GetComponent<UIButton>();
            GoldButton = _rc.Get<GameObject>("GoldButton").GetComponent<UIButton>();
            GoldCostText = _rc.Get<GameObject>("GoldCostText").GetComponent<UIText>();
            AD = _rc.Get<GameObject>("AD").GetComponent<UIImage>();
            Gold = _rc.Get<GameObject>("Gold").GetComponent<UIImage>();
            GameObject adTextObj = _rc.Get<GameObject>("ADText");
            _redPoint = _rc.Get<GameObject>("RedPoint");
            Box = _rc.Get<GameObject>("Box");

            if (adTextObj)
                ADText = adTextObj.GetComponent<UIText>();

            // Listeners are added, not replaced, so Init must run only once per instance or each
            // click fires its handler twice.
            ADButton.onClick.Add(OnADButtonClicked);
            GoldButton.onClick.Add(OnGoldButtonClicked);
            
            if (Box)
            {
                // Moves Box to local Y 0 and then to Y 15, one second each, with linear easing and
                // snapping to whole units; SetLoops(-1) repeats the sequence without end.
                Sequence sequence = DOTween.Sequence();
                sequence.Append(Box.transform.DOLocalMoveY(0, 1, true).SetEase(Ease.Linear));
                sequence.Append(Box.transform.DOLocalMoveY(15, 1, true).SetEase(Ease.Linear));
                sequence.SetLoops(-1);
            }
        }

        /// <summary>
        /// Each call checks the cooldown of a type 1 or 5 entry. When the cooldown has ended, the
        /// flag is cleared and the normal look restored; otherwise ADText shows the seconds left,
        /// formatted by TimeManager.GetStrBySecond. Outside a cooldown, or for other types, the
        /// call does nothing.
        /// </summary>
        public void Update()
        {
            if (_isInCd)
            {
                if (_storeConfig.Type == 1 || _storeConfig.Type == 5)
                {
                    if (!Game.StoreDataMgr.IsInCdTime((int)_storeConfig.Id))
                    {
                        _isInCd = false;
                        SetAdNormal();
                        return;
                    }
                    
                    _nextTime = Game.StoreDataMgr.GetCdToNowTime((int)_storeConfig.Id);
                    ADText.text = TimeManager.GetStrBySecond((int)_nextTime);
                }
            }
        }

        /// <summary>
        /// Re-reads everything from config and the store data manager, and changes only the widgets
        /// and _isInCd. Both click handlers and the OpenADBox callback call it again after a
        /// purchase.
        /// </summary>
        public void RefreshData(StoreConfig config)
        {
            _storeConfig = config;
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(config.ItemID);
            Index = (int)config.Id;
            NameText.text = config.Name.R();
            // Ids of 4 or less keep the icon already on the prefab; only higher ids load one from
            // the item config.
            if (Index > 4)
            {
                UIUtility.SetSprite(IconImgae, EImagePath.UI_ICON, itemConfig.icon, false);
            }
            IntroduceText.text = config.Desc.R();
            RemainTimeText.text = Game.StoreDataMgr.GetItemRemainTime(Index).ToString();
            GoldCostText.text = config.Cost.ToString();
            // Type 5 shows its Count in the cost label instead of Cost and skips the affordability
            // colour; every other type colours Cost against the gold bars.
            if (_storeConfig.Type == 5)
            {
                GoldCostText.text = config.Count.ToString();
            }
            else
            {
                UpdateUpgradeCostTextColor();
            }
            if (_storeConfig.Type == 4)
            {
                if (_minuteCountText == null)
                {
                    _minuteCountText = _rc.Get<GameObject>("MoneyCount").GetComponent<UIText>();
                }
                _minuteCountText.text = Game.StoreDataMgr.GetMinuteMoney(_storeConfig.Count).ToString();
            }
            
            // Type 4 is left out here, so its buttons keep whatever colours they already have.
            if (_storeConfig.Type == 1 ||
                _storeConfig.Type == 5 ||
                _storeConfig.Type == 2 ||
                _storeConfig.Type == 3)
                SetButtonState();

            // SetButtonState has just run, so _isInCd is current here. The red point shows only
            // when no cooldown is running and RemainTimeIsEnough holds; entries without a RedPoint
            // object skip this step.
            if ((_storeConfig.Type == 1 || _storeConfig.Type == 5) && _redPoint)
            {
                _redPoint.SetActiveSafe(!_isInCd && Game.StoreDataMgr.RemainTimeIsEnough((int)_storeConfig.Id));
            }
        }

        /// <summary>
        /// Compares the gold bar count with Cost as ulong. For example, 50 bars against a Cost of
        /// 80 gives WarnColor, and 80 against 80 gives TextColor.
        /// </summary>
        private void UpdateUpgradeCostTextColor()
        {
            ulong goldBar = ETModel.Game.ItemManager.GoldBar;

            GoldCostText.color = goldBar < (ulong) _storeConfig.Cost ? GameColor.WarnColor : GameColor.TextColor;
        }
        
        /// <summary>
        /// Writes only the uses label; nothing else is refreshed.
        /// </summary>
        public void RefreshRemainTime(int time)
        {
            RemainTimeText.text = time.ToString();
        }

        /// <summary>
        /// A click during a cooldown is ignored entirely. With no uses left, the button greys and a
        /// tip shows. Otherwise type 5 buys gold at once, and other types open the AD box, whose
        /// callback restores the look and refreshes again. Every path that is not ignored updates
        /// the free-box red point and refreshes the entry.
        /// </summary>
        private void OnADButtonClicked()
        {
            if (Game.StoreDataMgr.IsInCdTime((int)_storeConfig.Id))
                return;
                
            if (Game.StoreDataMgr.GetItemRemainTime((int)_storeConfig.Id) < 1)
            {
                SetAdGray();
                UITipView.ShowTips("次数已用完，请明天再来".R());
            }
            else
            {
                if (_storeConfig.Type == 5)
                {
                    Game.StoreDataMgr.BuyGold((int)_storeConfig.Id);
                    SetAdNormal();
                    DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.guanggaohuangjin.ToString());
                }
                else
                {
                    // The RefreshData below runs immediately, whether or not this callback has run
                    // yet, so the entry is refreshed now and again in the callback.
                    Game.StoreDataMgr.OpenADBox((int)_storeConfig.Id,() =>
                    {
                        SetAdNormal();
                        RefreshData(_storeConfig);
                    });
                    DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.guanggaobaoxiang.ToString());
                }
            }
            ETModel.Game.RedPointMgr.UpdateFreeBox();
            RefreshData(_storeConfig);
        }

        /// <summary>
        /// The order of the checks sets priority: no uses left beats a cooldown, which beats the
        /// normal state. For example, 0 uses during a cooldown greys the button but does not set
        /// _isInCd, so Update will not count down.
        /// </summary>
        private void SetButtonState()
        {
            if (Game.StoreDataMgr.GetItemRemainTime((int)_storeConfig.Id) <= 0)
            {
                // Only the label text differs between types 1 and 5; other types keep their text.
                if (_storeConfig.Type == 1)
                    ADText.text = "免费领取".R();
                else if(_storeConfig.Type == 5)
                {
                    ADText.text = "观看广告即可获取".R();
                }
                SetAdGray();
            }
            else if (Game.StoreDataMgr.IsInCdTime((int)_storeConfig.Id))
            {
                _isInCd = true;
                SetAdGray();
            }
            else
                SetAdNormal();
        }

        /// <summary>
        /// Index 1 greys Gold to the same 188 tint as the buttons; other ids use Color.gray, which
        /// is darker at about 128 per channel.
        /// </summary>
        private void SetAdGray()
        {
            if (Index == 1)
            {
                Gold.color = new Color32(188, 188, 188, 255);
            }
            else
            {
                Gold.color = Color.gray;
            }
            ADButton.GetComponent<UIImage>().color = new Color32(188, 188, 188, 255);
            AD.color = new Color32(188, 188, 188, 255);
            GoldButton.GetComponent<UIImage>().color = new Color32(188, 188, 188, 255);
        }

        /// <summary>
        /// Resets the AD button and the AD image to white, and rewrites the label for types 1 and
        /// 5.
        /// </summary>
        private void SetAdNormal()
        {
            ADButton.GetComponent<UIImage>().color = Color.white;
            AD.color = Color.white;
            
            if (_storeConfig.Type == 1)
                ADText.text = "免费领取".R();
            else if (_storeConfig.Type == 5)
            {
                ADText.text = "观看广告即可获取".R();
            }
        }
            
        /// <summary>
        /// Every type must pass the gold bar check first, even types 1 and 5, which do nothing more
        /// here than refresh. Types 2 and 3 also need a remaining use and then open the box. Type 4
        /// buys money and records a tracking event chosen by id 5, 6 or 7, logging a warning for
        /// any other id. Every path that passes the gold check and is not stopped by the uses check
        /// ends in RefreshData.
        /// </summary>
        private void OnGoldButtonClicked()
        {
            //金币是否足够
            if (ETModel.Game.ItemManager.GoldBar < (ulong)_storeConfig.Cost)
            {
                UITipView.ShowTips("黄金不足".R());
            }
            else
            {
                if (_storeConfig.Type == 3
                    || _storeConfig.Type == 2)
                {
                    int num = Game.StoreDataMgr.GetItemRemainTime((int)_storeConfig.Id);
                    if (num <= 0)
                    {
                        UITipView.ShowTips("次数已用完，请明天再来".R());
                        return;
                    }
                    Game.StoreDataMgr.OpenBox((int)_storeConfig.Id);
                    // Type 2 and type 3 are tracked under separate event names.
                    DataRangersMgr.SetButtonClickEventTrack(_storeConfig.Type == 2 ?UIButtonEventType.huangjinbaoxiang.ToString() : UIButtonEventType.dingjibaoxiang.ToString()); 
                }
                else if (_storeConfig.Type == 4)
                {
                    Game.StoreDataMgr.BuyMoney((int)_storeConfig.Id);
                    switch ((int)_storeConfig.Id)
                    {
                        case 5:
                            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chaopiaoshouyidi.ToString());
                            break;
                        case 6:
                            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chaopiaoshouyizhong.ToString());
                            break;
                        case 7:
                            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chaopiaoshouyigao.ToString());
                            break;
                        default:
                            Log.Warning("未定义钞票收益类型 _storeConfig.Id = " + _storeConfig.Id);
                            break;
                    }
                }
                RefreshData(_storeConfig);
            }
        }
    }
}
