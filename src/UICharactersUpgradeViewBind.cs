/*
 * Binds the character upgrade view's references at construction. Six stats are stored by index
 * across three parallel arrays: ValueTextsArr, ArrowsArr and AddHpTextsArr. Index i in each array
 * belongs to the same stat. ItemsArr takes the objects keyed "0" to "5". The remaining fields hold
 * buttons, texts and the AniEndShow object.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine;
    using UnityEngine.UI;
    
	public class UICharactersUpgradeViewBind
    {
        private ReferenceCollector _rc;
        public UIText LvLeftText;
        public UIText LvRightText;
        
        /// <summary>
        /// Sized 6 to match the six stats bound in Init. The order is Hp 0, Attack 1, Crit 2,
        /// Defense 3, Heal 4, Physique 5.
        /// </summary>
        public UIText[] ValueTextsArr = new UIText[6];
        public GameObject[] ArrowsArr = new GameObject[6];
        /// <summary>
        /// Holds the added-value text for all six stats, not only Hp.
        /// </summary>
        public UIText[] AddHpTextsArr = new UIText[6];
        
        /// <summary>
        /// Index i is filled from the object whose key is the digit string i.
        /// </summary>
        public GameObject[] ItemsArr = new GameObject[6];

        public UIButton Bg;
        public UIText ObtainText;
        public UIButton GoButton;
        public GameObject AniEndShow;
        public UIButton RandomButton;
        public UIText ObtainTextValue;
        
        public UICharactersUpgradeViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            
            Init();
        }

        public void Init()
        {
            LvLeftText = _rc.Get<GameObject>("LvLeftText").GetComponent<UIText>();
            LvRightText = _rc.Get<GameObject>("LvRightText").GetComponent<UIText>();
            
            // For example, index 2 takes CritText, CritArrow and AddCritText, so the three arrays
            // line up per stat.
            ValueTextsArr[0] = _rc.Get<GameObject>("HpText").GetComponent<UIText>();
            ArrowsArr[0] = _rc.Get<GameObject>("HpArrow");
            AddHpTextsArr[0] = _rc.Get<GameObject>("AddHpText").GetComponent<UIText>();
            
            ValueTextsArr[1] = _rc.Get<GameObject>("AttackText").GetComponent<UIText>();
            ArrowsArr[1] = _rc.Get<GameObject>("AttackArrow");
            AddHpTextsArr[1] = _rc.Get<GameObject>("AddAttackText").GetComponent<UIText>();
            
            ValueTextsArr[2] = _rc.Get<GameObject>("CritText").GetComponent<UIText>();
            ArrowsArr[2] = _rc.Get<GameObject>("CritArrow");
            AddHpTextsArr[2] = _rc.Get<GameObject>("AddCritText").GetComponent<UIText>();
            
            ValueTextsArr[3] = _rc.Get<GameObject>("DefenseText").GetComponent<UIText>();
            ArrowsArr[3] = _rc.Get<GameObject>("DefenseArrow");
            AddHpTextsArr[3] = _rc.Get<GameObject>("AddDefenseText").GetComponent<UIText>();
            
            ValueTextsArr[4] = _rc.Get<GameObject>("HealText").GetComponent<UIText>();
            ArrowsArr[4] = _rc.Get<GameObject>("HealArrow");
            AddHpTextsArr[4] = _rc.Get<GameObject>("AddHealText").GetComponent<UIText>();
            
            ValueTextsArr[5] = _rc.Get<GameObject>("PhysiqueText").GetComponent<UIText>();
            ArrowsArr[5] = _rc.Get<GameObject>("PhysiqueArrow");
            AddHpTextsArr[5] = _rc.Get<GameObject>("AddPhysiqueText").GetComponent<UIText>();
        
            //Items
            ItemsArr[0] = _rc.Get<GameObject>("0");
            // These keys are digit strings, so renaming the prefab children breaks the index
            // mapping.
            ItemsArr[1] = _rc.Get<GameObject>("1");
            ItemsArr[2] = _rc.Get<GameObject>("2");
            ItemsArr[3] = _rc.Get<GameObject>("3");
            ItemsArr[4] = _rc.Get<GameObject>("4");
            ItemsArr[5] = _rc.Get<GameObject>("5");

            // Bg is read as a UIButton component.
            Bg = _rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            // AniEndShow is kept as a bare GameObject, so callers can toggle it as a whole.
            AniEndShow = _rc.Get<GameObject>("AniEndShow");
            GoButton = _rc.Get<GameObject>("GoButton").GetComponent<UIButton>();
            RandomButton = _rc.Get<GameObject>("RandomButton").GetComponent<UIButton>();
            ObtainText = _rc.Get<GameObject>("ObtainText").GetComponent<UIText>();
            // ObtainText and ObtainTextValue are two separate UIText lookups.
            ObtainTextValue = _rc.Get<GameObject>("ObtainTextValue").GetComponent<UIText>();
        }
    }
}
