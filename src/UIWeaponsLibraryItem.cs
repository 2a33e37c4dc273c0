/*
 * Drives one card in the weapon library list. Each card holds a gun's battle config plus either
 * the player's cultivate data, for an owned gun, or a level config, for a locked gun. The
 * constructor binds the card's nodes and button handlers but fills no data, so InitData must be
 * called after it. InitData works out the level, stat texts, slider fills, upgrade cost and the
 * visible states from the level config and from queries to ETModel.Game.GunCultivateMgr. The click
 * handlers call into the cultivate manager and report back to the owner through UpdateGunIdAction,
 * which is called directly, and UpdateListsAction, which is called only if set.
 */
using UnityEngine;
using UnityEngine.UI;
using ETModel;
using UnityEngine.EventSystems;

namespace ETHotfix
{
	public class UIWeaponsLibraryItem
	{
	    private ReferenceCollector _rc;
	    private GunBattleConfig _gunBattleConfig;
	    /// <summary>
	    /// Battle config Id as an int; also the key for GunBodyConfig and the id passed to
	    /// Game.CreatureData.SetGunId.
	    /// </summary>
	    public int ID;
		public UIImage TitleBg;
		public UIText GunName;
		public UIText GunLv;
		public UIImage GunImage;
		public GameObject Mask;
		public UIText UnlockLvText;
		public GameObject Equiped;
		public Slider GunAttackPro;
		public Slider RangePro;
		public Slider FireRatePro;
		public Slider ClipCountPro;
		public UIText GunAttackText;
		public UIText RangeText;
		public UIText FireRateText;
		public UIText ClipCountText;
		public UIButton EquipButton;
		public UIButton ResolveButton;
		public UIButton DisresolveButton;
		public UIText UpgradeText;
		public UIButton UpgradeButton;
		public UIButton GetButton;
		public GameObject EquipedGray;
		public UIImage GunTypeImage;
		public GameObject Bottom;
		public GameObject Max;
	    public GameObject LevelUpEffect;
	    private GameObject _redPoint;

	    private GunCultivateData _gunCultivateData;
	    private GunLevelConfig _gunLevelConfig;

	    public System.Action<ShowGunType, int> UpdateListAction;
	    /// <summary>
	    /// Invoked after equip, after a resolve that is not refused, and after a successful
	    /// upgrade, so the owner can rebuild its lists.
	    /// </summary>
	    public System.Action UpdateListsAction;
	    /// <summary>
	    /// Receives 0 before equip or resolve, and this gun's GunTid after a successful upgrade.
	    /// </summary>
	    public System.Action<int> UpdateGunIdAction;

	    private int _levelUpResult;

	    /// <summary>
	    /// Divisors for the four stat sliders, in the order attack, range, fire rate, clip count;
	    /// for example, an attack of 100 gives a slider value of 100 / 200 = 0.5.
	    /// </summary>
	    private float[] _length = new float[]{200, 20, 10, 150};

	    /// <summary>
	    /// Gun tid whose card shows the stat-change colours and the level-up effect; InitData
	    /// compares it with the level config's GunTid.
	    /// </summary>
	    private int _propertyChangeGunId;


	    /// <summary>
	    /// When cultivate data is given, the gunLevelConfig argument is ignored and the config for
	    /// the owned gun's tid, quality and level is fetched instead. Init runs last, after every
	    /// data field is set.
	    /// </summary>
	    public UIWeaponsLibraryItem(ReferenceCollector referenceCollector, GunBattleConfig config, GunCultivateData gunCultivateData, GunLevelConfig gunLevelConfig, int propertyChangeGunId)
		{
		    _rc = referenceCollector;
		    _gunBattleConfig = config;
		    ID = (int)config.Id;
		    _gunCultivateData = gunCultivateData;
		    _propertyChangeGunId = propertyChangeGunId;
		    //如果是未解锁的 传进来一个配置表GunLevelConfig，反之GunCultivateData
		    if (_gunCultivateData != null)
		    {
		        _gunLevelConfig = ETModel.Game.GunCultivateMgr.GetGunConfig(_gunCultivateData.GunTid, _gunCultivateData.Quality, _gunCultivateData.Level);
		    }
		    else
		    {
		        _gunLevelConfig = gunLevelConfig;
		    }

		    this.Init();
		}

		/// <summary>
		/// Every button is cleared with RemoveAllListeners before Add, so a node that already had
		/// listeners ends up with only this card's handler.
		/// </summary>
		private void Init()
		{
		    TitleBg = _rc.Get<GameObject>("TitleBg").GetComponent<UIImage>();
		    GunName = _rc.Get<GameObject>("GunName").GetComponent<UIText>();
		    GunLv = _rc.Get<GameObject>("GunLv").GetComponent<UIText>();
		    GunImage = _rc.Get<GameObject>("GunImage").GetComponent<UIImage>();
		    Mask = _rc.Get<GameObject>("Mask");
		    UnlockLvText = _rc.Get<GameObject>("UnlockLvText").GetComponent<UIText>();
		    Equiped = _rc.Get<GameObject>("Equiped");
		    GunAttackPro = _rc.Get<GameObject>("GunAttackPro").GetComponent<Slider>();
		    RangePro = _rc.Get<GameObject>("RangePro").GetComponent<Slider>();
		    FireRatePro = _rc.Get<GameObject>("FireRatePro").GetComponent<Slider>();
		    ClipCountPro = _rc.Get<GameObject>("ClipCountPro").GetComponent<Slider>();
		    GunAttackText = _rc.Get<GameObject>("GunAttackText").GetComponent<UIText>();
		    RangeText = _rc.Get<GameObject>("RangeText").GetComponent<UIText>();
		    FireRateText = _rc.Get<GameObject>("FireRateText").GetComponent<UIText>();
		    ClipCountText = _rc.Get<GameObject>("ClipCountText").GetComponent<UIText>();
		    EquipButton = _rc.Get<GameObject>("EquipButton").GetComponent<UIButton>();
		    ResolveButton = _rc.Get<GameObject>("ResolveButton").GetComponent<UIButton>();
		    DisresolveButton = _rc.Get<GameObject>("DisresolveButton").GetComponent<UIButton>();
		    UpgradeText = _rc.Get<GameObject>("UpgradeText").GetComponent<UIText>();
		    UpgradeButton = _rc.Get<GameObject>("UpgradeButton").GetComponent<UIButton>();
		    GetButton = _rc.Get<GameObject>("GetButton").GetComponent<UIButton>();
		    EquipedGray = _rc.Get<GameObject>("EquipedGray");
		    GunTypeImage = _rc.Get<GameObject>("GunTypeImage").GetComponent<UIImage>();
		    Bottom = _rc.Get<GameObject>("Bottom");
		    Max = _rc.Get<GameObject>("Max");
		    _redPoint = _rc.Get<GameObject>("RedPoint");
            LevelUpEffect = _rc.Get<GameObject>("Effect_UI_Weapon_LevelUp");

            EquipButton.onClick.RemoveAllListeners();
		    EquipButton.onClick.Add(OnEquipButtonClicked);
		    ResolveButton.onClick.RemoveAllListeners();
		    ResolveButton.onClick.Add(OnResolveButtonClicked);
		    DisresolveButton.onClick.RemoveAllListeners();
		    DisresolveButton.onClick.Add(OnDisresolveButtonClicked);
		    UpgradeButton.onClick.RemoveAllListeners();
		    UpgradeButton.onClick.Add(OnUpgradeButtonClicked);
		    GetButton.onClick.RemoveAllListeners();
		    GetButton.onClick.Add(OnGetButtonClicked);
		}

	    /// <summary>
	    /// All state is read from the managers at call time (equipped gun, part count, max level,
	    /// red point), so calling this again refreshes the card.
	    /// </summary>
	    public void InitData()
	    {
	        SetTitleBg((eGunQuality)_gunLevelConfig.Quality);
	        GunName.text = G.R(_gunBattleConfig.Name);
	        UIUtility.SetSprite(GunImage, EImagePath.GunIcon, _gunBattleConfig.Icon, true);
	        //显示装备枪的样式
	        ChoosedGunShow();
	        //拥有零件数
	        int partCount = ETModel.Game.GunCultivateMgr.GetGunPartCount((ShowGunType)_gunBattleConfig.ShowGunType);
	        // A locked gun has no cultivate data and is shown as level 1.
	        int lv =_gunCultivateData == null ? 1 : _gunCultivateData.Level;
	        GunLv.text = string.Format(G.R("等级") + "：{0}", lv);
            
	        // For the gun whose properties just changed, each stat text turns green if it differs
	        // from the previous level's config and stays black if it is equal.
	        if (_propertyChangeGunId == _gunLevelConfig.GunTid)
	        {
	            GunLevelConfig config = ETModel.Game.GunCultivateMgr.GetGunConfig(_gunCultivateData.GunTid,
	                _gunCultivateData.Quality, _gunCultivateData.Level - 1);

	            // If there is no config for the previous level, the text colours are left as they
	            // were.
	            if (config != null)
	            {
	                GunAttackText.color =
	                _gunLevelConfig.Attack[1] == config.Attack[1] ? Color.black : Color.green;
                    RangeText.color = _gunLevelConfig.AtkDistance == config.AtkDistance ? Color.black : Color.green;
                    FireRateText.color = _gunLevelConfig.FireRate == config.FireRate ? Color.black : Color.green;
                    ClipCountText.color = _gunLevelConfig.ClipCount == config.ClipCount ? Color.black : Color.green;
	            }

	            // Switching the effect off before on makes it restart even if it was already
	            // active.
	            GameObjectUtility.SetActiveSafe(LevelUpEffect, false);
	            GameObjectUtility.SetActiveSafe(LevelUpEffect, true);
	        }
	        else
	        {
	            GunAttackText.color = Color.black;
	            RangeText.color = Color.black;
	            FireRateText.color = Color.black;
	            ClipCountText.color = Color.black;

                GameObjectUtility.SetActiveSafe(LevelUpEffect, false);
            }
	        

            // Attack[1] is the attack value used for both the slider and the text; each slider
            // value is its stat divided by the matching _length entry.
            GunAttackPro.value = _gunLevelConfig.Attack[1] / _length[0];
            GunAttackText.text = _gunLevelConfig.Attack[1].ToString();
	        RangePro.value = _gunLevelConfig.AtkDistance / _length[1];
            RangeText.text = _gunLevelConfig.AtkDistance.ToString();
            FireRatePro.value = _gunLevelConfig.FireRate / _length[2];
            FireRateText.text = _gunLevelConfig.FireRate.ToString();
            ClipCountPro.value = _gunLevelConfig.ClipCount / _length[3];
            ClipCountText.text = _gunLevelConfig.ClipCount.ToString();

            //升级条件
            UpgradeText.text = string.Format("{0}/{1}", partCount, _gunLevelConfig.Count);
	        // The cost text uses the warning colour while owned parts are below the config's
	        // Count; for example, 3 parts against a Count of 5 shows "3/5" in the warning colour.
	        UpgradeText.color = partCount < _gunLevelConfig.Count ? GameColor.WarnColor : Color.white;
            UIUtility.SetSprite(GunTypeImage, EImagePath.Hall, UIUtility.GunType[_gunBattleConfig.ShowGunType], false);

	        // The upgrade button appears only when parts cover the cost; otherwise the Get button,
	        // which leads to the store, takes its place.
	        UpgradeGetButtonState(partCount >= _gunLevelConfig.Count);
	        // The Mask covers locked cards, that is, those built without cultivate data.
	        Mask.SetActiveSafe(_gunCultivateData == null);
            // Owned guns test max level with GunIsMaxLevel on tid and quality, locked guns with
            // GunIsMaxOneLevel on the level config; at max level the Bottom area is hidden and Max
            // is shown.
            if (_gunCultivateData != null)
	        {
	            //满级状态下显示等级，升级条件不显示
	            bool isMax = ETModel.Game.GunCultivateMgr.GunIsMaxLevel(_gunCultivateData.GunTid, (eGunQuality) _gunCultivateData.Quality);
                
                UpgradeState(!isMax);
            }
	        else
	        {
	            bool isMax = ETModel.Game.GunCultivateMgr.GunIsMaxOneLevel(_gunLevelConfig.GunTid,
	                (eGunQuality) _gunLevelConfig.Quality);
                UpgradeState(!isMax);
            }

	        // GunBodyConfig keyed by ID picks the resolve button when IsResolved == 1 and the
	        // Disresolve button otherwise, and supplies the Way text placed in UnlockLvText.
	        GunBodyConfig gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(ID);
            ResolveButtonState(gunBodyConfig.IsResolved == 1);
            UnlockLvText.text = G.R(gunBodyConfig.Way);

            // Shows the red point when the red point manager flags a level-up for this gun's tid
            // in the GunList category.
            _redPoint.SetActiveSafe(ETModel.Game.RedPointMgr.CheckRedPointLevelUpByItemId(ERedPointType.GunList, _gunLevelConfig.GunTid));
        }

	    /// <summary>
	    /// White hides the title background, and the other four listed qualities set a Hall sprite;
	    /// any other value leaves the background untouched.
	    /// </summary>
	    private void SetTitleBg(eGunQuality quality)
	    {
	        switch (quality)
	        {
	            case eGunQuality.White:
	                TitleBg.gameObject.SetActiveSafe(false);
	                break;
	            case eGunQuality.Green:
	                TitleBg.SetSprite(EImagePath.Hall, "bg1_green");
	                break;
	            case eGunQuality.Blue:
	                TitleBg.SetSprite(EImagePath.Hall, "bg1_blue");
	                break;
	            case eGunQuality.Purple:
	                TitleBg.SetSprite(EImagePath.Hall, "bg1_purple");
	                break;
	            case eGunQuality.Orange:
	                TitleBg.SetSprite(EImagePath.Hall, "bg1_orange");
	                break;
	        }
	    }

        /// <summary>
        /// Clears the highlight id, then sets the gun on the creature data (by ID) and on the
        /// character data (by GunTid), asks the owner to rebuild, notifies the cultivate manager
        /// and logs the tracking event. It reads cultivate data, so it needs an owned gun.
        /// </summary>
        private void OnEquipButtonClicked()
	    {
	        UpdateGunIdAction.Invoke(0);
	        Game.CreatureData.SetGunId(ID, true);

	        ETModel.Game.CharacterDataMgr.SetGunId(_gunCultivateData.GunTid);

            UpdateListsAction?.Invoke();

	        ETModel.Game.GunCultivateMgr.OnEquipGun(_gunCultivateData.GunTid, (eGunQuality)_gunCultivateData.Quality);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.wuqizhuangbei.ToString());
        }

	    /// <summary>
	    /// Fetches the current level config and passes Resolve to the dialog, so the resolve itself
	    /// runs only when the dialog invokes it.
	    /// </summary>
	    private void OnResolveButtonClicked()
	    {
  	        UpdateGunIdAction.Invoke(0);
	        GunLevelConfig gunLevelConfig = ETModel.Game.GunCultivateMgr.GetGunConfig(_gunCultivateData.GunTid, _gunCultivateData.Quality, _gunCultivateData.Level);
	        Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIGunResolveDialogView>(
	            view => view.InitData(gunLevelConfig, Resolve));
	    }

	    private void OnDisresolveButtonClicked()
	    {
	        UITipView.ShowTips(G.R("该武器无法分解"));
	    }

	    /// <summary>
	    /// A return of -2 only shows the equipped tip; any other value refreshes the owner's lists
	    /// and logs the event.
	    /// </summary>
	    private void Resolve()
	    {
	        int value = ETModel.Game.GunCultivateMgr.OnResolve(_gunCultivateData.GunTid, (eGunQuality)_gunCultivateData.Quality);
	        if (value == -2)
	        {
	            UITipView.ShowTips(G.R("装备中，无法分解"));
	        }
	        else
	        {
	            UpdateListsAction?.Invoke();
	            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.wuqifenjie.ToString());
            }	        
	    }

	    /// <summary>
	    /// Only a result of 0 notifies the owner with this gun's GunTid and rebuilds the lists;
	    /// codes other than 0, -1 and -2 do nothing.
	    /// </summary>
	    private void OnUpgradeButtonClicked()
	    {
	        //0 -- 升级成功 -1 -- 满级 -2 -- 余额不足
	        _levelUpResult = ETModel.Game.GunCultivateMgr.OnGunLevelUp(_gunCultivateData.GunTid, (eGunQuality)_gunCultivateData.Quality);
            if (_levelUpResult == -1)
            {
                UITipView.ShowTips(G.R("已经达到最高等级"));
                // At max level the Bottom area is swapped for Max right away, without waiting for
                // a refresh.
                UpgradeState(false);
            }
            else if (_levelUpResult == -2)
            {
                UITipView.ShowTips(G.R("物品不足"));
            }
	        else if (_levelUpResult == 0)
	        {
	            UpdateGunIdAction.Invoke(_gunCultivateData.GunTid);
	            UpdateListsAction?.Invoke();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.wuqishengji.ToString());
            }
	    }

	    

	    /// <summary>
	    /// Plays the top view's button animation 4 if that view is open, then closes all views and
	    /// opens the store before logging the event.
	    /// </summary>
	    private void OnGetButtonClicked()
	    {
            var mh = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>()
	            as UIMainInterfaceTopView;
	        mh?.PlayButtonAni(4);
	        Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
	        Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIStoreView>();
	        DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.lingjianhuoqu.ToString());
	    }
        
	    /// <summary>
	    /// Also moves the equipped card's node to first sibling, so it takes the first position
	    /// under its parent.
	    /// </summary>
	    private void ChoosedGunShow()
	    {
	        //判断是否已装备
	        bool isGunEquiped = ETModel.Game.CharacterDataMgr.GetGunId() == _gunBattleConfig.Id;

	        Equiped.SetActiveSafe(isGunEquiped);
	        EquipedGray.SetActiveSafe(isGunEquiped);

            if (isGunEquiped)
            {
                _rc.transform.SetAsFirstSibling();
            }
        }

	    /// <summary>
	    /// True shows the upgrade Bottom area and hides Max; false does the reverse.
	    /// </summary>
	    private void UpgradeState(bool bo)
	    {
	        Bottom.SetActiveSafe(bo);
	        Max.SetActiveSafe(!bo);
	    }

	    /// <summary>
	    /// Exactly one of the Upgrade and Get buttons is active at a time.
	    /// </summary>
	    private void UpgradeGetButtonState(bool state)
	    {
	        UpgradeButton.gameObject.SetActiveSafe(state);
	        GetButton.gameObject.SetActiveSafe(!state);
	    }

	    private void ResolveButtonState(bool state)
	    {
	        ResolveButton.gameObject.SetActiveSafe(state);
            DisresolveButton.gameObject.SetActiveSafe(!state);
        }
    }
}
