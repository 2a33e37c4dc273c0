/*
 * Runs the hotfix UI layer. On Awake it finds the UGUIRoot object, reads its camera, audio
 * listener, splash and one root transform per UILayer value, keeps the root across scene loads,
 * and registers each view type with its prefab path, layer and load type. Views are opened by type
 * through OnShowView, which looks up the registration by type full name, reuses a cached instance
 * for Single views, and otherwise loads the prefab asynchronously through ResourcesComponent.
 * ModelShowView lets model-side code open hotfix views by enum value with boxed int arguments.
 * TryGetView and GuideFindSlot let the guide locate a view and a child transform by name.
 */
using System;
using System.Collections.Generic;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// Lets the ECS framework call UIMgrComponent.Awake when the component is added.
    /// </summary>
    [ObjectSystem]
    public class UIMgrComponentAwakeSystem : AwakeSystem<UIMgrComponent>
    {
        public override void Awake(UIMgrComponent self)
        {
            self.Awake();
        }
    }

    [HideInHierarchy]
    public class UIMgrComponent : Component
    {
        /// <summary>
        /// One root per UILayer value, filled in Awake from children named after the enum values.
        /// </summary>
        private Dictionary<UILayer, Transform> _uiRootsBind;
        private Camera _uiCamera;
        private AudioListener _audioListener;
        /// <summary>
        /// Cache of Single views only, keyed by registration. Entries are never removed here, so a
        /// closed view stays cached and is shown again on the next request.
        /// </summary>
        private Dictionary<UIInfo, UIViewBase> _viewDic;
        /// <summary>
        /// Registrations keyed by view type FullName; this dictionary is created inside
        /// RegisterViewsInfo.
        /// </summary>
        private Dictionary<string, UIInfo> _registeredUi;
        private ResourcesComponent _resourcesComponent;
        private GameObject _rootBind;
        private GameObject _splash;

        public Camera GetUICamera()
        {
            return this._uiCamera;
        }

        /// <summary>
        /// Writes enabled only when the value differs from the current one.
        /// </summary>
        public void AudioListenerEnabled(bool value)
        {
            if (this._audioListener.enabled == value)
            {
                return;
            }

            this._audioListener.enabled = value;
        }

        public void Awake()
        {
            this._rootBind = GameObject.Find("UGUIRoot");
            ReferenceCollector rc = this._rootBind.GetComponent<ReferenceCollector>();

            GameObject camera = rc.Get<GameObject>("Camera3D");
            this._splash = rc.Get<GameObject>("Splash");
            this._uiCamera = camera.GetComponent<Camera>();
            this._audioListener = camera.GetComponent<AudioListener>();

            this._uiRootsBind = new Dictionary<UILayer, Transform>();
            // Each UILayer value needs a reference of the same name on the root, such as Mid or
            // Top. The local camera variable is reused for these lookups.
            foreach (UILayer uiLayer in Enum.GetValues(typeof(UILayer)))
            {
                camera = rc.Get<GameObject>(uiLayer.ToString());
                this._uiRootsBind.Add(uiLayer, camera.transform);
            }

            this._viewDic = new Dictionary<ETModel.UIInfo, UIViewBase>();

            // Keeps the root, the camera and all layer roots alive across scene loads.
            GameObject.DontDestroyOnLoad(this._rootBind);

            // GetUIInfo reads the dictionary built here, so every view lookup depends on Awake
            // having run.
            RegisterViewsInfo();
        }

        public Transform GetUiRootByUILayer(UILayer uiLayer)
        {
            // A missing layer logs an error and returns null, which LoadView then passes on as the
            // parent for Instantiate.
            if (!this._uiRootsBind.ContainsKey(uiLayer))
            {
                Log.Error(string.Format("Did not found ui layer:{0} root", uiLayer.ToString()));
                return null;
            }

            return this._uiRootsBind[uiLayer];
        }

        /// <summary>
        /// Bridge for model-side code. Enum values not listed here fall through with no effect.
        /// </summary>
        public void ModelShowView(ETModel.HotfixUIType uiType)
        {
            if (uiType == HotfixUIType.UIAccountUpgradeView)
            {
                UIAccountUpgradeView.Show();
            }
            else if (uiType == HotfixUIType.UISettingView)
            {
                this.OnShowView<UISettingView>();
            }
            else if (uiType == HotfixUIType.UIMainInterfaceView)
            {
                // The main view is told to start a mission only when it is already cached; it is
                // never loaded from here.
                UIMainInterfaceView mainView = TryGetSingleView<UIMainInterfaceView>() as UIMainInterfaceView;
                if (mainView != null)
                {
                    mainView.StartMission();
                }
                else
                {
                    return;
                }
            }
            else if (uiType == HotfixUIType.UIAdvertisingBandView)
            {
                UIAdvertisingBoxView.Show();
            }
            else if (uiType == HotfixUIType.UICultureJumpView)
            {
                UICultureJumpView.ShowCultureJumpView();
            }
        }

        /// <summary>
        /// Every element of param must be a boxed int, or the cast throws InvalidCastException. The
        /// single-value views read only param[0], so an empty array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void ModelShowView(ETModel.HotfixUIType uiType, object[] param)
        {
            if (uiType == HotfixUIType.UIAdvertisingMoneyView)
            {
                UIAdvertisingMoneyView.Show((int) param[0]);
            }
            else if (uiType == HotfixUIType.UINewChapterUnlockView)
            {
                UINewChapterUnlockView.ShowUnlockChapter((int) param[0]);
            }
            else if (uiType == HotfixUIType.UIChapterCantUnlockView)
            {
                UIChapterCantUnlockView.ShowDialog((int) param[0]);

            }
            else if (uiType == HotfixUIType.UICommonRewardItemView)
            {
                // Unboxes the whole array in order; for example, boxed {3, 7} becomes int[] {3,
                // 7}.
                int[] rewards = new int[param.Length];
                for (int i = 0; i < param.Length; i++)
                {
                    rewards[i] = (int) param[i];
                }

                UICommonRewardItemView.Show(rewards);
            }
            else if (uiType == HotfixUIType.UIChargeRewardItemView)
            {
                int[] rewards = new int[param.Length];
                for (int i = 0; i < param.Length; i++)
                {
                    rewards[i] = (int) param[i];
                }

                UIChargeRewardItemView.Show(rewards);
            }
             else if (uiType == HotfixUIType.UIADRewardItemView)
             {
                 int[] rewards = new int[param.Length];
                 for (int i = 0; i < param.Length; i++)
                 {
                     rewards[i] = (int) param[i];
                 }

                 UIAdRewardItemView.Show(rewards);
             }
        }

        /// <summary>
        /// notify runs before ShowView, for both a cached view and a freshly loaded one, so callers
        /// can set data before the view shows.
        /// </summary>
        public void OnShowView<T>(Action<T> notify = null) where T : ETHotfix.UIViewBase
        {
            UIInfo uiInfo = this.GetUIInfo<T>();
            if (uiInfo == null)
            {
                return;
            }

            // Only Single views are reused. Resident and other load types instantiate a new copy
            // on every call.
            if (uiInfo.LoadType == UILoadType.Single)
            {
                if (this._viewDic.ContainsKey(uiInfo))
                {
                    if(notify != null)
                        notify((T) this._viewDic[uiInfo]);
                    this.ShowView(this._viewDic[uiInfo]);
                    return;
                }
            }

            this.LoadView<T>(uiInfo, notify);
        }

        /// <summary>
        /// A null view is ignored.
        /// </summary>
        public void OnCloseView<T>(T view, Action<T> notify = null) where T : ETHotfix.UIViewBase
        {
            if (view != null) view.CloseView();
        }

        /// <summary>
        /// Closes only Single views on the Mid layer. Views on other layers and Resident views stay
        /// open, and the cache keeps every entry.
        /// </summary>
        public void OnCloseAllView()
        {
            foreach (var item in this._viewDic)
            {
                if (item.Key.Layer == UILayer.Mid && item.Key.LoadType == UILoadType.Single)
                {
                    item.Value.CloseView();
                }
            }
        }

        /// <summary>
        /// Returns null for an unregistered type, for a type that is not Single, or for a Single
        /// view not loaded yet.
        /// </summary>
        public UIViewBase TryGetSingleView<T>() where T : ETHotfix.UIViewBase
        {
            UIInfo uiInfo = this.GetUIInfo<T>();
            if (uiInfo == null)
            {
                return null;
            }

            if (uiInfo.LoadType == UILoadType.Single)
            {
                if (this._viewDic.ContainsKey(uiInfo))
                {
                    return this._viewDic[uiInfo] as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Loading is asynchronous and the cache is filled only inside the callback, so two
        /// OnShowView calls before it runs both load; the later callback shows the view the first
        /// one cached.
        /// </summary>
        private void LoadView<T>(UIInfo uiInfo, Action<T> notify) where T : ETHotfix.UIViewBase
        {
            // Resolved lazily on the first load and reused afterwards.
            if (this._resourcesComponent == null)
            {
                this._resourcesComponent = ETModel.Game.Scene.GetComponent<ResourcesComponent>();
            }

            this._resourcesComponent.GetAsset(uiInfo.ViewPath, (UnityEngine.Object Object) =>
            {
                // If another load cached the view in the meantime, going back through OnShowView
                // reaches the cached branch, and this asset is not instantiated.
                if (uiInfo.LoadType == UILoadType.Single && this._viewDic.ContainsKey(uiInfo))
                {
                    this.OnShowView<T>(notify);
                    return;
                }

                // The prefab is parented under its layer root. The result is cast with as, so an
                // asset that is not a GameObject gives null.
                GameObject _gameObject = UnityEngine.Object.Instantiate(Object, this.GetUiRootByUILayer(uiInfo.Layer)) as GameObject;
                T view = ComponentFactory.Create<T, UIInfo, GameObject>(uiInfo, _gameObject, false);
                if (uiInfo.LoadType == UILoadType.Single)
                {
                    // Only Single views enter the cache; other instances are reachable afterwards
                    // only through ComponentFactory.
                    this._viewDic.Add(uiInfo, view);
                }

                notify?.Invoke(view);
                ShowView(view);
            });
        }

        private void ShowView(UIViewBase view)
        {
            view.ShowView();
        }

        /// <summary>
        /// Delegates to the model-side UIMgrComponent method of the same name.
        /// </summary>
        public bool OnTryShowAutoResolve()
        {
            return ETModel.Game.Scene.GetComponent<ETModel.UIMgrComponent>().OnTryShowAutoResolve();
        }

        /// <summary>
        /// Hides the splash object found in Awake.
        /// </summary>
        public void OnHideSplash()
        {
            _splash.SetActive(false);
        }

        private UIInfo GetUIInfo<T>() where T : ETHotfix.UIViewBase
        {
            // Uses the same FullName key as Register, so lookup and registration must agree on the
            // exact type.
            string name = typeof(T).FullName;
            if (!string.IsNullOrEmpty(name) && this._registeredUi.ContainsKey(name))
            {
                return this._registeredUi[name];
            }

            return null;
        }

        private UIInfo GetUIInfo(string str)
        {
            if (!string.IsNullOrEmpty(str) && this._registeredUi.ContainsKey(str))
            {
                return this._registeredUi[str];
            }

            return null;
        }
        
        
        /// <summary>
        /// Returns null at the first missing step: no current guide, a FrameUIPath that is not
        /// registered or not loaded, or no child at FrameSlot.
        /// </summary>
        public Transform GuideFindSlot()
        {
            if(ETModel.Game.GuideMgr.GetCurGuide() == null)
                return null;
            // FrameUIPath must be a registered type full name, because TryGetView looks it up in
            // _registeredUi.
            string _uiFullName = ETModel.Game.GuideMgr.GetCurGuide().Config.FrameUIPath;
            UIMgrComponent _uiMgrComponent = Game.Scene.GetComponent<UIMgrComponent>();
            UIViewBase _uiView = _uiMgrComponent.TryGetView(_uiFullName);
            if(_uiView == null)
                return null;
            // Transform.Find takes a slash-separated child path relative to the view's root
            // object.
            GameObject _target = _uiView.GameObject.transform.Find(ETModel.Game.GuideMgr.GetCurGuide().Config.FrameSlot)
                ?.gameObject;
            // Unity's bool conversion also treats a destroyed object as missing.
            if(!_target)
                return null;

            return _target.transform;
        }

        

        /// <summary>
        /// An unregistered name returns null. Non-Single views return the first live component of
        /// that type.
        /// </summary>
        public UIViewBase TryGetView(string fullName)
        {
            UIInfo uiInfo = GetUIInfo(fullName);
            if (uiInfo == null)
                return null;
            if(uiInfo.LoadType == UILoadType.Single)
            {
                if (_viewDic.ContainsKey(uiInfo))
                {
                    return _viewDic[uiInfo];
                }
            }
            else
                return ComponentFactory.GetComponents(uiInfo.Type)[0] as UIViewBase;

            return null;
        }

        /// <summary>
        /// A view type must be registered here before OnShowView, TryGetSingleView or TryGetView
        /// can find it.
        /// </summary>
        private void RegisterViewsInfo()
        {
            this._registeredUi = new Dictionary<string, UIInfo>();
            this.Register<UIStartView>(
                "UI/prefabs/StartView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Resident);

            this.Register<UIVictoryView>(
                "UI/prefabs/VictoryView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIFailerView>(
                "UI/prefabs/FailerView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Single);
            
            this.Register<UIExitTaskView>(
                "UI/prefabs/ExitTaskView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Single);
            
            this.Register<UIOperationChoiceView>(
                "UI/prefabs/OperationChoiceView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIAchivView>(
                "UI/prefabs/AchiView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
          
            this.Register<UIMainInterfaceTopView>(
                "UI/prefabs/MainInterfaceTopView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Single);
            
            this.Register<UIMainInterfaceView>(
                "UI/prefabs/MainInterfaceView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);

            this.Register<UIAccountView>(
                "UI/prefabs/AccountView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);

            this.Register<UIAccountUpgradeView>(
                "UI/prefabs/AccountUpgradeView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Resident);
            
            this.Register<UISuperWeaponView>(
                "UI/prefabs/SuperWeaponView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIStoreView>(
                "UI/prefabs/StoreView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UISettingView>(
                "UI/prefabs/SettingView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UICharactersView>(
                "UI/prefabs/CharactersView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIWeaponsLibraryView>(
                "UI/prefabs/WeaponsLibraryView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UITeamSkillDesView>(
                "UI/prefabs/TeamSkillDesView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Single);
            
            this.Register<UITeammatesView>(
                "UI/prefabs/TeammatesView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UITeammatesDescView>(
                "UI/prefabs/TeammatesDescView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIAchievementView>(
                "UI/prefabs/AchievementView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UICharactersUpgradeView>(
                "UI/prefabs/CharactersUpgradeView.prefab",
                UILayer.Hight,
                ETModel.UILoadType.Resident);
            
            this.Register<UICommonRewardItemView>(
                "UI/prefabs/CommonRewardItemView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            
            this.Register<UISkillsIntroduceView>(
                "UI/prefabs/SkillsIntroduceView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            this.Register<UIBoxOpenEffectView>(
                "UI/prefabs/BoxOpenEffectView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            this.Register<UISignInView>(
                "UI/prefabs/SigninView.prefab",
                UILayer.Mid,
                ETModel.UILoadType.Single);
            
            this.Register<UIGMView>(
                "UI/prefabs/GMView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            this.Register<UIGunResolveDialogView>(
                "UI/prefabs/GunResolveDialogView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            this.Register<UIStoreRewardItemView>(
                "UI/prefabs/StoreRewardItemView.prefab",
                UILayer.Notify,
                ETModel.UILoadType.Resident);
            
            this.Register<UIAdvertisingBoxView>(
                "UI/prefabs/AdvertisingReward/AdvertisingBoxView.prefab",
                UILayer.Notify,
                ETModel.UILoadType.Resident);
            this.Register<UIAdvertisingMoneyView>(
                "UI/prefabs/AdvertisingReward/AdvertisingMoneyView.prefab",
                UILayer.Notify,
                ETModel.UILoadType.Resident);

           this.Register<UINewChapterUnlockView>(
               "UI/prefabs/NewChapterUnlockView.prefab",
               UILayer.Notify,
               ETModel.UILoadType.Resident);
           
           this.Register<UICultureJumpView>(
               "UI/prefabs/CultureJumpView.prefab",
               UILayer.Notify,
               ETModel.UILoadType.Resident);

            this.Register<UIChargeRewardItemView>(
                "UI/prefabs/ChargeRewardItemView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            this.Register<UIAdRewardItemView>(
                "UI/prefabs/ADChargeRewardItemView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
            
            
            this.Register<UIChapterCantUnlockView>(
                "UI/prefabs/ChapterCantUnlockView.prefab",
                UILayer.Notify,
                ETModel.UILoadType.Resident);
            
            this.Register<UIGunDisplayView>(
                "UI/prefabs/GunDisplayView.prefab",
                UILayer.Top,
                ETModel.UILoadType.Single);
        }

        /// <summary>
        /// The first registration of a type wins; a repeat call with the same type is ignored.
        /// </summary>
        private void Register<T>(string viewPath, UILayer layer, UILoadType loadType) where T : ETHotfix.UIViewBase
        {
            string name = typeof(T).FullName;
            if (name != null && this._registeredUi.ContainsKey(name))
            {
                return;
            }

            UIInfo uiInfo = new UIInfo()
            {
                Type = typeof(T),
                ViewPath = viewPath,
                Layer = layer,
                LoadType = loadType
            };
            if (name != null) this._registeredUi[name] = uiInfo;
        }
        /// <summary>
        /// 跳转到指定章节的站点
        /// </summary>
        /// <param name="_chapterID">章节ID</param>
        /// <param name="_missionIndex">索引号默认为0，代表第一个站点</param>
        public static void GotoChapter(int _chapterID,int _missionIndex = 0)
        {
            // Static entry point that needs no component instance. A missing chapter config is
            // logged and nothing else happens.
            ChapterConfig _chapter = ConfigUtility.TryGet<ChapterConfig>(_chapterID);
            if (_chapter == null)
            {
                Debug.LogError(string.Format("找不到id 为 {0} 的章节",_chapterID));
                return;
            }
            // _missionIndex must fall inside MissionIds, for example 0 to 2 for a three-mission
            // chapter, or the indexer throws before any switch happens.
            ETModel.Game.SceneMgr.SwtichMission(_chapter.MissionIds[_missionIndex]);
        }
        
        
        
    }
}
