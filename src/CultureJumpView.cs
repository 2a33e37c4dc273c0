/*
 * A popup that sends the player to the character, teammates, store or weapon-library screens, and
 * can also offer an ad-funded gun trial. OnLoadingFinish looks up each widget in the prefab's
 * ReferenceCollector and attaches the click handlers. OnShow decides again on every opening
 * whether to show the trial gun, and loads that gun's model asynchronously into _modelCache.
 * OnClose destroys the model. Each navigation handler follows the same order: close this view,
 * open the target view, pulse the matching top-bar button if the main interface view exists, then
 * log the click under its own event name.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// Passes the view's UIInfo and root GameObject to UIViewBase.Awake, which is what later
    /// triggers OnLoadingFinish and OnShow.
    /// </summary>
    [ObjectSystem]
    public class UICultureJumpViewAwakeSystem : AwakeSystem<UICultureJumpView, UIInfo, GameObject>
    {
        public override void Awake(UICultureJumpView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UICultureJumpView : UIViewBase
    {

        private UIButton _bgButton;
        private UIButton _upgradeCharacterButton;
        private UIButton _upgradeTeammatesButton;
        private UIButton _goStoreButton;
        private UIButton _upgradeWeaponButton;
        
        /// <summary>
        /// Container for the trial offer. Its active state is the switch that shows or hides the
        /// whole trial gun section.
        /// </summary>
        private GameObject _tryGunObj;
        private UIButton _tryGunBtn;
        private GameObject _tryGunModelRoot;
        /// <summary>
        /// Holds the instantiated trial gun model so OnClose can destroy it. Without this field the
        /// model would stay under _tryGunModelRoot.
        /// </summary>
        private GameObject _modelCache;
        private UIText _gunName;

        public static void ShowCultureJumpView()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICultureJumpView>();
        }
        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            // Every key must match an entry in the prefab's ReferenceCollector exactly, including
            // the spelling UpgradeCharaterButton.
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _bgButton = rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            _upgradeCharacterButton = rc.Get<GameObject>("UpgradeCharaterButton").GetComponent<UIButton>();
            _upgradeTeammatesButton = rc.Get<GameObject>("UpgradeTeammatesButton").GetComponent<UIButton>();
            _goStoreButton = rc.Get<GameObject>("GoStoreButton").GetComponent<UIButton>();
            _upgradeWeaponButton = rc.Get<GameObject>("UpgradeWeaponButton").GetComponent<UIButton>();

            _tryGunObj = rc.Get<GameObject>("TryGunObj");
            _tryGunBtn = _tryGunObj.GetComponent<UIButton>();
            _tryGunModelRoot = rc.Get<GameObject>("GunModel");
            _gunName = rc.Get<GameObject>("GunName").GetComponent<UIText>();

            _bgButton.onClick.Add(OnBgButtonClicked);
            _upgradeCharacterButton.onClick.Add(OnUpgradeCharacterClicked);
            _upgradeTeammatesButton.onClick.Add(OnUpgradeTeammatesClicked);
            _goStoreButton.onClick.Add(OnGoStoreClicked);
            _upgradeWeaponButton.onClick.Add(OnUpgradeWeaponClicked);
            
            _tryGunBtn.onClick.Add(OnEquipTryGun);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The trial offer is rebuilt each time the view is shown, so a different random gun
            // can appear on each opening.
            InitTryGunModel();
        }

        private void InitTryGunModel()
        {
            // The random config is fetched before the eligibility check. Either a false
            // CheckCanTryGun or a null config hides the trial section.
            GunLevelConfig tryGunConfig = Game.AdTryGunMgr.GetRandomConfig();
            bool isShowTryGun = Game.AdTryGunMgr.CheckCanTryGun() && tryGunConfig != null;
            _tryGunObj.SetActiveSafe(isShowTryGun);
            if (isShowTryGun)
            {
                var gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(tryGunConfig.GunTid);
                _gunName.text = G.R(gunBodyConfig.Name);
                // The callback may run after the view has changed. A null model hides the trial
                // section. A root that Unity already treats as destroyed (== null) means the view
                // is gone, so the new model is destroyed instead of being attached.
                GunFactory.LoadUIModel(_tryGunModelRoot.transform, tryGunConfig.GunTid, (o) =>
                {
                    if (o == null)
                    {
                        _tryGunObj.SetActiveSafe(false);
                        return;
                    }

                    if (_tryGunModelRoot == null)
                    {
                        _tryGunObj.SetActiveSafe(false);
                        GameObject.Destroy(o);
                        return;
                    }

                    _modelCache = o;
                    // GunBodyConfig.Position is read as x, y, z, so it needs at least three
                    // entries.
                    _modelCache.transform.localPosition = new Vector3(gunBodyConfig.Position[0], gunBodyConfig.Position[1], gunBodyConfig.Position[2]);
                    _modelCache.transform.localScale = Vector3.one;
                    _modelCache.transform.localRotation = Quaternion.identity;
                    // Moves the model onto the UI layer after its transform has been reset under
                    // the root.
                    GameObjectUtility.SetLayer(_modelCache.transform, (int) LayerEnum.UI);
                }, true);
            }
        }

        protected override void OnClose()
        {
            // Unity's bool conversion of an Object is false for both null and destroyed objects.
            // So this check covers a view that closes before any model loaded.
            if (_modelCache)
            {
                GameObject.Destroy(_modelCache);
            }
            base.OnClose();
        }

        private void OnBgButtonClicked()
        {
            // Only dismissing through the background clears the trial gun config. The navigation
            // buttons leave it in place.
            Game.AdTryGunMgr.ClearTryGunConfig();
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
        }

        private void OnUpgradeCharacterClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersView>((view)=>view.Init(false,false));
            // TryGetSingleView returns the open top bar, if any. When it is not open, the button
            // animation is skipped and navigation still happens.
            UIMainInterfaceTopView mainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
            if (mainView != null)
            {
                mainView.PlayButtonAni(ButtonType.Character);
            }
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.CultureJump_RoseCharacter.ToString());
        }

        private void OnUpgradeTeammatesClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesView>();
            UIMainInterfaceTopView mainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
            if (mainView != null)
            {
                mainView.PlayButtonAni(ButtonType.Teammates);
            }
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.CultureJump_RoseTeamer.ToString());
        }

       /// <summary>
        /// 去商店看看（金钱不够时的按钮）
        /// </summary>
        private void OnGoStoreClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIStoreView>();
            UIMainInterfaceTopView mainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
            if (mainView != null)
            {
                mainView.PlayButtonAni(ButtonType.Store);
            }
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.CultureJump_RoseStore.ToString());
        }

       /// <summary>
       /// 去枪械库革修炼武器
       /// </summary>
        private void OnUpgradeWeaponClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIWeaponsLibraryView>((view) => view.ByGunIdInitGunItems());

            UIMainInterfaceTopView mainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
            if (mainView != null)
            {
                // Pulses the Character top-bar button, the same one the upgrade-character path
                // uses.
                mainView.PlayButtonAni(ButtonType.Character);
            }
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.CultureJump_RoseGun.ToString());
        }

        private void OnEquipTryGun()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
            // Existing ad callbacks are cleared and Game.OnAdCallBack is set before the reward ad
            // is requested. This way the equip action is already registered when the ad system
            // invokes the callback.
            AdMgr.ClearAdsCallBack();
            Game.OnAdCallBack = () =>
            {
                Game.AdTryGunMgr.EquipTryGun();
            };
            
            AdMgr.RewardShow("TryGun","试玩枪械",10,"试玩");
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.CultureJump_TryGun.ToString());
        }
    }
}
