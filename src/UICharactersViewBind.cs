/*
 * Looks up every reference the character screen needs when constructed. The lookups cover the
 * character's stat texts and the property upgrade controls. They also cover the current gun's
 * name, image and four slider-and-text pairs, the team skill list container and item, and the
 * effect object. A tips panel repeats the six stats. The class only stores these references and
 * computes nothing.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;
    using UnityEngine.UI;
    
	public class UICharactersViewBind
    {
        /// <summary>
        /// Kept so that the public Init can be called again against the same collector.
        /// </summary>
        private ReferenceCollector _rc;

        public UIButton CloseButton;
        /// <summary>
        /// The Model object is stored as its Transform.
        /// </summary>
        public Transform Model;
        public UIText LvText;
        public UIText HpText;
        public UIText AttackText;
        public UIText CritText;
        public UIText DefenseText;
        public UIText HealText;
        public UIText PhysiqueText;
        
        public UIButton ProUpgradeButton;
        public UIImage ProUpgradeImage;
        public UIText UpgradeCostText;
        /// <summary>
        /// Max, UpgradeRedPoint and AdMoneyIcon are bare GameObjects, so callers can only toggle or
        /// move them.
        /// </summary>
        public GameObject Max;
        public GameObject UpgradeRedPoint;
        public GameObject AdMoneyIcon;

        public UIText GunName;
        public UIImage GunImage;
        public UIButton ChangeGunButton;
        public GameObject TryIcon;

        //猎人枪械信息
        public Slider GunAttackPro;
        public Slider RangePro;
        public Slider FireRatePro;
        public Slider ClipCountPro;
        public UIText GunAttackText;
        public UIText RangeText;
        public UIText FireRateText;
        public UIText ClipCountText;
        
        /// <summary>
        /// Content is kept as a Transform, while TeamSkillItem stays a GameObject.
        /// </summary>
        public Transform Content;
        public GameObject TeamSkillItem;
        public GameObject GunRedPoint;
        //角色升级特效
        public GameObject EffectRoleLevelUp;
        
        public UIButton TipsButton;
        
        /// <summary>
        /// The tips panel is held through its CanvasGroup component.
        /// </summary>
        public CanvasGroup TipsCanvasGroup;
        /// <summary>
        /// TipsContent is the VerticalLayoutGroup component on the "TipsContent" object.
        /// </summary>
        public VerticalLayoutGroup TipsContent;
        public UIButton TipsCloseButton;
        
        /// <summary>
        /// The six tips texts repeat the six stat texts above, one per stat in the same order.
        /// </summary>
        public UIText TipsHpText;
        public UIText TipsAttackText;
        public UIText TipsCritText;
        public UIText TipsDefenseText;
        public UIText TipsHealText;
        public UIText TipsPhysiqueText;
        
        public UICharactersViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            
            Init();
        }

        public void Init()
        {
            // Each lookup fetches the GameObject by key, then takes the needed component from it.
            CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
            Model = _rc.Get<GameObject>("Model").transform;
            LvText = _rc.Get<GameObject>("LvText").GetComponent<UIText>();
            HpText = _rc.Get<GameObject>("HpText").GetComponent<UIText>();
            AttackText = _rc.Get<GameObject>("AttackText").GetComponent<UIText>();
            CritText = _rc.Get<GameObject>("CritText").GetComponent<UIText>();
            DefenseText = _rc.Get<GameObject>("DefenseText").GetComponent<UIText>();
            HealText = _rc.Get<GameObject>("HealText").GetComponent<UIText>();
            PhysiqueText = _rc.Get<GameObject>("PhysiqueText").GetComponent<UIText>();
            
            ProUpgradeButton = _rc.Get<GameObject>("ProUpgradeButton").GetComponent<UIButton>();
            ProUpgradeImage = _rc.Get<GameObject>("ProUpgradeImage").GetComponent<UIImage>();
            UpgradeCostText = _rc.Get<GameObject>("UpgradeCostText").GetComponent<UIText>();
            Max = _rc.Get<GameObject>("Max");
            UpgradeRedPoint = _rc.Get<GameObject>("UpgradeRedPoint");

            GunName = _rc.Get<GameObject>("GunName").GetComponent<UIText>();
            GunImage = _rc.Get<GameObject>("GunImage").GetComponent<UIImage>();
            ChangeGunButton = _rc.Get<GameObject>("ChangeGunButton").GetComponent<UIButton>();
            // TryIcon is kept as a bare GameObject.
            TryIcon = _rc.Get<GameObject>("TryIcon");
            
            GunAttackPro = _rc.Get<GameObject>("GunAttackPro").GetComponent<Slider>();
            RangePro = _rc.Get<GameObject>("RangePro").GetComponent<Slider>();
            FireRatePro = _rc.Get<GameObject>("FireRatePro").GetComponent<Slider>();
            ClipCountPro = _rc.Get<GameObject>("ClipCountPro").GetComponent<Slider>();
            
            GunAttackText = _rc.Get<GameObject>("GunAttackText").GetComponent<UIText>();
            RangeText = _rc.Get<GameObject>("RangeText").GetComponent<UIText>();
            FireRateText = _rc.Get<GameObject>("FireRateText").GetComponent<UIText>();
            ClipCountText = _rc.Get<GameObject>("ClipCountText").GetComponent<UIText>();

            Content = _rc.Get<GameObject>("Content").transform;
            TeamSkillItem = _rc.Get<GameObject>("TeamSkillItem");
            GunRedPoint = _rc.Get<GameObject>("GunRedPoint");
            // The key here does not match the field name, so a rename must change both.
            EffectRoleLevelUp = _rc.Get<GameObject>("Effect_UI_Role_LevelUp");
            
            TipsButton = _rc.Get<GameObject>("TipsButton").GetComponent<UIButton>();
            TipsCanvasGroup = _rc.Get<GameObject>("TipsCanvasGroup").GetComponent<CanvasGroup>();
            TipsContent = _rc.Get<GameObject>("TipsContent").GetComponent<VerticalLayoutGroup>();
            TipsCloseButton = _rc.Get<GameObject>("TipsCloseButton").GetComponent<UIButton>();
            TipsHpText = _rc.Get<GameObject>("TipsHpText").GetComponent<UIText>();
            TipsAttackText = _rc.Get<GameObject>("TipsAttackText").GetComponent<UIText>();
            TipsCritText = _rc.Get<GameObject>("TipsCritText").GetComponent<UIText>();
            TipsDefenseText = _rc.Get<GameObject>("TipsDefenseText").GetComponent<UIText>();
            TipsHealText = _rc.Get<GameObject>("TipsHealText").GetComponent<UIText>();
            TipsPhysiqueText = _rc.Get<GameObject>("TipsPhysiqueText").GetComponent<UIText>();

            // AdMoneyIcon is bound last, from the key "AdMoney".
            AdMoneyIcon = _rc.Get<GameObject>("AdMoney");
        }
    }
}
