/*
 * Drives one team-skill entry on the team screen. The constructor stores the collector and skill
 * config, takes the Id, and calls Init. Init binds the children, wires the details and upgrade
 * buttons, sets the icon, then refreshes the level, cost, red point, max-level and lock states
 * from Game.TeamSkillMgr. An upgrade click calls LevelUp and maps its result code to a refresh or
 * a tip. It then updates the max-level state and fires InitTeamSkillItem. _teamSkillConfig is
 * written by InitUpgrade and read by UnlockState, so InitUpgrade must run first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    using ETModel;

    /// <summary>
    /// 团队界面 技能Item
    /// </summary>
    public class UICharactersItem
    {
        /// <summary>
        /// Taken from teamSkillsConfig.Id, and passed to every TeamSkillMgr and red-point query.
        /// </summary>
        public int Id;
        
        public UIImage SkillIconImage;
        public UIButton SkillDetailsButton;
        public UIText LvText;
        public UIButton SkillUpgradeButton;
        public UIImage SkillUpgradeImage;
        public UIText UpgradeCostText;
        public GameObject Mask;
        public UIText Unlock;
        public UIText UnlockLvText;
        public UIButton MaskButton;
        public GameObject NewTips;
        public UIImage LevelUpEffect;
        public GameObject ButtonContent;
        public GameObject Max;
        private int _upgradeCost;
        /// <summary>
        /// Invoked at the end of every upgrade click, whatever the result. If it is null, nothing
        /// is called.
        /// </summary>
        public System.Action InitTeamSkillItem;
        private ReferenceCollector _rc;
        private TeamSkillsConfig _teamSkillsConfig; 
        
        /// <summary>
        /// Holds the config for the skill's current level. It is written by InitUpgrade and read by
        /// UnlockState.
        /// </summary>
        private TeamSkillConfig _teamSkillConfig;

        public UICharactersItem(ReferenceCollector referenceCollector,TeamSkillsConfig teamSkillsConfig)
        {
            // _rc is always null on a new instance, so this branch runs on every construction.
            if (_rc == null)
            {
                _rc = referenceCollector;
                _teamSkillsConfig = teamSkillsConfig;
                Id = (int)_teamSkillsConfig.Id;
                Init();
            }
        }

        public void Init()
        {
            SkillIconImage = _rc.Get<GameObject>("SkillIconImage").GetComponent<UIImage>();
            // The details button is the UIButton on the "SkillImage" object.
            SkillDetailsButton = _rc.Get<GameObject>("SkillImage").GetComponent<UIButton>();
            LvText = _rc.Get<GameObject>("LvText").GetComponent<UIText>();
            SkillUpgradeButton = _rc.Get<GameObject>("SkillUpgradeButton").GetComponent<UIButton>();
            SkillUpgradeImage = _rc.Get<GameObject>("SkillUpgradeImage").GetComponent<UIImage>();
            UpgradeCostText = _rc.Get<GameObject>("UpgradeCostText").GetComponent<UIText>();
            Mask = _rc.Get<GameObject>("Mask");
            Unlock = _rc.Get<GameObject>("Unlock").GetComponent<UIText>();
            UnlockLvText = _rc.Get<GameObject>("UnlockLvText").GetComponent<UIText>();
            // MaskButton and Mask come from the same "Mask" object.
            MaskButton = _rc.Get<GameObject>("Mask").GetComponent<UIButton>();
            NewTips = _rc.Get<GameObject>("NewTips");
            LevelUpEffect = _rc.Get<GameObject>("Effect").GetComponent<UIImage>();
            ButtonContent = _rc.Get<GameObject>("ButtonContent");
            Max = _rc.Get<GameObject>("Max");
            
            // Because listeners are cleared before the handlers are added, calling the public Init
            // again does not stack duplicate handlers.
            SkillDetailsButton.onClick.RemoveAllListeners();
            SkillUpgradeButton.onClick.RemoveAllListeners();
            ActionHelper.Add(SkillDetailsButton.onClick,OnSkillDetailsButton);
            ActionHelper.Add(SkillUpgradeButton.onClick,OnSkillUpgradeButton);
            SkillIconImage.SetSprite(EImagePath.BackPack,_teamSkillsConfig.Icon,true);

            // This asks for the config one level above the current one. For example, at level 5
            // with no level-6 entry it returns null, which hides ButtonContent and shows Max.
            TeamSkillConfig configNext = Game.TeamSkillMgr.GetLevelConfig(Id, Game.TeamSkillMgr.GetLevel(Id)+1);
            MaxLevelState(configNext != null);//  ==null满级

            InitLvData();
            InitUpgrade();

            UpdateRedPoint();
            // UnlockState reads _teamSkillConfig, which InitUpgrade has just set.
            UnlockState(Game.TeamSkillMgr.IsUnLock(Id));
        }

        private void UpdateRedPoint()
        {
            NewTips.SetActiveSafe(Game.RedPointMgr.CheckRedPointByItemId(ERedPointType.Team,Id));
        }

        public void InitLvData()
        {
            LvText.text = Game.TeamSkillMgr.GetLevel(Id).ToString();
        }

        private void InitUpgrade()
        {
            // Cost and required item come from the current level's entry, not the next one.
            _teamSkillConfig = Game.TeamSkillMgr.GetLevelConfig(Id, Game.TeamSkillMgr.GetLevel(Id));
            _upgradeCost = _teamSkillConfig.Count;
            
            UpgradeCostText.text = _upgradeCost.ToString();

            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_teamSkillConfig.ItemId);
            
            SkillUpgradeImage.SetSprite(EImagePath.BackPack,itemConfig.icon);

            int count = Game.ItemManager.GetItemCountById(_teamSkillConfig.ItemId);
            // For example, owning 3 of the item with a cost of 5 shows the warning color. Owning 5
            // or more shows white.
            UpgradeCostText.color = count < _upgradeCost ? GameColor.WarnColor : Color.white;
        }

        private void OnSkillDetailsButton()
        {
            Debug.Log("OnSkillDetailsButton");
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeamSkillDesView>(
                (view)=>
                    view._skillsConfig = _teamSkillsConfig
                );
        }

        /// <summary>
        /// 技能升级
        /// </summary>
        private void OnSkillUpgradeButton()
        {
            Debug.Log("OnSkillUpgradeButton");
            // Result codes handled below are 0 success, -1 character level, -2 top level and -3
            // missing items. Any other value shows no tip.
            int result = Game.TeamSkillMgr.LevelUp(Id);
            // configNext is read after LevelUp, so after a success it refers to the level above
            // the new one.
            TeamSkillConfig configNext = Game.TeamSkillMgr.GetLevelConfig(Id, Game.TeamSkillMgr.GetLevel(Id)+1);
            if (result == 0)//成功
            {
                InitLvData();
                InitUpgrade();//刷新界面
                
                OpenLevelUpEffect();
            }
            else if (result == -1)
            {//角色等级不足
                // The -1 tip appears only when the character level is actually below the next
                // level's LimitCharacterLevel.
                if (Game.CharacterDataMgr.GetCharacterLevel() < configNext.LimitCharacterLevel)
                {
                    UITipView.ShowTips(G.R("需要主角等级达到")+configNext.LimitCharacterLevel,true,2f);
                }
            }
            else if(result == -2)
            {
                UITipView.ShowTips(G.R("已经达到最高等级"),true,2f);
            }
            else if (result == -3)
            {
                UITipView.ShowTips(G.R("道具不足"),true,2f);
            }
            // The buttons stay visible while another level exists, otherwise Max shows.
            MaxLevelState(configNext != null);
            // The owner is notified after every click, so it can refresh the other entries.
            InitTeamSkillItem?.Invoke();
        }
        
        //锁定状态
        private void UnlockState(bool state)
        {
            // While locked, the mask is shown and the upgrade button is hidden. Unlocking reverses
            // both.
            Mask.SetActiveSafe(!state);
            SkillUpgradeButton.gameObject.SetActiveSafe(state);
            if (!state)
            {
                // The unlock level is taken from the current-level config held in
                // _teamSkillConfig.
                Unlock.text = string.Format(G.R("主角等级{0}解锁"),_teamSkillConfig.LimitCharacterLevel.ToString());
            }
        }
        
        //升级特效
        private void OpenLevelUpEffect()
        {
            // Killing running tweens makes a quick second upgrade restart the flash instead of
            // overlapping it.
            LevelUpEffect.DOKill();
            // Alpha starts at 0, so the fade rises from invisible.
            LevelUpEffect.color = new Color(255,255,255,0);
            // The image fades to 1 over 0.4 seconds, and two Yoyo loops bring it back to 0, about
            // 0.8 seconds in all.
            LevelUpEffect.DOFade(1,0.4f).SetEase(Ease.Flash).SetLoops(2,LoopType.Yoyo);
        }

        /// <summary>
        /// 是否达到最高级
        /// </summary>
        /// <param name="bo"></param>
        private void MaxLevelState(bool bo)
        {
            // true shows the upgrade buttons and hides Max. false does the opposite.
            ButtonContent.SetActiveSafe(bo);
            Max.SetActiveSafe(!bo);
        }
    }
}
