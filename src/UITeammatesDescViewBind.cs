/*
 * Looks up the widgets of the teammate detail view in a ReferenceCollector by string key and
 * caches each one in a public field for the view code to use. The constructor stores the collector
 * and calls Init at once, so the fields are filled as soon as an instance exists. Each lookup
 * fetches the GameObject registered under a key and then takes the component of the field's type
 * from it. The keys must match the names registered in the prefab's ReferenceCollector.
 * UITeamerUpTipsItem is a small holder that caches a UIText and an index for one tips line.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
	public class UITeammatesDescViewBind
	{
		/// <summary>
		/// Kept after construction so Init can resolve the widgets again from the same collector.
		/// </summary>
		private ReferenceCollector _rc;

		/// <summary>
		/// Only the transform of the child registered as "Model" is kept, not a component.
		/// </summary>
		public Transform Model;
		public UIText LvText;
		public UIText HpText;
		public UIText AttackText;
		public UIText CritText;
		public UIText DefenseText;
		public UIText HealText;
		public UIButton ProUpgradeButton; //升级按钮
		public UIImage ProUpgradeImage; //升级按钮Image
		public UIText UpgradeCostText;
		/// <summary>
		/// Registered under the key "MAX" in upper case. It is stored as a GameObject, so callers
		/// show or hide it with its active state.
		/// </summary>
		public GameObject Max; //已满级
		
		public UIText GunName;
		public UIImage GunImage;
		public UIButton ChangeGunButton;
		public Slider GunAttackPro; //枪械属性滑块伤害
		public Slider RangePro; //枪械属性滑块射程
		public Slider FireRatePro; //枪械属性滑块射速
		public Slider ClipCountPro; //枪械属性滑块备弹量
		public UIText GunAttackText;
		public UIText RangeText;
		public UIText FireRateText;
		public UIText ClipCountText;
		/// <summary>
		/// Declared as Button but filled with GetComponent&lt;UIButton&gt;(). The assignment
		/// compiles only because a UIButton converts to a Button, so callers see just the Button
		/// members.
		/// </summary>
		public Button SkillImage; //技能按钮
		public UIImage SkillIconImage;
		public UIText SkillLvText;
		public UIText NameText;
		public UIText DesText;
		public UIButton CloseButton;
		public GameObject TeamSkillDes;
		public GameObject NoTeamSkill;
		/// <summary>
		/// The registered key is "Effect_UI_Role_LevelUp", which differs from the field name.
		/// </summary>
		public GameObject EffectRoleLevelUp;

		public UIButton TipsButton;
		public CanvasGroup TipsCanvasGroup;
		public VerticalLayoutGroup TipsContent;
		public UIButton TipsCloseButton;
		public UIText TipsHpText;
		public UIText TipsAttackText;
		public UIText TipsCritText;
		public UIText TipsDefenseText;
		public UIText TipsHealText;
		public UIText TipsPhysiqueText;
		/// <summary>
		/// Filled from the key "AdMoney".
		/// </summary>
		public GameObject AdMoneyIcon;

		/// <summary>
		/// Calls Init right away, so the collector must already hold every key Init reads.
		/// </summary>
		public UITeammatesDescViewBind(ReferenceCollector referenceCollector)
		{
			_rc = referenceCollector;
			Init();
		}

		public void Init()
		{
			// Each line follows the same pattern of fetching the GameObject by key and then taking
			// the component. Renaming a child in the prefab without changing the key here breaks
			// that lookup.
			CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
			Model = _rc.Get<GameObject>("Model").transform;
			LvText = _rc.Get<GameObject>("LvText").GetComponent<UIText>();
			HpText = _rc.Get<GameObject>("HpText").GetComponent<UIText>();
			AttackText = _rc.Get<GameObject>("AttackText").GetComponent<UIText>();
			CritText = _rc.Get<GameObject>("CritText").GetComponent<UIText>();
			DefenseText = _rc.Get<GameObject>("DefenseText").GetComponent<UIText>();
			HealText = _rc.Get<GameObject>("HealText").GetComponent<UIText>();
			ProUpgradeButton = _rc.Get<GameObject>("ProUpgradeButton").GetComponent<UIButton>();
			ProUpgradeImage = _rc.Get<GameObject>("ProUpgradeImage").GetComponent<UIImage>();
			UpgradeCostText = _rc.Get<GameObject>("UpgradeCostText").GetComponent<UIText>();
			Max = _rc.Get<GameObject>("MAX");
			GunName = _rc.Get<GameObject>("GunName").GetComponent<UIText>();
			GunImage = _rc.Get<GameObject>("GunImage").GetComponent<UIImage>();
			ChangeGunButton = _rc.Get<GameObject>("ChangeGunButton").GetComponent<UIButton>();
			GunAttackPro = _rc.Get<GameObject>("GunAttackPro").GetComponent<Slider>();
			RangePro = _rc.Get<GameObject>("RangePro").GetComponent<Slider>();
			FireRatePro = _rc.Get<GameObject>("FireRatePro").GetComponent<Slider>();
			ClipCountPro = _rc.Get<GameObject>("ClipCountPro").GetComponent<Slider>();
			GunAttackText = _rc.Get<GameObject>("GunAttackText").GetComponent<UIText>();
			RangeText = _rc.Get<GameObject>("RangeText").GetComponent<UIText>();
			FireRateText = _rc.Get<GameObject>("FireRateText").GetComponent<UIText>();
			ClipCountText = _rc.Get<GameObject>("ClipCountText").GetComponent<UIText>();
			SkillImage = _rc.Get<GameObject>("SkillImage").GetComponent<UIButton>();
			SkillIconImage = _rc.Get<GameObject>("SkillIconImage").GetComponent<UIImage>();
			SkillLvText = _rc.Get<GameObject>("SkillLvText").GetComponent<UIText>();
			NameText = _rc.Get<GameObject>("NameText").GetComponent<UIText>();
			DesText = _rc.Get<GameObject>("DesText").GetComponent<UIText>();
			TeamSkillDes = _rc.Get<GameObject>("TeamSkillDes");
			NoTeamSkill = _rc.Get<GameObject>("NoTeamSkill");
			EffectRoleLevelUp = _rc.Get<GameObject>("Effect_UI_Role_LevelUp");

			TipsButton = _rc.Get<GameObject>("TipsButton").GetComponent<UIButton>();
			// The tips panel is reached through three component types, CanvasGroup,
			// VerticalLayoutGroup and UIButton, each taken from its own registered object.
			TipsCanvasGroup = _rc.Get<GameObject>("TipsCanvasGroup").GetComponent<CanvasGroup>();
			TipsContent = _rc.Get<GameObject>("TipsContent").GetComponent<VerticalLayoutGroup>();
			TipsCloseButton = _rc.Get<GameObject>("TipsCloseButton").GetComponent<UIButton>();
			TipsHpText = _rc.Get<GameObject>("TipsHpText").GetComponent<UIText>();
			TipsAttackText = _rc.Get<GameObject>("TipsAttackText").GetComponent<UIText>();
			TipsCritText = _rc.Get<GameObject>("TipsCritText").GetComponent<UIText>();
			TipsDefenseText = _rc.Get<GameObject>("TipsDefenseText").GetComponent<UIText>();
			TipsHealText = _rc.Get<GameObject>("TipsHealText").GetComponent<UIText>();
			// The key "AdMoney" gives the raw GameObject, so callers can only toggle it.
			AdMoneyIcon = _rc.Get<GameObject>("AdMoney");
		}
	}

	public class UITeamerUpTipsItem
	{
		private UIText _tipsText;
		private int _index;

		/// <summary>
		/// Takes the UIText component from the given object and keeps it together with the index.
		/// </summary>
		public void Init(GameObject gameObject, string tipsText, int index)
		{
			_tipsText = gameObject.GetComponent<UIText>();
			_index = index;
		}
	}
}
