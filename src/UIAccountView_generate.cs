/*
 * Builds the account-level screen: a row of five upcoming level rewards plus a trailing entry, the
 * current level and experience bar, and six bonus multipliers. Row objects are created once, when
 * the prefab finishes loading, using the level at that moment. Every later show re-reads the
 * account manager and the config tables and repaints those same five rows. RefreshData therefore
 * depends on InitLevelToUnlock having filled _itemList first, and SetAllIconBg hides every reward
 * icon before the reward rows re-enable only the ones they use. Closing hands control back to the
 * main top view, which reopens the previous view.
 */
using ETModel;
using System.Collections.Generic;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// Awake system that passes the UI info and the instantiated GameObject straight to the view's
    /// own Awake.
    /// </summary>
    [ObjectSystem]
    public class UIAccountViewAwakeSystem : AwakeSystem<UIAccountView, UIInfo, GameObject>
    {
        public override void Awake(UIAccountView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIAccountView : UIViewBase
    {
        private UIAccountViewBind _bind;
        /// <summary>
        /// Holds the five reward rows created in InitLevelToUnlock. RefreshData indexes it 0..4
        /// without a bounds check, so it must be filled before the first show.
        /// </summary>
        private List<UIAccountItem> _itemList = new List<UIAccountItem>();
        /// <summary>
        /// Holds the last upgrade config handled by RefreshData; each loop pass overwrites it.
        /// </summary>
        private AccountUpgradeConfig _upgradeConfig;
        private LevelUnlockConfig _config;

        private Dictionary<int, List<UIAccountIconBgItem>> _bgItemDic;
        private List<UIAccountIconBgItem> _bgItemList;        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UIAccountViewBind();
            }
            _bind.Init(rc);
            
            ActionHelper.Add(_bind.CloseButton.onClick, OnCloseButtonClicked);
            // Rows are built here from the level at load time, not on each show, so later shows
            // repaint the same objects.
            InitLevelToUnlock(Game.AccountMgr.GetLevel());
        }

        protected override void OnShow()
        {
            base.OnShow();
            Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }

        private void Init()
        {
            _bgItemDic = new Dictionary<int, List<UIAccountIconBgItem>>();           
            RefreshData();
            ShowLevelExp();
            ShowBonuses();
        }

        private void ShowLevelExp()
        {
            _bind.LevelText.text = Game.AccountMgr.GetLevel().ToString();
            _bind.Exp.fillAmount = (float)Game.AccountMgr.GetExpPercent();
            // Negative experience is displayed as 0.
            float exp = Game.AccountMgr.GetExp() > 0 ? Game.AccountMgr.GetExp() : 0;
            _bind.CurExpText.text = exp.ToString();
            _bind.UpgradeExpText.text = Game.AccountMgr.GetLevelMaxExp().ToString();
        }

        private void ShowBonuses()
        {
            // Each multiplier is shown as a percentage, and 100 means no bonus. A label is
            // rewritten and turned green only when the value differs from exactly 100; otherwise
            // it keeps whatever the prefab shows. For example, MoneyAddN 1.25 gives 125, which is
            // shown as "125%" in green.
            float basePercent = 100f;
            float goldAdd = Game.AccountMgr.GetAddNData().MoneyAddN * 100;          
            if (!goldAdd.Equals(basePercent))
            {
                // G7 limits the printout to at most seven significant digits.
                _bind.GoldText.text = $"{goldAdd:G7}%";
                _bind.GoldText.color = Color.green;
            }
            float critAdd = Game.AccountMgr.GetAddNData().CritAddN * 100;           
            if (!critAdd.Equals(basePercent))
            {
                _bind.CritText.text = $"{critAdd:G7}%";
                _bind.CritText.color = Color.green;
            }

            float expAdd = Game.AccountMgr.GetAddNData().ExpAddN * 100;            
            if (!expAdd.Equals(basePercent))
            {
                _bind.ExpText.text = $"{expAdd:G7}%";
                _bind.ExpText.color = Color.green;
            }

            float attackAdd = Game.AccountMgr.GetAddNData().AttackAddN * 100;            
            if (!attackAdd.Equals(basePercent))
            {
                _bind.AttackText.text = $"{attackAdd:G7}%";
                _bind.AttackText.color = Color.green;
            }

            float hpAdd = Game.AccountMgr.GetAddNData().HpAddN * 100;            
            if (!hpAdd.Equals(basePercent))
            {
                _bind.HpText.text = $"{hpAdd:G7}%";
                _bind.HpText.color = Color.green;
            }
            float defendAdd = Game.AccountMgr.GetAddNData().DefendAddN * 100;            
            if (!defendAdd.Equals(basePercent))
            {
                // The defend bonus is written to ASText.
                _bind.ASText.text = $"{defendAdd:G7}%";
                _bind.ASText.color = Color.green;
            }
        }

        private void InitLevelToUnlock(int curLevel)
        {
            // Runs six passes, for levels curLevel+1 through curLevel+6. The first five
            // instantiate the Item template and become UIAccountItem rows; the sixth instantiates
            // Item1 as a trailing entry. For example, level 4 gives passes 5..10, and pass 10
            // creates the Item1 entry.
            for (int i = curLevel + 1; i <= curLevel + 6; i++)
            {
                GameObject item;
                if (i == curLevel + 6)
                {
                    item = UnityEngine.Object.Instantiate(_bind.Item1);
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(_bind.Item);
                }
                item.SetActive(true);
                // Passing false keeps the clone's local layout instead of its world position under
                // Content.
                item.transform.SetParent(_bind.Content, false);

                // The trailing entry is only parented and shown; returning here keeps it out of
                // _itemList.
                if (i == (curLevel + 6))
                    return;

                ReferenceCollector rc = item.GetComponent<ReferenceCollector>();
                UIAccountItem uiAccountItem = new UIAccountItem();
                uiAccountItem.Init(rc);
                _itemList.Add(uiAccountItem);
            }
        }

        private void RefreshData()
        {
            // Every reward icon is hidden first, so a row with fewer rewards than on the last show
            // does not keep old icons visible.
            SetAllIconBg();
            int curLevel = Game.AccountMgr.GetLevel();
            IConfig[] accountUpgradeConfigs = ConfigUtility.GetAll<AccountUpgradeConfig>();
            for (int i = 0; i < 5; i++)
            {
                int configIndex;
                // Picks a window of five configs. Normally it starts at array position curLevel,
                // but when fewer than six configs lie from there to the end, it takes the last
                // five instead. For example, with 30 configs, level 10 gives 30-10=20, so
                // positions 10..14; level 27 gives 3, so positions 25..29.
                if ( accountUpgradeConfigs.Length - curLevel  > 5)
                {
                    configIndex = i + curLevel;
                }
                else
                {
                    configIndex = i + accountUpgradeConfigs.Length - 5;
                }
                _upgradeConfig = accountUpgradeConfigs[configIndex] as AccountUpgradeConfig;
                if (_upgradeConfig.RewardType == (int)UIAccountUpgradeView.UpgradeType.Model)
                {
                    // Model rewards use only the first reward ID.
                    ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_upgradeConfig.LevelRewardIDs[0]);
                    _itemList[i].InitTeammateData((int)_upgradeConfig.Id, itemConfig);
                }
                else if (_upgradeConfig.RewardType == (int)UIAccountUpgradeView.UpgradeType.Rewards)
                {
                    // Shows one icon per reward ID, reading Counts at the same index. Existing
                    // icon children are reused by position, and new ones are cloned from IconBg
                    // under IconTrans only when the row has too few.
                    for (int index1 = 0; index1 < _upgradeConfig.LevelRewardIDs.Length; index1++)
                    {
                        GameObject uiGameobj;
                        if (index1 < _itemList[i].IconTrans.childCount)
                        {
                            uiGameobj = _itemList[i].IconTrans.GetChild(index1).gameObject;
                        }
                        else
                        {
                            uiGameobj = UnityEngine.Object.Instantiate(_itemList[i].IconBg,_itemList[i].IconTrans,false);
                        }
                        uiGameobj.SetActive(true);
                        // A fresh wrapper is built on every pass and is not kept after it fills
                        // the icon.
                        UIAccountIconBgItem uiAccountIconBg = new UIAccountIconBgItem(uiGameobj.GetComponent<ReferenceCollector>());
                        ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_upgradeConfig.LevelRewardIDs[index1]);
                        uiAccountIconBg.InitData(itemConfig.icon, _upgradeConfig.Counts[index1], true);
                    }
                    // Reward rows show BgImage; the fallback branch below hides it.
                    GameObjectUtility.SetActiveSafe(_itemList[i].BgImage.gameObject, true);
                    _itemList[i].InitOthersData((int)_upgradeConfig.Id);
                }
                else if (_upgradeConfig.RewardType == (int)UIAccountUpgradeView.UpgradeType.Gun)
                {
                    _itemList[i].InitGunData(_upgradeConfig);
                }
                else
                {
                    _itemList[i].InitOthersData((int)_upgradeConfig.Id);
                    GameObjectUtility.SetActiveSafe(_itemList[i].BgImage.gameObject, false);
                }
            }
        }

        private void OnCloseButtonClicked()
        {
            // Closes this view, then shows the main top view, and the callback has that view
            // reopen whichever view was open before.
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAccountView>(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIMainInterfaceTopView>(
                (UIMainInterfaceTopView view) => view.OpenLastView());
        }  

        private void SetAllIconBg()
        {
            // Deactivates every child under each row's IconTrans, including icons that RefreshData
            // cloned on earlier shows.
            for (int i = 0; i < _itemList.Count; i++)
            {
                for (int j = 0; j < _itemList[i].IconTrans.childCount; j++)
                {
                    GameObjectUtility.SetActiveSafe(_itemList[i].IconTrans.GetChild(j).gameObject,false);
                }
            }
        }
    }
}
