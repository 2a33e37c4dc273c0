/*
 * Shows the account level-up popup for the player's current level. Init looks up the
 * AccountUpgradeConfig keyed by that level, and its RewardType selects one of three layouts. Model
 * shows a teammate character with its name and a "new" badge animation. Rewards shows an item grid
 * and a list of unlocked modules. Gun loads a gun model. Every button closes the view, and Go then
 * also opens the screen that matches the reward. OnClose passes control to the next popup in this
 * order: an auto-resolve box, a chapter unlock notice, or an advertising box.
 */
using DG.Tweening;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [HideInHierarchy]
    public  class UIAccountUpgradeView : UIViewBase
    {
        /// <summary>
        /// Created on the first load only; Init rebinds it to the current ReferenceCollector on
        /// every load.
        /// </summary>
        private UIAccountUpgradeViewBind _bind;
        private AccountUpgradeConfig _config;
        /// <summary>
        /// Used with _interval and _isSetFinish by Update as a one-shot delay: while the flag is
        /// set, deltaTime accumulates here until it reaches _interval, and the flag is then
        /// cleared.
        /// </summary>
        private float _timer;
        /// <summary>
        /// Set to 1.8 seconds by Init.
        /// </summary>
        private float _interval;
        private bool _isSetFinish;
        /// <summary>
        /// Built by InitCharacterParent and handed to UICharacterModelMgr by LoadModel.
        /// </summary>
        private UICharacterModelMgr.ModeParameter modeParameter;
        /// <summary>
        /// Holds the unlock module whose Goto button was pressed last; OnGotoButtonClicked reads
        /// it.
        /// </summary>
        private AccountUnlockModuleConfig _accountUnlockModuleConfig;
        /// <summary>
        /// Chapter target parsed from the module's ModuleParam JSON; only filled for Chapter-type
        /// modules.
        /// </summary>
        private ChapterModuleData _chapterModuleData;

        /// <summary>
        /// Matches the JSON layout of ModuleParam for chapter modules, for example {"chapterId":3}.
        /// </summary>
        public class ChapterModuleData
        {
            public int chapterId;
        }
        /// <summary>
        /// Compared against AccountUnlockModuleConfig.ModuleTye; only Chapter has an action in
        /// OnGotoButtonClicked.
        /// </summary>
        public enum UnlockModuleType
        {
            None = 0 ,
            Chapter = 1,        
        }

        /// <summary>
        /// The numeric values match AccountUpgradeConfig.RewardType (Model = 1, Rewards = 2, Gun =
        /// 3). Null selects no layout in ChooseUpgradeType, and ShowButton leaves both buttons as
        /// they were.
        /// </summary>
        public enum UpgradeType
        {
            Null = 0,
            Model,
            Rewards,
            Gun,
        }

        public static void Show()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAccountUpgradeView>();
        }

        /// <summary>
        /// Listeners are removed before they are added, so loading the view more than once does not
        /// stack click handlers.
        /// </summary>
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish(); 
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UIAccountUpgradeViewBind();
            }
            _bind.Init(rc);
            
            _bind.ConfirmButton.onClick.RemoveAllListeners();
            _bind.GoButton.onClick.RemoveAllListeners();
            _bind.BgButton.onClick.RemoveAllListeners();
            ActionHelper.Add(_bind.ConfirmButton.onClick, OnConfirmButtonClicked);
            ActionHelper.Add(_bind.GoButton.onClick, OnGoButtonClicked);
            ActionHelper.Add(_bind.BgButton.onClick, OnBgButtonClicked);
        }

        /// <summary>
        /// Called every frame through UIAccountUpgradeViewUpdateSystem. Once _isSetFinish is set
        /// and 1.8 seconds have passed, it activates _cha at scale 200, puts the Model subtree on
        /// the UI layer, and clears the flag so this runs once.
        /// </summary>
        public void Update()
        {
            if (_isSetFinish)
            {
                _timer += Time.deltaTime;
                if (_timer >= _interval)
                {
                    _timer = 0;
                    if (_cha!= null)
                    {
                        GameObjectUtility.SetActiveSafe(_cha.GameObject,true);
                        _cha.TransForm.localScale=new Vector3(200, 200, 200);
                    }
                    GameObjectUtility.SetLayer(_bind.Model,(int)LayerEnum.UI);
                    _isSetFinish = false;
                }              
            }
        }

        /// <summary>
        /// Init runs on every show, so the layout always reflects the level at the moment the popup
        /// opens.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            Init();
             Game.Sound.PlayEnvironmentMusic(1006);
        }

        /// <summary>
        /// The GameObject is deactivated before the follow-up checks, so any next popup opens with
        /// this one already hidden.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
            // A true result means another box was shown, so the chapter and advertising popups are
            // skipped for this close.
            bool haveUpgradeBox = Game.Scene.GetComponent<UIMgrComponent>().OnTryShowAutoResolve();
            if (!haveUpgradeBox)
            {
                //章节解锁
                if (Game.ChapterUnlockMgr.CheckNewUnLock())
                {
                    Game.Hotfix.ShowHotfixView?.Invoke(HotfixUIType.UINewChapterUnlockView, new object[] { Game.ChapterUnlockMgr.GetUnlockLastChapterId() });
                }
                else if (Game.ChapterUnlockMgr.CheckCantNewUnLock())
                {
                    Game.Hotfix.ShowHotfixView?.Invoke(HotfixUIType.UIChapterCantUnlockView, new object[] { Game.ChapterUnlockMgr.GetUnlockLastChapterId() });
                }
                else
                {
                    Game.AdvertisingRewardMgr.TryShowAdvertisingBoxView();
                }
            }
        }

        private void Init()
        {
         
            // The config id is the account level itself; for example, level 5 reads
            // AccountUpgradeConfig 5.
            _config =  ConfigUtility.TryGet<AccountUpgradeConfig>(Game.AccountMgr.GetLevel());
            ChooseUpgradeType((UpgradeType)_config.RewardType);
            // The timer state is reset here, so a reveal pending from an earlier show does not
            // carry over.
            _interval = 1.8f;
            _timer = 0;
            _isSetFinish = false;
            // A guide is shown only when GuideId is positive; zero or negative means the level has
            // no guide.
            if (_config.GuideId > 0)
                Game.GuideMgr.ShowGuideId(_config.GuideId);
        }

        /// <summary>
        /// The level text is refreshed for every type before the type-specific layout is built.
        /// ShowButton runs last so the button states match the chosen type.
        /// </summary>
        public void ChooseUpgradeType(UpgradeType type)
        {
            ShowLvState();
            switch (type)
            {
                case UpgradeType.Model:
                    ShowType(true);
                    LoadModel();
                    ShowTeammateName();
                    PlayNewAni();
                    break;
                case UpgradeType.Rewards:
                    ShowType(false);
                    ShowRewards(_config);
                    ShowUnlockModule();
                    break;
                case UpgradeType.Gun:
                    // Only the first reward is sent, packed as the pair [item id, count] that
                    // ShowGun reads.
                    ShowGun(new int[]
                    {
                        _config.LevelRewardIDs[0],_config.Counts[0]
                    });
                    break;
            }

            ShowButton(type);
        }

        /// <summary>
        /// Reads items as (id, count) pairs with a step of 2; for example, {1201, 1} gives one
        /// iteration for item 1201. The gun model loads asynchronously, and the callback places it
        /// under _bind.Gun.
        /// </summary>
        private void ShowGun(int[] items)
        {
            for (int i = 0; i < items.Length; i += 2)
            {
                ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(items[i]);
                GunBodyConfig gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(itemConfig.SubType);
                // Only GunBody items get a model; other item types are passed over without any
                // display.
                if (itemConfig.Type == (int)EItemType.GunBody)
                {
                    ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(itemConfig.Model,(itemObj)=>
                    {
                        // The view's GameObject can be gone by the time the asset arrives. In that
                        // case the gun slot is cleared and the loaded asset is destroyed instead
                        // of being placed.
                        if (GameObject == null)
                        {
                            GameObjectUtility.DestroyAllChild(_bind.Gun.gameObject);
                            UnityEngine.Object.Destroy(itemObj);
                            return;
                        }

                        // The instance keeps its world pose when parented, so position, scale and
                        // rotation are then set explicitly from GunBodyConfig.Position.
                        GameObject obj = UnityEngine.Object.Instantiate(itemObj, _bind.Gun, true) as GameObject;
                        obj.transform.localPosition = new Vector3(gunBodyConfig.Position[0], gunBodyConfig.Position[1], gunBodyConfig.Position[2]);
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localRotation = Quaternion.identity;
                        GameObjectUtility.SetLayer(obj.transform, (int)LayerEnum.UI);
                        // With several gun pairs, the label shows whichever model finished loading
                        // last.
                        _bind.GunNameText.text = G.R(itemConfig.Name);
                    });
                }
            }
        }

        /// <summary>
        /// Switches to the reward-grid layout and hides both buttons. Unlike ChooseUpgradeType, it
        /// does not refresh the level text or the unlock module list.
        /// </summary>
        public void OpenBoxShow()
        {
            ShowType(false);
            ShowRewards(_config);
            ShowButton(UpgradeType.Rewards);
        }

        private void ShowLvState()
        {
            _bind.LvText.text = Game.AccountMgr.GetLevel().ToString();
        }

        /// <summary>
        /// True shows the model area and hides the reward area; false does the opposite, so exactly
        /// one of them is visible.
        /// </summary>
        private void ShowType(bool bo)
        {
            GameObjectUtility.SetActiveSafe(_bind.Model.gameObject, bo);
            GameObjectUtility.SetActiveSafe(_bind.RewardsArea.gameObject, !bo);
        }

        /// <summary>
        /// The badge snaps to scale 3 and alpha 0, stays hidden for 2 seconds, snaps back to alpha
        /// 1, then shrinks to scale 1 over 0.5 seconds, for 2.5 seconds in total.
        /// </summary>
        private void PlayNewAni()
        {
            Sequence sequence1 = DOTween.Sequence();
            sequence1.Append(_bind.NewImage.transform.DOScale(3f, 0f));
            sequence1.Append(_bind.NewImage.DOFade(0f, 0f));
            sequence1.AppendInterval(2f);
            sequence1.Append(_bind.NewImage.DOFade(1f, 0f));
            sequence1.Append(_bind.NewImage.transform.DOScale(1f, 0.5f).SetEase(Ease.Flash));
        }

        /// <summary>
        /// The character is parented under the Model transform, turned 180 degrees on Y, scaled 250
        /// and placed on the UI layer. Its position comes from the level's UnlockOffset.
        /// </summary>
        private void InitCharacterParent()
        {
            Vector3 modePos;
            int CreatureID = GetCreatureConfig(out modePos);
            Transform parent = _bind.Model;
            Vector3 modeEulerAngles = new Vector3(0f, 180f, 0f);
            Vector3 modeScale = new Vector3(250, 250, 250);
            int modeLayer = (int)LayerEnum.UI;
            modeParameter = new UICharacterModelMgr.ModeParameter(CreatureID, parent, modePos, modeEulerAngles, modeScale, modeLayer);
        }

        /// <summary>
        /// Applies only when the level has exactly one reward. That reward's item SubType is
        /// matched against TeamerLevelConfig.TeamerID, and the first match gives its CreatureID
        /// with UnlockOffset as the position. Any other case returns -1 and Vector3.zero.
        /// </summary>
        private int GetCreatureConfig(out Vector3 modePos)
        {
            if (_config.LevelRewardIDs.Length == 1)
            {
                ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_config.LevelRewardIDs[0]);
                var configs = ConfigUtility.GetAll<TeamerLevelConfig>();
                for (int i = 0; i < configs.Length; i++)
                {
                    TeamerLevelConfig item = configs[i] as TeamerLevelConfig;
                    if (item.TeamerID == itemConfig.SubType)
                    {
                        modePos = new Vector3(_config.UnlockOffset[0], _config.UnlockOffset[1], _config.UnlockOffset[2]);
                        return item.CreatureID;
                    } 
                }
            }
            modePos = Vector3.zero;
            return -1;
        }

        /// <summary>
        /// InitCharacterParent must run first, because CreateCharacterModel reads the modeParameter
        /// field it fills.
        /// </summary>
        private void LoadModel()
        {
            InitCharacterParent();
            UICharacterModelMgr.GetInstance().CreateCharacterModel(modeParameter);
           
        }

        /// <summary>
        /// Uses the first reward only, which is the same item GetCreatureConfig resolves the model
        /// from.
        /// </summary>
        private void ShowTeammateName()
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_config.LevelRewardIDs[0]);
            _bind.TeammateNameText.text = G.R(itemConfig.Name);
        }

        /// <summary>
        /// Existing children are reused by index, and RewardItem is cloned only for the extra
        /// rewards. For example, 3 rewards with 2 existing cells reuse cells 0 and 1 and clone one
        /// more. Counts[i] is read in parallel with LevelRewardIDs[i]. Surplus cells are not hidden
        /// here; HideRewardsItems deactivates all of them when the view closes.
        /// </summary>
        private void ShowRewards(AccountUpgradeConfig config)
        {
            GameObject item;
            for (int i = 0; i < config.LevelRewardIDs.Length; i++)
            {
                if (i < _bind.RewardsAreaTrans.childCount)
                {
                    item = _bind.RewardsAreaTrans.GetChild(i).gameObject;
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(_bind.RewardItem);
                    // Passing false keeps the prefab's local layout values instead of preserving
                    // its world position.
                    item.transform.SetParent(_bind.RewardsAreaTrans, false);
                }

                GameObjectUtility.SetActiveSafe(item, true);
                UIRewardItemBind uiRewardItemBind = new UIRewardItemBind(item.GetComponent<ReferenceCollector>());

                ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(config.LevelRewardIDs[i]);
                UIUtility.SetSprite(uiRewardItemBind.ItemImage, EImagePath.Item, itemConfig.icon, false);
                uiRewardItemBind.ItemText.text = config.Counts[i].ToString();
            }
        }

        /// <summary>
        /// ConfirmButton is hidden for all three reward types. Go appears only for Model and Gun,
        /// because only those have a screen to jump to.
        /// </summary>
        private void ShowButton(UpgradeType type)
        {
            if (type == UpgradeType.Model || type == UpgradeType.Gun)
            {
                GameObjectUtility.SetActiveSafe(_bind.ConfirmButton.gameObject, false);
                GameObjectUtility.SetActiveSafe(_bind.GoButton.gameObject, true);
            }
            else if (type == UpgradeType.Rewards)
            {
                GameObjectUtility.SetActiveSafe(_bind.ConfirmButton.gameObject, false);
                GameObjectUtility.SetActiveSafe(_bind.GoButton.gameObject, false);
            }
        }

        /// <summary>
        /// Reward cells are hidden and the gun models destroyed before closing, so the next show
        /// starts from an empty slot and inactive cells.
        /// </summary>
        private void OnConfirmButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Gun.gameObject);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAccountUpgradeView>(this);
        }

        /// <summary>
        /// The view closes first, and the target screen is then opened on top of the main
        /// interface.
        /// </summary>
        private void OnGoButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Gun.gameObject);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAccountUpgradeView>(this);
            // The top bar may not be open, so its button animation runs only when the lookup
            // returns a view.
            UIMainInterfaceTopView uiMainInterfaceTopView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;

            if (_config.RewardType == (int)UpgradeType.Model)
            {
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesView>();
                if (uiMainInterfaceTopView !=null)
                {
                    uiMainInterfaceTopView.PlayButtonAni(ButtonType.Teammates);
                }
                return;
            }

            // The reward item's SubType selects the GunBattleConfig, whose ShowGunType and Id
            // preselect the gun in the weapons library.
            if (_config.RewardType == (int)UpgradeType.Gun)
            {
                ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(_config.LevelRewardIDs[0]);
                GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(itemConfig.SubType);
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIWeaponsLibraryView>(view => view.InitGunItems((ShowGunType)gunBattleConfig.ShowGunType, (int)gunBattleConfig.Id));
                if (uiMainInterfaceTopView !=null)
                {
                    uiMainInterfaceTopView.PlayButtonAni(ButtonType.Character);
                }
            }
        }

        /// <summary>
        /// Same cleanup and close as the confirm button.
        /// </summary>
        private void OnBgButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Gun.gameObject);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAccountUpgradeView>(this);
        }

        /// <summary>
        /// Every cell is deactivated so the next ShowRewards activates only as many as that level
        /// needs.
        /// </summary>
        private void HideRewardsItems()
        {
            for (int i = 0; i < _bind.RewardsAreaTrans.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.RewardsAreaTrans.GetChild(i).gameObject, false);
            }
        }

        /// <summary>
        /// Fills the unlock list in the same reuse-or-clone way as ShowRewards, then hides any
        /// surplus cells. When there are no modules, the title and the area are hidden instead.
        /// </summary>
        private void ShowUnlockModule()
        {
            if (_config.UnlockModules == null||_config.UnlockModules.Length==0)
            {
                _bind.UnlockTitle.SetActive(false);
                _bind.UnlocksArea.SetActive(false);
                return;
            }

            _bind.UnlockTitle.SetActive(true);
            _bind.UnlocksArea.SetActive(true);
            GameObject item;
            for (int i = 0; i < _config.UnlockModules.Length; i++)
            {
                if (i < _bind.UnloackAreaTrans.childCount)
                {
                    item = _bind.UnloackAreaTrans.GetChild(i).gameObject;
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(_bind.UnlockItem);
                    item.transform.SetParent(_bind.UnloackAreaTrans, false);
                }

                GameObjectUtility.SetActiveSafe(item, true);
                UIUnlockItemBind uiUnlockItemBind = new UIUnlockItemBind(item.GetComponent<ReferenceCollector>());

                 // _accountUnlockModuleConfig and _chapterModuleData are overwritten per entry, so
                 // each Goto button sets them back to its own module before acting.
                 _accountUnlockModuleConfig = ConfigUtility.TryGet<AccountUnlockModuleConfig>(_config.UnlockModules[i]);

                 // If the module config is missing, the cell stays active but gets no icon, name
                 // or Goto handler.
                 if (_accountUnlockModuleConfig != null)
                 {
                     UIUtility.SetSprite(uiUnlockItemBind.ItemImage, EImagePath.Item, _accountUnlockModuleConfig.IconPath,true);
                     uiUnlockItemBind.Name.text = G.R(_accountUnlockModuleConfig.Name);
                    
                     if (_accountUnlockModuleConfig.ModuleTye == (int)UnlockModuleType.Chapter)
                     {
                         _chapterModuleData=new ChapterModuleData();
                         // The object created on the line above is immediately replaced by the
                         // parsed one.
                         _chapterModuleData = JsonHelper.FromJson<ChapterModuleData>(_accountUnlockModuleConfig.ModuleParam);
                     }
                     
                     // Copied into locals so each closure keeps its own module and chapter, even
                     // though the fields are overwritten by later loop iterations.
                     AccountUnlockModuleConfig module = _accountUnlockModuleConfig;
                     ChapterModuleData chapter = _chapterModuleData;
                     // Cells are reused across shows, so old Goto handlers are removed before the
                     // new one is added.
                     uiUnlockItemBind.GotoBtn.onClick.RemoveAllListeners();
                     ActionHelper.Add(uiUnlockItemBind.GotoBtn.onClick, () =>
                     {
                         _accountUnlockModuleConfig = module;
                         _chapterModuleData = chapter;
                         OnGotoButtonClicked();
                     });
                 }
            }

            // Cells beyond the module count, left over from an earlier show, are deactivated.
            for (int i = _config.UnlockModules.Length; i < _bind.UnloackAreaTrans.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.UnloackAreaTrans.GetChild(i).gameObject, false);
            }
            
            UIMainInterfaceView.Refresh();
        }

        /// <summary>
        /// The popup closes before the jump. Only Chapter modules navigate, going to the chapterId
        /// parsed from ModuleParam; other types just close.
        /// </summary>
        private void OnGotoButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAccountUpgradeView>(this);
            if (_accountUnlockModuleConfig == null)
            {
                Debug.LogError("_accountUnlockModuleConfig == null");
                return;
            }
            
            if (_accountUnlockModuleConfig.ModuleTye == (int)UnlockModuleType.Chapter)
            {
                UIMgrComponent.GotoChapter(_chapterModuleData.chapterId);
            }
        }

        /// <summary>
        /// Created together with the view; Update activates its GameObject and sets its scale when
        /// the reveal delay ends.
        /// </summary>
        private Character _cha= new Character();
    }

}
