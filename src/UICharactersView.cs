/*
 * Drives the character screen: it shows the player's 3D model, attribute values, upgrade cost and
 * the gun currently shown, and it handles upgrade, gun-change and attribute-tip buttons. Button
 * handlers and the shared listener delegate are wired once in OnLoadingFinish. OnShow subscribes
 * that delegate to three currency events and OnClose removes it, so cost color and red points
 * follow wallet changes only while the view is open. Callers drive content through Init or
 * RefreshData, which rebuild model, stats, gun panel and team-skill list in that order. Update
 * only counts down the timer that auto-hides the attribute tips.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;

namespace ETHotfix
{
	[ObjectSystem]
	public class UICharactersViewAwakeSystem : AwakeSystem<UICharactersView, UIInfo, GameObject>
	{
		/// <summary>
		/// Forwards the engine's awake call with the view info and root object to the view's own
		/// Awake.
		/// </summary>
		public override void Awake(UICharactersView self, UIInfo info, GameObject gameObject)
		{
			self.Awake(info, gameObject);
		}
	}

	[ObjectSystem]
	public class UICharactersViewUpdateSystem : UpdateSystem<UICharactersView>
    {
		/// <summary>
		/// Runs every frame so the view can advance its tips auto-hide timer.
		/// </summary>
		public override void Update(UICharactersView self)
		{
			self.Update();
		}
	}

	[HideInHierarchy]
	public class UICharactersView : UIViewBase
	{
		private UICharactersViewBind _bind;

		private CreatureLevelConfig _creatureLevelConfig;

		private GunBattleConfig _gunBattleConfig;

		private int _creLvIndex;

		//人物的数据
		private UICharacterModelMgr.ModeParameter modeParameter;

		/// <summary>
		/// Holds UpdateUpgradeCostTextColor as one delegate instance, so OnShow and OnClose add and
		/// remove the same listener object on the event center.
		/// </summary>
		private EventListenerSet.EventListener _UpdateUpgradeCostTextColor;

		//计时器
		private float _interval = 5f;

		/// <summary>
		/// Set by OnTipsButtonClicked and cleared by Update on expiry, OnTipsCloseButtonClicked or
		/// OnClose; while true, Update counts _timer down.
		/// </summary>
		private bool _startTimer = false;

		private float _timer = 0f;

		private UIcharacter _cacheSelf;

		protected override void OnLoadingFinish()
		{
			base.OnLoadingFinish();

			var rc = GameObject.GetComponent<ReferenceCollector>();
			this._bind = new UICharactersViewBind(rc);

			// Listeners are cleared before adding so that each button keeps a single handler if
			// loading finishes more than once.
			this._bind.CloseButton.onClick.RemoveAllListeners();
			this._bind.ProUpgradeButton.onClick.RemoveAllListeners();
			this._bind.ChangeGunButton.onClick.RemoveAllListeners();
			this._bind.TipsButton.onClick.RemoveAllListeners();
			this._bind.TipsCloseButton.onClick.RemoveAllListeners();

			this._bind.CloseButton.onClick.Add(this.OnCloseButtonClicked);
			this._bind.ProUpgradeButton.onClick.Add(this.OnProUpgradeButtonClicked);
			this._bind.ChangeGunButton.onClick.Add(this.OnChangeGunButtonClicked);
			this._bind.TipsButton.onClick.Add(this.OnTipsButtonClicked);
			this._bind.TipsCloseButton.onClick.Add(this.OnTipsCloseButtonClicked);

			_UpdateUpgradeCostTextColor = UpdateUpgradeCostTextColor;
		}

		protected override void OnShow()
		{
			base.OnShow();

			// Red points are refreshed before subscribing so they are current even if no currency
			// event fires while the view is open.
			UpdateRedPoint();
			Game.Scene.GetComponent<GameEventCenter>().AddListener("update_money", _UpdateUpgradeCostTextColor);
			Game.Scene.GetComponent<GameEventCenter>().AddListener("update_gold", _UpdateUpgradeCostTextColor);
			Game.Scene.GetComponent<GameEventCenter>().AddListener("update_admoneycount", _UpdateUpgradeCostTextColor);
		}

		private void UpdateRedPoint()
		{
			Game.RedPointMgr.UpdateRedPointState();

			// The gun red point lights if either the general or the level-up red point check for
			// TryItems is set.
			GameObjectUtility.SetActiveSafe(_bind.GunRedPoint, Game.RedPointMgr.CheckRedPoint(ERedPointType.TryItems) || Game.RedPointMgr.CheckRedPointItemLevelUp(ERedPointType.TryItems));

			GameObjectUtility.SetActiveSafe(_bind.UpgradeRedPoint, Game.RedPointMgr.CheckRedPoint(ERedPointType.CharacterUpgrade));
		}

		protected override void OnClose()
		{
			base.OnClose();

			// Teardown order: the gun is recycled, the view hidden, the character red point
			// cleared, tips hidden and their timer stopped, currency listeners removed, and the
			// level-up effect switched off.
			UICharacterModelMgr.GetInstance().RecycleSelfUIGun();

			this.GameObject.SetActiveSafe(false);

			Game.RedPointMgr.ClearRedPointState(ERedPointType.Character);

			TipsContentState(false);

			_startTimer = false;

			Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_money", _UpdateUpgradeCostTextColor);
			Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_gold", _UpdateUpgradeCostTextColor);
			Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_admoneycount", _UpdateUpgradeCostTextColor);

			GameObjectUtility.SetActiveSafe(_bind.EffectRoleLevelUp, false);
        }

        public void Update()
        {
	        if (_startTimer)
	        {
		        // Example: after the tips button sets _timer to 5, at 60 frames per second about
		        // 300 frames pass before _timer reaches 0 and the tips hide.
		        _timer -= Time.deltaTime;

		        if (_timer <= 0)
		        {
			        _startTimer = false;
			        _timer = 0;
			        TipsContentState(false);
		        }
	        }
        }


        /// <summary>
        /// Full rebuild of the screen: model first, then stat texts and colors, max-level state,
        /// gun panel, team skills and the trial-gun dependent UI.
        /// </summary>
        public void Init(bool openEffect = false, bool isRedFont = false)
		{
			_creLvIndex = 1;

			LoadModel(openEffect);

			InitCharacterData(isRedFont);

			ShowUpgradeMaxState();

			InitGunData();

			InitTeamSkillItem();

			InitUI();
		}

        public void InitUI()
        {
	        // The change-gun button shows only when no trial gun is equipped, and TryIcon only
	        // when one is, so exactly one of the two is visible.
	        _bind.ChangeGunButton.gameObject.SetActiveSafe(Game.AdTryGunMgr.GetEquipGunLevelConfig() == null);

			_bind.TryIcon.SetActiveSafe(Game.AdTryGunMgr.GetEquipGunLevelConfig() != null);

			UpdateAdMoneyIcon();
        }

		/// <summary>
		/// Builds the ModeParameter that LoadModel passes to CreateCharacterModel: the current
		/// creature table id, the Model transform as parent, a fixed position, a 180 degree Y turn,
		/// a scale of 200 and the UI layer.
		/// </summary>
		private void InitCharacterParent()
		{
			int creatureTid = Game.CreatureData.TableId;
			//父物体
			var parentTransform = this._bind.Model;
			//位置
			var pos = new Vector3(-38f, -196, -90f);
			//角度
			var angle = new Vector3(0, 180f, 0f);
			//缩放
			Vector3 scale = new Vector3(200, 200, 200);
			//排序层级
			var order = (int)LayerEnum.UI;

			//模型数据
			modeParameter = new UICharacterModelMgr.ModeParameter(creatureTid, parentTransform, pos, angle, scale, order);
		}

		//加载模型
		private void LoadModel(bool openEffect = false)
		{
			// With no child under Model, the character is created asynchronously and the callback
			// caches it in _cacheSelf. Otherwise the existing model is reused: its guns are
			// hidden, equipment is rebuilt on _cacheSelf with the creature config for
			// modeParameter.TableId, and child 0 is reactivated. The reuse branch therefore
			// depends on modeParameter and _cacheSelf from an earlier creation.
			if (this._bind.Model.childCount <= 0)
			{
				InitCharacterParent();

				UICharacterModelMgr.GetInstance().CreateCharacterModel(modeParameter, (uicharacter) =>
				{
					_cacheSelf = uicharacter;
				});
			}
			else
			{
				HideAllGuns();

				CreatureConfig cre = ConfigUtility.TryGet<CreatureConfig>(modeParameter.TableId);

				UICharacterModelMgr.GetInstance().CreateSelfEquipMode(_cacheSelf, (int)LayerEnum.UI, cre);

				this._bind.Model.GetChild(0).gameObject.SetActiveSafe(true);
			}
		}

        //初始化人物数据
        private void InitCharacterData(bool isRedFont = false)
		{
			// With isRedFont set and both the new and the old data present, each stat that changed
			// turns green and the rest white. If either data object is null, the colors are left
			// as they were. Without isRedFont, all stats are reset to white.
			if (isRedFont)
            {
	            CharacterData newData = Game.CharacterDataMgr.GetCharacterData();
	            CharacterData oldData = Game.CharacterDataMgr.GetOldCharacterData();

	            if (newData != null && oldData != null)
	            {
		            this._bind.HpText.color = newData.Hp == oldData.Hp ? Color.white : Color.green;
		            this._bind.AttackText.color = newData.Attack == oldData.Attack ? Color.white : Color.green;
		            this._bind.CritText.color = newData.Crit == oldData.Crit ? Color.white : Color.green;
		            this._bind.DefenseText.color = newData.Defence == oldData.Defence ? Color.white : Color.green;
		            this._bind.HealText.color = newData.Cure == oldData.Cure ? Color.white : Color.green;
		            this._bind.PhysiqueText.color = newData.Physique == oldData.Physique ? Color.white : Color.green;
	            }
            }
            else
            {
	            this._bind.HpText.color = Color.white;
	            this._bind.AttackText.color = Color.white;
	            this._bind.CritText.color = Color.white;
	            this._bind.DefenseText.color = Color.white;
	            this._bind.HealText.color = Color.white;
	            this._bind.PhysiqueText.color = Color.white;
            }

			this._bind.LvText.text = Game.CharacterDataMgr.GetCharacterLevel().ToString();
			this._bind.HpText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Hp);
			this._bind.AttackText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Attack);
			this._bind.CritText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Crit);
			this._bind.DefenseText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Defence);
			this._bind.HealText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Cure);
			this._bind.PhysiqueText.text = Game.CharacterDataMgr.GetDataShow(EAttributeType.Physique);

			// The upgrade cost shows the Count of the current level config, and its icon comes
			// from the ItemConfig named by that config's itemId.
			this._bind.UpgradeCostText.text = Game.CharacterDataMgr.GetCurConfig().Count.ToString();

			ItemConfig item = ConfigUtility.TryGet<ItemConfig>(Game.CharacterDataMgr.GetCurConfig().itemId);

            UIUtility.SetSprite(_bind.ProUpgradeImage, EImagePath.Prefabs_UI_Atlas, item.icon, false);

			// Called with null so that the cost color, ad icon and red points are in step right
			// after the texts are set.
			UpdateUpgradeCostTextColor(null);
        }

		/// <summary>
		/// Also serves as the currency-event listener; the event argument is ignored and everything
		/// is re-read from the managers.
		/// </summary>
		private void UpdateUpgradeCostTextColor(object arg)
		{
			UpdateAdMoneyIcon();

			ulong moneyCount = 0;
			// Only item ids 101 (Money) and 102 (GoldBar) are compared against a balance. For any
			// other cost item moneyCount stays 0, so any positive Count shows the warning color.
			// Example: Count 500 with Money 300 gives WarnColor, with Money 800 gives TextColor.
			if (Game.CharacterDataMgr.GetCurConfig().itemId == 101)
			{
				moneyCount = Game.ItemManager.Money;
			}
			else if (Game.CharacterDataMgr.GetCurConfig().itemId == 102)
			{
				moneyCount = Game.ItemManager.GoldBar;
			}

			this._bind.UpgradeCostText.color = moneyCount < (ulong)Game.CharacterDataMgr.GetCurConfig().Count ? GameColor.WarnColor : GameColor.TextColor;

			UpdateRedPoint();
		}

		/// <summary>
		/// Picks the gun to display in priority order: the equipped trial gun config, then the
		/// cultivated config for the character's gun (looked up by tid, quality and level), then
		/// the primary level config with that gun id. The result can be null when none of these
		/// match.
		/// </summary>
		private GunLevelConfig GetShowGunData()
        {
			GunLevelConfig config = Game.AdTryGunMgr.GetEquipGunLevelConfig();

			if (config == null)
            {
				int showGunId = Game.CharacterDataMgr.GetGunId();

				GunCultivateData gunCultivateData = GetGunCultivateData(showGunId);
				
				if (gunCultivateData != null)
				{
					config = Game.GunCultivateMgr.GetGunConfig(gunCultivateData.GunTid, gunCultivateData.Quality, gunCultivateData.Level);
				}
				else
				{
					config = GetGunLevelConfig(showGunId);
				}
            }

			return config;
		}

		//初始化枪数据
		private float[] _length = new float[] { 200f, 20f, 10f, 150f };
		private void InitGunData()
		{
			GunLevelConfig config = GetShowGunData();

			int gunId = config.GunTid;

			_gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(gunId);

			this._bind.GunName.text = G.R(_gunBattleConfig.Name);

			UIUtility.SetSprite(this._bind.GunImage, EImagePath.Prefabs_UI_GunIcon, _gunBattleConfig.Icon, true);

			// Each bar value is the stat divided by its divisor. Example: AtkDistance 15 over 20
			// gives 0.75, and ClipCount 30 over 150 gives 0.2. Attack uses element 1 of the Attack
			// array.
			this._bind.GunAttackPro.value = config.Attack[1] / _length[0];
			this._bind.GunAttackText.text = config.Attack[1].ToString();

			this._bind.RangePro.value = config.AtkDistance / _length[1];
			this._bind.RangeText.text = config.AtkDistance.ToString();

			this._bind.FireRatePro.value = config.FireRate / _length[2];
			this._bind.FireRateText.text = config.FireRate.ToString();

			this._bind.ClipCountPro.value = config.ClipCount / _length[3];
			this._bind.ClipCountText.text = config.ClipCount.ToString();
		}

		//初始化小队技能显示
		public void InitTeamSkillItem()
		{
			// Existing children of Content are reused by index, and the template is cloned only
			// for configs beyond the current child count, so repeated calls do not duplicate
			// items.
			var showConfigs = ConfigUtility.GetAll<TeamSkillsConfig>();

			for (int i = 0; i < showConfigs.Length; i++)
			{
				GameObject cloneObj = null;

				if (i < this._bind.Content.transform.childCount)
				{
					cloneObj = this._bind.Content.transform.GetChild(i).gameObject;
				}
				else
				{
					cloneObj = UnityEngine.Object.Instantiate(_bind.TeamSkillItem);
					cloneObj.SetActive(true);
					cloneObj.transform.SetParent(_bind.Content.transform, false);
				}

				TeamSkillsConfig config = showConfigs[i] as TeamSkillsConfig;

				UICharactersItem item = new UICharactersItem(cloneObj.GetComponent<ReferenceCollector>(), config);

				// Gives each item this method as a callback so an item can trigger a rebuild of
				// the whole list.
				item.InitTeamSkillItem = InitTeamSkillItem;
			}
		}

		//关闭按钮
		private void OnCloseButtonClicked()
		{
			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UICharactersView>(this);
		}

		//人物升级按钮
		private void OnProUpgradeButtonClicked()
		{
			Debug.Log("OnProUpgradeButtonClicked");
			// Checks run in order: max level (no config for level + 1), account level limit, then
			// the item count. Only when all pass is LevelUp requested. A missing item triggers the
			// ad money offer and a tip instead.
			int currentLevel = Game.CharacterDataMgr.GetCharacterLevel();

			CreatureLevelConfig nextConfig = Game.CharacterDataMgr.GetConfigByLevel(currentLevel + 1);
			if (nextConfig == null)
            {
				UITipView.ShowTips(G.R("已经达到最高等级"));
				IsMaxState(true);
				return;
			}

			if (Game.AccountMgr.GetLevel() < nextConfig.LimitAccountLevel)
            {
				UITipView.ShowTips(G.R("需要账号等级达到") + nextConfig.LimitAccountLevel);
				return;
			}

			if (Game.ItemManager.HasEnoughItemCount(Game.CharacterDataMgr.GetCurConfig().itemId, Game.CharacterDataMgr.GetCurConfig().Count))
			{
				Game.CharacterDataMgr.LevelUp(() =>
				{
					Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersUpgradeView>();
					// After a successful level-up the model is hidden behind the upgrade view, the
					// cost icon switches to the item of the level just reached, and the max state
					// is re-evaluated.
					RefreshData(false);

					ItemConfig item = ConfigUtility.TryGet<ItemConfig>(nextConfig.itemId);
					UIUtility.SetSprite(_bind.ProUpgradeImage, EImagePath.Prefabs_UI_Atlas, item.icon, false);

					ShowUpgradeMaxState();

					DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhujueshengji.ToString());
				});
			}
			else
			{
				Game.AdvertisingRewardMgr.TryShowAdvertisingMoneyView(Game.CharacterDataMgr.GetCurConfig().itemId);
				UITipView.ShowTips(G.R("道具不足"));
			}

		}

		private void UpdateAdMoneyIcon()
		{
			CreatureLevelConfig nextConfig = Game.CharacterDataMgr.GetConfigByLevel(Game.CharacterDataMgr.GetCharacterLevel() + 1);
			// The ad money icon shows only in the case where an upgrade click would fall through
			// to TryShowAdvertisingMoneyView: a next level exists, the account level is high
			// enough, the items are insufficient, and a money ad reward is still available.
			bool adMoneyIconState = nextConfig != null
			                        && Game.AccountMgr.GetLevel() >= nextConfig.LimitAccountLevel
			                        && !Game.ItemManager.HasEnoughItemCount(Game.CharacterDataMgr.GetCurConfig().itemId, Game.CharacterDataMgr.GetCurConfig().Count)
			                        && Game.AdvertisingRewardMgr.CheckEnoughCount(AdvertisingRewardType.Money);
			GameObjectUtility.SetActiveSafe(_bind.AdMoneyIcon, adMoneyIconState);
		}

		private void ShowUpgradeMaxState()
		{
			CreatureLevelConfig nextConfig = Game.CharacterDataMgr.GetConfigByLevel(Game.CharacterDataMgr.GetCharacterLevel() + 1);
			IsMaxState(nextConfig == null);
		}

		/// <summary>
		/// True hides the upgrade button and shows the Max marker; false does the reverse.
		/// </summary>
		private void IsMaxState(bool state)
		{
			this._bind.ProUpgradeButton.gameObject.SetActiveSafe(!state);
			this._bind.Max.SetActiveSafe(state);
		}

		//枪换枪按钮
		private void OnChangeGunButtonClicked()
		{
			// Hides the character model before this view is closed and the weapons library opens.
			RefreshData(false);
			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UICharactersView>(this);
			Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIWeaponsLibraryView>((view) => view.ByGunIdInitGunItems());

			DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.genghuanwuqi.ToString());
		}

		private void OnTipsButtonClicked()
		{
			TipsContentState(true);

			// Starts the auto-hide countdown at _interval seconds; another click restarts it from
			// full.
			_startTimer = true;
			_timer = _interval;

			_bind.TipsHpText.text = string.Format(G.R("生命：该角色可连续承受至多{0}点伤害"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Hp));
			_bind.TipsAttackText.text = string.Format(G.R("攻击：攻击时额外造成{0}点伤害"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Attack));
			_bind.TipsCritText.text = string.Format(G.R("暴击：攻击时有{0}概率造成双倍伤害"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Crit));
			_bind.TipsDefenseText.text = string.Format(G.R("防御：被攻击时减少{0}点伤害"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Defence));
			_bind.TipsHealText.text = string.Format(G.R("恢复：未受到伤害3秒后，每秒额外恢复{0}点生命"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Cure));
			_bind.TipsPhysiqueText.text = string.Format(G.R("体质：进入关卡时{0}概率增加30%生命上限，持续60秒"), Game.CharacterDataMgr.GetDataShow(EAttributeType.Physique));
			DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhujueshuxingxiangqing.ToString());
		}

		private void OnTipsCloseButtonClicked()
		{
			TipsContentState(false);

			_startTimer = false;
		}

		// 显示属性详情开关
        private void TipsContentState(bool state)
        {
	        // The tips are hidden through alpha 0 and by disabling TipsContent rather than by
	        // deactivating their object; the close button is toggled with them.
	        GameObjectUtility.SetActiveSafe(_bind.TipsCloseButton.gameObject, state);
			_bind.TipsCanvasGroup.alpha = state ? 1 : 0;
			_bind.TipsContent.enabled = state;
		}

		//刷新数据
		public void RefreshData(bool bo, bool openEffect = false, bool isRedFont = false)
		{
			// True runs a full Init and then activates every model child; false skips Init and
			// only hides them. Either way the level-up effect follows openEffect.
			if (bo)
			{
				Init(openEffect, isRedFont);
			}

			for (int i = 0; i < this._bind.Model.childCount; i++)
			{
				this._bind.Model.GetChild(i).gameObject.SetActiveSafe(bo);
			}

			GameObjectUtility.SetActiveSafe(_bind.EffectRoleLevelUp, openEffect);
		}

		//隐藏所有枪的模型
		private void HideAllGuns()
		{
			// Expects child 0 of Model to carry a CommonSlotBind, and deactivates every gun under
			// its left and right main-gun slots before equipment is rebuilt.
			CommonSlotBind commonSlotBind = this._bind.Model.GetChild(0).gameObject.GetComponent<CommonSlotBind>();

			//左枪列表
			for (int i = 0; i < commonSlotBind.MainGunL.transform.childCount; i++)
			{
				commonSlotBind.MainGunL.transform.GetChild(i).gameObject.SetActiveSafe(false);
			}

			//右枪列表
			for (int i = 0; i < commonSlotBind.MainGunR.transform.childCount; i++)
			{
				commonSlotBind.MainGunR.transform.GetChild(i).gameObject.SetActiveSafe(false);
			}
		}

		/// <summary>
		/// Linear search that returns the first primary gun level config with the given gun id, or
		/// null.
		/// </summary>
		private GunLevelConfig GetGunLevelConfig(int gunId)
		{
			GunLevelConfig[] gunLevelConfigs = Game.GunCultivateMgr.GetPrimaryGunLevelConfigs();
			for (int i = 0; i < gunLevelConfigs.Length; i++)
			{
				if (gunLevelConfigs[i].GunTid == gunId)
				{
					return gunLevelConfigs[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Linear search that returns the first cultivation record with the given gun id, or null.
		/// </summary>
		private GunCultivateData GetGunCultivateData(int gunId)
		{
			GunCultivateData[] gunCultivateDatas = Game.GunCultivateMgr.GetGunCultivateDatas();
			for (int i = 0; i < gunCultivateDatas.Length; i++)
			{
				if (gunCultivateDatas[i].GunTid == gunId)
				{
					return gunCultivateDatas[i];
				}
			}
			return null;
		}
	}
}
