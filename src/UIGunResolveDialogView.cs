/*
 * A confirmation dialog for resolving a gun: it shows the part-type icon and resolve count from a
 * GunLevelConfig, and runs a caller-supplied action only when Yes is pressed. InitUI binds the
 * widgets once loading finishes, so InitData must be called after that. Background, No and Yes all
 * end in Close, which closes the view and hides its object.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// Forwards the ET framework's Awake, with the view's UIInfo and GameObject, to
    /// UIViewBase.Awake.
    /// </summary>
    [ObjectSystem]
    public class UIGunResolveDialogViewAwakeSystem: AwakeSystem<UIGunResolveDialogView, UIInfo, GameObject>
    {
        public override void Awake(UIGunResolveDialogView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }
    
    [HideInHierarchy]
    public class UIGunResolveDialogView: UIViewBase
    {
        private UIButton _bgButton;
        
        private UIImage _partsTypeImage;
        private UIText _countText;

        private UIButton _noButton;
        private UIButton _yesButton;

        /// <summary>
        /// Stored by InitData and replaced on each call; a null action is allowed because
        /// OnYesButton invokes it with ?.
        /// </summary>
        private System.Action _resolveAction;
        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            InitUI();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        private void InitUI()
        {
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _bgButton = rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            _partsTypeImage = rc.Get<GameObject>("PartsTypeImage").GetComponent<UIImage>();
            _countText = rc.Get<GameObject>("CountText").GetComponent<UIText>();
            _noButton = rc.Get<GameObject>("NoButton").GetComponent<UIButton>();
            _yesButton = rc.Get<GameObject>("YesButton").GetComponent<UIButton>();
            
            ActionHelper.Add(_bgButton.onClick, OnBgButton);
            ActionHelper.Add(_noButton.onClick, OnNoButton);
            ActionHelper.Add(_yesButton.onClick, OnYesButton);
        }
        
        public void InitData(GunLevelConfig config, System.Action resolveAction)
        {
            // The icon comes from the gun's battle config: its ShowGunType indexes
            // UIUtility.GunType to pick the sprite in the gun atlas.
            var gunCfg = ConfigUtility.TryGet<GunBattleConfig>(config.GunTid);
            UIUtility.SetSprite(_partsTypeImage, EImagePath.GunAtlas, UIUtility.GunType[gunCfg.ShowGunType]);
            // For example, a ResolveCount of 3 shows "X 3".
            _countText.text = $"X {config.ResolveCount}";
            _resolveAction = resolveAction;
        }

        private void OnBgButton()
        {
            Close();
        }
        
        private void OnNoButton()
        {
            Close();
        }

        private void OnYesButton()
        {
            // The action runs before the dialog closes. Bg and No close without running it.
            _resolveAction?.Invoke();
            Close();
        }

        private void Close()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIGunResolveDialogView>(this);
            // There is no OnClose override here, so Close deactivates the object itself.
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }
    }
}
