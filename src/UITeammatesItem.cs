/*
 * Drives one teammate card in the roster. It fills the icon, level, name and upgrade cost from a
 * TeamerLevelConfig, and it shows the locked, injured and max-level states. It also handles taps
 * that put the teammate into team slot 0 or 1, take it out again, level it up or open the detail
 * view. The constructor runs Init to resolve the widgets and rewire the buttons. RefreshData must
 * then be called with the config, the player's TeamerData (null means locked) and the callbacks
 * before any handler fires, because the handlers invoke those stored delegates. Team slots, levels
 * and item counts live in ETModel.Game.TeamerMgr and ItemManager, and the card mirrors them.
 */
using System.Collections.Generic;
using DG.Tweening;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
	public class UITeammatesItem
	{
		private ReferenceCollector _rc;
		/// <summary>
		/// Config for the teammate's current level. OnTmUpgradeButton replaces it with the next
		/// level's config after a successful level-up.
		/// </summary>
		private TeamerLevelConfig _teamerLevelConfig;
		
		public UIButton TmIconButton;
		public UIImage TmIconImage;
		public UIButton TmDetailsButton;
		public UIText TmLvText;
		public UIText TmNameText;
		public GameObject Mask;
		public UIText UnlockDesText;
		public UIButton TmUpgradeButton;
		public GameObject Upgrade; //升级界面
		public GameObject Max; //满级界面
		public UIText UpgradeCostText;
		public UIImage SkillUpgradeImage;
		/// <summary>
		/// Built by InitCharacterParent immediately before it is handed to _selectTeamerAction.
		/// </summary>
		private UICharacterModelMgr.ModeParameter modeParameter;
		public Transform TmTrans1;
		public Transform TmTrans3;
		public UIButton TmClose1Button;
		public UIButton TmClose3Button;
		public GameObject Injured;
		public UIButton InjuredButton;
		public UIText CureTimeText;
		public UIText InjuredCostText;
		public GameObject Choose;
		public GameObject NewTips;
		public UIButton InTeamMask;
		public GameObject Shadow1;
		public GameObject Shadow3;
		public UIImage LevelUpEffect;
		public Transform TipsBegin;

		private GameObject _upgradeRedPoint;
		private GameObject _adMoneyIcon;

		public bool _isButtonOn;
		/// <summary>
		/// The flash fades to full alpha in 0.4 s, and two Yoyo loops bring it back down. For
		/// example, it goes from 0 to 1 by 0.4 s and back to 0 by 0.8 s.
		/// </summary>
		private const float _effectFadeEnd = 1f;
		private const float _effectDuration = 0.4f;
		private const int _effectLoops = 2;
		
		/// <summary>
		/// Remembers the injury state from the last InjuredState call. This lets the call after the
		/// timer runs out clear the overlay instead of returning early.
		/// </summary>
		private bool _isInjured;
		/// <summary>
		/// Seconds left until recovery: TeamerData.RecoverTime minus the current time.
		/// </summary>
		private float _recoverTime;
		/// <summary>
		/// Set to 1 or 3 to match the anchor, TmTrans1 or TmTrans3, that the model was placed
		/// under.
		/// </summary>
		private int _transformID;
		/// <summary>
		/// Start colour for the level-up flash. Its alpha of 0 makes the fade begin from invisible.
		/// </summary>
		private Color _colorAlpha = new Color(255f, 255f, 255f, 0f);
		/// <summary>
		/// Null when the player does not own this teammate. Unlock then shows Mask, and
		/// InjuredState and InitTeammateItemData skip their data-dependent steps.
		/// </summary>
		TeamerData _teamerData;

		private System.Action _hideModelAction;
		private System.Func<int, Vector3> _getCharacterPositionAction;
		private System.Action<int, UICharacterModelMgr.ModeParameter> _selectTeamerAction;
		private System.Action<int> _unSelectAction;
		/// <summary>
		/// Set by the owner of the card and invoked once per stat line after a level-up.
		/// </summary>
		public System.Action<Transform, int, string> ShowUpLevelTips;
		
		public UITeammatesItem(ReferenceCollector referenceCollector)
		{
			_rc = referenceCollector;
			Init();
		}

		/// <summary>
		/// The order matters. Unlock shows the upgrade button for an owned teammate, and
		/// InjuredState, called after it, hides that button again while the teammate is injured.
		/// ShowUpgradeMaxState runs last so the Max panel wins over Upgrade at the top level.
		/// </summary>
		public void RefreshData(TeamerLevelConfig config, TeamerData teamerData
			, System.Action<int, UICharacterModelMgr.ModeParameter> selectTeamerAction
			, System.Action<int> unSelectAction, System.Action hideModelAction
			, System.Func<int, Vector3> getCharacterPositionAction)
		{
			_teamerLevelConfig = config;
			_teamerData = teamerData;
			InitTeammateItemData();
			Unlock();
			InjuredState(ETModel.TimeHelper.UnbiasedTimeNowSeconds());
			Choose.gameObject.SetActiveSafe(false);
			UpdateRedPoint();
			UpdateUpgradeCostTextColor();
			_selectTeamerAction = selectTeamerAction;
			_unSelectAction = unSelectAction;
			_hideModelAction = hideModelAction;
			_getCharacterPositionAction = getCharacterPositionAction;
			ShowUpgradeMaxState();
		}

		public void Init()
		{
			TmIconButton = _rc.Get<GameObject>("TmIcon").GetComponent<UIButton>();
			TmIconImage = _rc.Get<GameObject>("TmIconImage").GetComponent<UIImage>();
			TmDetailsButton = _rc.Get<GameObject>("TmDetailsButton").GetComponent<UIButton>();
			TmLvText = _rc.Get<GameObject>("TmLvText").GetComponent<UIText>();
			TmNameText = _rc.Get<GameObject>("TmNameText").GetComponent<UIText>();
			Mask = _rc.Get<GameObject>("Mask");
			UnlockDesText = _rc.Get<GameObject>("UnlockDesText").GetComponent<UIText>();
			TmUpgradeButton = _rc.Get<GameObject>("TmUpgradeButton").GetComponent<UIButton>();
			Upgrade = _rc.Get<GameObject>("Upgrade");
			Max = _rc.Get<GameObject>("Max");
			UpgradeCostText = _rc.Get<GameObject>("UpgradeCostText").GetComponent<UIText>();
			SkillUpgradeImage = _rc.Get<GameObject>("SkillUpgradeImage").GetComponent<UIImage>();
			TmTrans1 = _rc.Get<GameObject>("TmTrans1").transform;
			TmTrans3 = _rc.Get<GameObject>("TmTrans3").transform;
			TmClose1Button = _rc.Get<GameObject>("TmClose1Button").GetComponent<UIButton>();
			TmClose3Button = _rc.Get<GameObject>("TmClose3Button").GetComponent<UIButton>();
			Injured = _rc.Get<GameObject>("Injured");
			InjuredButton = _rc.Get<GameObject>("InjuredBtn").GetComponent<UIButton>();
			CureTimeText = _rc.Get<GameObject>("CureTimeText").GetComponent<UIText>();
			InjuredCostText = _rc.Get<GameObject>("InjuredCostText").GetComponent<UIText>();
			Choose = _rc.Get<GameObject>("Choose");
			NewTips = _rc.Get<GameObject>("NewTips");
			InTeamMask = _rc.Get<GameObject>("InTeamMask").GetComponent<UIButton>();
			Shadow1 = _rc.Get<GameObject>("Shadow1");
			Shadow3 = _rc.Get<GameObject>("Shadow3");
			LevelUpEffect =  _rc.Get<GameObject>("Effect").GetComponent<UIImage>();
			TipsBegin = _rc.Get<GameObject>("TipsBegin").GetComponent<RectTransform>();


			_upgradeRedPoint = _rc.Get<GameObject>("UpgradeRedPoint");
			_adMoneyIcon = _rc.Get<GameObject>("AdMoney");
			
			// Clearing the listeners before adding them keeps a second Init call from stacking
			// handlers, which would make one tap run a handler twice.
			TmIconButton.onClick.RemoveAllListeners();
			TmDetailsButton.onClick.RemoveAllListeners();
			TmUpgradeButton.onClick.RemoveAllListeners();
			TmClose1Button.onClick.RemoveAllListeners();
			TmClose3Button.onClick.RemoveAllListeners();
			InjuredButton.onClick.RemoveAllListeners();
			InTeamMask.onClick.RemoveAllListeners();
			
			TmIconButton.onClick.Add(OnTmIconButton);
			TmDetailsButton.onClick.Add(OnTmDetailsButton);
			TmUpgradeButton.onClick.Add(OnTmUpgradeButton);
			TmClose1Button.onClick.Add(OnTmClose1Button);
			TmClose3Button.onClick.Add(OnTmClose3Button);
			InjuredButton.onClick.Add(OnInjuredButton);
			InTeamMask.onClick.Add(OnInTeamMaskButton);
		}

		public void InitTeammateItemData()
		{
			// The icon is reached in two hops, from CreatureID to CreatureConfig and from
			// CharacterID to CharacterConfig.HeadIcon.
			CreatureConfig creatureConfig = ConfigUtility.TryGet<CreatureConfig>(_teamerLevelConfig.CreatureID);
			CharacterConfig characterConfig = ConfigUtility.TryGet<CharacterConfig>(creatureConfig.CharacterID);
			
			UIUtility.SetSprite(TmIconImage, EImagePath.ItemPath, characterConfig.HeadIcon);
			TmLvText.text = _teamerLevelConfig.Level.ToString();
			TmNameText.text = G.R(creatureConfig.Name);
			// The cost number comes from Count, and the currency icon on the next lines comes from
			// itemId.
			UpgradeCostText.text = _teamerLevelConfig.Count.ToString();
			ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_teamerLevelConfig.itemId);
			UIUtility.SetSprite(SkillUpgradeImage, EImagePath.ItemPath, itemConfig.icon);
			if (_teamerData != null)
			{
				// SelectIndex > -1 means the teammate sits in slot 0 or 1. The mask then marks it
				// as already in the team and lets a tap remove it.
				InTeamMask.gameObject.SetActiveSafe(_teamerData.SelectIndex > -1);
			}
		}
		
		public void Unlock()
		{
			// True means locked. Mask covers the card and the upgrade button is hidden.
			bool state = _teamerData == null;
			Mask.SetActiveSafe(state);
			
			// The required level comes from TeamerMgr.GetTeammateUnlock for this TeamerID.
			UnlockDesText.text = string.Format(G.R("{0}级解锁"), ETModel.Game.TeamerMgr.GetTeammateUnlock(_teamerLevelConfig.TeamerID).ToString());
			TmUpgradeButton.gameObject.SetActiveSafe(!state);
		}
		
		public void InjuredState(long nowSeconds)
		{
			// There is nothing to show when the teammate is locked, or when it has no recovery
			// time and was not injured on the last call.
			if (_teamerData == null || (_teamerData.RecoverTime <= 0 && !_isInjured))
			{
				return;
			}
			_recoverTime = _teamerData.RecoverTime - nowSeconds;
			// A timer that ran out on an earlier call is ignored. Only the first call after expiry
			// falls through, so it can hide the overlay and bring back the upgrade button.
			if (_recoverTime < 0 && !_isInjured)
			{
				return;
			}
			// Zero seconds left still counts as injured. For example, with RecoverTime 1000 and
			// now 970 the card shows "30s". At now 1001 the result is -1, and the injured overlay
			// is cleared.
			_isInjured = _recoverTime >= 0;
			Injured.gameObject.SetActiveSafe(_isInjured);
			TmUpgradeButton.gameObject.SetActiveSafe(!_isInjured);
			InjuredButton.gameObject.SetActiveSafe(_isInjured);
			if (_isInjured)
			{
				CureTimeText.text = $"{_recoverTime}s";
				// The heal cost is the remaining seconds times CommonConfig.TeamerRecover, rounded
				// up. For example, 30 s at 0.5 gives 15.
				int coinCost = Mathf.CeilToInt(_recoverTime* ETModel.Game.CommonConfig.TeamerRecover);
				// The cost is shown in the warning colour when the player's GoldBar is below it.
				InjuredCostText.color = ETModel.Game.ItemManager.GoldBar < (ulong)coinCost? GameColor.WarnColor : GameColor.TextColor;
				InjuredCostText.text = coinCost.ToString();
			}
		}
		
		/// <summary>
		/// NewTips follows the red-point manager for this TeamerID. The upgrade red point shows
		/// when the player holds enough of the upgrade item. The ad icon shows only when the item
		/// is short and an advertising reward for teammates is still available.
		/// </summary>
		private void UpdateRedPoint()
		{
			NewTips.SetActiveSafe(ETModel.Game.RedPointMgr.CheckRedPointByItemId(ERedPointType.Teammate,_teamerLevelConfig.TeamerID));
			_upgradeRedPoint.SetActiveSafe(ETModel.Game.ItemManager.HasEnoughItemCount(_teamerLevelConfig.itemId, _teamerLevelConfig.Count));

			bool noEnoughItem = !ETModel.Game.ItemManager.HasEnoughItemCount(_teamerLevelConfig.itemId, _teamerLevelConfig.Count) &&
			                    ETModel.Game.AdvertisingRewardMgr.CheckEnoughCount(AdvertisingRewardType.Teammate);
			_adMoneyIcon.SetActiveSafe(noEnoughItem);
		}

		private void InitCharacterParent(int tid, Transform transform, Vector3 modePos, Vector3 modeRot, Vector3 modeScale, int layer)
		{
			modeParameter = new UICharacterModelMgr.ModeParameter(tid, transform,
				modePos, modeRot, modeScale, layer);
		}

		private void ShowTmClose1Button(bool bo)
		{
			TmClose1Button.gameObject.SetActiveSafe(bo);
		}

		private void ShowTmClose3Button(bool bo)
		{
			TmClose3Button.gameObject.SetActiveSafe(bo);
		}

		/// <summary>
		/// The handler does nothing until TeamerMgr reports it is created, or when this teammate
		/// already holds a slot. Otherwise it fills slot 0 first, then slot 1, and shows the
		/// team-full tip when both are taken.
		/// </summary>
		private void OnTmIconButton()
		{
			if (!ETModel.Game.TeamerMgr.GetCreateed())
			{
				return;
			}


			if (ETModel.Game.TeamerMgr.GetTeamerDataByTid(_teamerLevelConfig.TeamerID).SelectIndex >= 0)
			{
				return;
			}
			if (ETModel.Game.TeamerMgr.GetTeamerByIndex(0) == null)
			{
				int resultCode = ETModel.Game.TeamerMgr.OnSelectTeamer(0, _teamerLevelConfig.TeamerID);
				// A non-negative code means the teammate was placed in the slot, and -2 means it
				// is injured. Other negative codes show nothing.
				if (resultCode >= 0)
				{
					// The model position comes from the owner's callback keyed by TeamerID.
					// Rotation differs per slot, (5,195,0) here and (1,150,0) for slot 1, and the
					// scale is 145 on every axis.
					InitCharacterParent(_teamerLevelConfig.CreatureID,TmTrans1,
						_getCharacterPositionAction.Invoke(_teamerLevelConfig.TeamerID), 
						new Vector3(5, 195f, 0), new Vector3(145, 145f, 145f), (int)LayerEnum.UI);
					// InitCharacterParent must run first, because this call passes the
					// modeParameter field it just set.
					_selectTeamerAction.Invoke(0,modeParameter);
					_transformID = 1;
					Shadow1.SetActiveSafe(true);
					ShowInTeamMask();
					DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyoutouxiangshangxiazhen.ToString());
				}
				else if (resultCode == -2)
				{
					UITipView.ShowTips(G.R("队友在负伤状态"));
				}
			}
			else if (ETModel.Game.TeamerMgr.GetTeamerByIndex(1) == null)
			{
				int resultCode = ETModel.Game.TeamerMgr.OnSelectTeamer(1, _teamerLevelConfig.TeamerID);
				if (resultCode >= 0)
				{
					InitCharacterParent(_teamerLevelConfig.CreatureID,TmTrans3,
						_getCharacterPositionAction.Invoke(_teamerLevelConfig.TeamerID), 
						new Vector3(1f, 150f, 0), new Vector3(145, 145f, 145f), (int)LayerEnum.UI);
					_selectTeamerAction.Invoke(1,modeParameter);
					_transformID = 3;
					Shadow3.SetActiveSafe(true);
					ShowInTeamMask();
					DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyoutouxiangshangxiazhen.ToString());
				}
				else if (resultCode == -2)
				{
					UITipView.ShowTips(G.R("队友在负伤状态"));
				}
			}
			else
			{
				UITipView.ShowTips(G.R("队伍已满员，请下阵队员后再试"));
			}
		}
		
		public void ShowInTeamMask()
		{
			InTeamMask.gameObject.SetActiveSafe(true);
		}
		
		/// <summary>
		/// Hides the model and closes the roster view, then opens UITeammatesDescView with this
		/// card's config and IsDescOnly set to false.
		/// </summary>
		private void OnTmDetailsButton()
		{
			_hideModelAction?.Invoke();
			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIViewBase>(Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UITeammatesView>());
			Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesDescView>((view) => { view._teamerLevelConfig = this._teamerLevelConfig; view.IsDescOnly = false; });
			DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyouxiangqing.ToString());
		}

		private void OnTmUpgradeButton()
		{
			// The level is captured before OnLevelUp changes it, so GetUpgradeInfos can compare
			// the old level with the old level plus one.
			int curLevel = _teamerLevelConfig.Level;
			int code = ETModel.Game.TeamerMgr.OnLevelUp(_teamerLevelConfig.TeamerID);
			// The result codes are -1 for no data, -2 for already at the top level, -3 for too few
			// items, and 0 for success.
			if (code == -1)
			{
				UITipView.ShowTips(G.R("没有找到该队友数据"));
			}
			if (code == -2)
			{
				UITipView.ShowTips(G.R("已经达到最高等级"));
			}
			else if (code == -3)
			{
				UITipView.ShowTips(G.R("物品不足"));
			}
			else if (code == 0)
			{
				TeamerData teamerData = ETModel.Game.TeamerMgr.GetTeamerDataByTid(_teamerLevelConfig.TeamerID);
				// The card reloads its config from the level now stored in TeamerData, so it shows
				// the new level and the next level's cost.
				_teamerLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(teamerData.Tid, teamerData.Level);
				TmLvText.text = _teamerLevelConfig.Level.ToString();
				UpgradeCostText.text = $"{_teamerLevelConfig.Count}";
				ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_teamerLevelConfig.itemId);
				UIUtility.SetSprite(SkillUpgradeImage, EImagePath.ItemPath, itemConfig.icon);
				OpenLevelUpEffect();
				// For example, a level-up from 3 produces one line for each stat that rises from
				// the level 3 config to the level 4 config.
				var tips = GetUpgradeInfos(_teamerLevelConfig.TeamerID, curLevel);
				for (int i = 0; i < tips.Count; i++)
				{
					ShowUpLevelTips?.Invoke(TipsBegin, _teamerLevelConfig.TeamerID, tips[i]);
				}
				UpdateUpgradeCostTextColor();
				DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.waibuduiyoushengji.ToString());
			}
			// Runs for every result code, so the card switches to Max once no config exists for
			// the next level.
			ShowUpgradeMaxState();
		}
		
		private void UpdateUpgradeCostTextColor()
		{
			ulong money = 0;
			// Item 101 is checked against ItemManager.Money and item 102 against GoldBar. Any
			// other item id leaves money at 0, so the cost shows the warning colour whenever Count
			// is above 0.
			if (_teamerLevelConfig.itemId == 101)
			{
				money = ETModel.Game.ItemManager.Money;
			}
			else if (_teamerLevelConfig.itemId == 102)
			{
				money = ETModel.Game.ItemManager.GoldBar;
			}

			UpgradeCostText.color = money < (ulong)_teamerLevelConfig.Count? GameColor.WarnColor : GameColor.TextColor;
		}

		/// <summary>
		/// Returns one line per stat that increases between curLevel and curLevel + 1, and an empty
		/// list if either level has no config. Crit is a fraction shown as a whole percentage,
		/// rounded: a 0.02 gain shows as +2%.
		/// </summary>
		private List<string> GetUpgradeInfos(int teamerId, int curLevel)
		{
			List<string> tipsList = new List<string>();
			TeamerLevelConfig curTeamLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(teamerId, curLevel);
			TeamerLevelConfig nextTeamLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(teamerId, curLevel + 1);
			if (curTeamLevelConfig == null || nextTeamLevelConfig == null)
			{
				return tipsList;
			}

			if (nextTeamLevelConfig.Attack - curTeamLevelConfig.Attack > 0)
			{
				tipsList.Add(string.Format("{0}+{1}", G.R("攻击"), nextTeamLevelConfig.Attack - curTeamLevelConfig.Attack));
			}
			if (nextTeamLevelConfig.BaseHp - curTeamLevelConfig.BaseHp > 0)
			{
				tipsList.Add(string.Format("{0}+{1}", G.R("生命"), nextTeamLevelConfig.BaseHp - curTeamLevelConfig.BaseHp));
			}
			if (nextTeamLevelConfig.Crit - curTeamLevelConfig.Crit > 0)
			{
				tipsList.Add(string.Format("{0}+{1}%", G.R("暴击"), (int)System.Math.Round((nextTeamLevelConfig.Crit - curTeamLevelConfig.Crit)*100)));
			}
			if (nextTeamLevelConfig.Defence - curTeamLevelConfig.Defence > 0)
			{
				tipsList.Add(string.Format("{0}+{1}", G.R("防御"), nextTeamLevelConfig.Defence - curTeamLevelConfig.Defence));
			}
			if (nextTeamLevelConfig.Cure - curTeamLevelConfig.Cure > 0)
			{
				tipsList.Add(string.Format("{0}+{1}", G.R("恢复"), nextTeamLevelConfig.Cure - curTeamLevelConfig.Cure));
			}
			return tipsList;
		}
		
		/// <summary>
		/// Slot 0 maps to TmClose1Button. The owner's unselect callback runs before TeamerMgr frees
		/// the slot.
		/// </summary>
		private void OnTmClose1Button()
		{
			if (!ETModel.Game.TeamerMgr.GetCreateed())
			{
				return;
			}
			
			ShowTmClose1Button(false);
			_unSelectAction.Invoke(0);
			ETModel.Game.TeamerMgr.OnUnSelectTeamer(0);
		}
		
		private void OnTmClose3Button()
		{
			if (!ETModel.Game.TeamerMgr.GetCreateed())
			{
				return;
			}
			ShowTmClose3Button(false);
			_unSelectAction.Invoke(1);
			ETModel.Game.TeamerMgr.OnUnSelectTeamer(1);
		}
		
		/// <summary>
		/// Shows the Choose panel and builds a UITeammatesChoose over its ReferenceCollector for
		/// this teammate's config.
		/// </summary>
		private void OnInjuredButton()
		{
			Choose.SetActiveSafe(true);
			UITeammatesChoose uiTeammatesChoose = new UITeammatesChoose(Choose.GetComponent<ReferenceCollector>(), _teamerLevelConfig);
		}

		/// <summary>
		/// Checks both slots and removes this teammate from whichever one holds its TeamerID. The
		/// InTeamMask is then hidden whether or not a slot matched.
		/// </summary>
		private void OnInTeamMaskButton()
		{
			if (!ETModel.Game.TeamerMgr.GetCreateed())
			{
				return;
			}

			TeamerData teamer1 = ETModel.Game.TeamerMgr.GetTeamerByIndex(0);
			if (teamer1 != null && teamer1.Tid == _teamerLevelConfig.TeamerID)
			{
				ShowTmClose1Button(false);
				_unSelectAction.Invoke(0);
				ETModel.Game.TeamerMgr.OnUnSelectTeamer(0);
				DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyoutouxiangshangxiazhen.ToString());
				if (Shadow1 != null)
				{
					Shadow1.SetActiveSafe(false);	
				}
			}
			
			TeamerData teamer2 = ETModel.Game.TeamerMgr.GetTeamerByIndex(1);
			if (teamer2 != null && teamer2.Tid == _teamerLevelConfig.TeamerID)
			{
				ShowTmClose3Button(false);
				_unSelectAction.Invoke(1);
				ETModel.Game.TeamerMgr.OnUnSelectTeamer(1);
				DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyoutouxiangshangxiazhen.ToString());
				if (Shadow3 != null)
				{
					Shadow3.SetActiveSafe(false);	
				}
			}
			
			InTeamMask.gameObject.SetActiveSafe(false);
		}

		private void OpenLevelUpEffect()
		{
			// Stopping any running tween first lets a second level-up restart the flash from alpha
			// 0, instead of running two fades on the same image.
			ShortcutExtensions.DOKill(LevelUpEffect);
			LevelUpEffect.color = _colorAlpha;
			LevelUpEffect.DOFade(_effectFadeEnd, _effectDuration)
				.SetEase(Ease.Flash)
				.SetLoops(_effectLoops, LoopType.Yoyo);	
		}

		private void ShowUpgradeMaxState()
		{
			// The teammate is at max level when TeamerMgr has no config for Level + 1.
			TeamerLevelConfig nextLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(_teamerLevelConfig.TeamerID, _teamerLevelConfig.Level + 1);
			IsMaxState(nextLevelConfig == null);
		}
		
		private void IsMaxState(bool state)
		{
			// Upgrade and Max are always set to opposite states, so exactly one of the two panels
			// is active.
			Upgrade.gameObject.SetActiveSafe(!state);
			Max.gameObject.SetActiveSafe(state);
		}
	}
}
