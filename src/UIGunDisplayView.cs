/*
 * Shows one gun's stats as four progress bars with numbers. Show opens the view and passes the gun
 * id to Init through the open callback. Init stores the id and fills the view from the first
 * primary GunLevelConfig whose GunTid matches. The bind is created once and reinitialized on each
 * load, and the close button closes the view.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine.UI;
    using UnityEngine;

    /// <summary>
    /// 枪械展示界面，点击模型查看枪械数值
    /// </summary>
    [ObjectSystem]
    public class UIGunDisplayViewAwakeSystem : AwakeSystem<UIGunDisplayView, UIInfo, GameObject>
    {
        public override void Awake(UIGunDisplayView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIGunDisplayView : UIViewBase
    {
        private UIGunDisplayViewBind _bind;
        private int _gunId;

        /// <summary>
        /// The full-bar value for each stat, in order: attack 200, range 20, fire rate 10 and clip
        /// size 150. A bar's fill is stat ÷ maximum; for example, attack 50 gives 0.25.
        /// </summary>
        private readonly float[] _length = { 200f, 20f, 10f, 150f };

        public static void Show(int gunId)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIGunDisplayView>(view =>
            {
                view.Init(gunId);
            });
        }

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var reference = this.GameObject.GetComponent<ReferenceCollector>();
            if (this._bind == null)
            {
                this._bind = new UIGunDisplayViewBind(reference);
            }
            this._bind.Init();

            // Cleared before adding, so repeated loads leave a single close handler.
            this._bind.CloseButton.onClick.RemoveAllListeners();
            this._bind.CloseButton.onClick.Add(this.OnBgButtonClicked);
        }

        protected override void OnShow()
        {
            base.OnShow();
            
        }

        protected override void OnClose()
        {
            base.OnClose();

            GameObjectUtility.SetActiveSafe(GameObject, false);
        }

        private void Init(int gunId)
        {
            this._gunId = gunId;
            this.InitGunData();
        }

        private void OnBgButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIGunDisplayView>(this);
        }

        private void InitGunData()
        {
            //由于枪械由通用模型枪械库和枪械主题皮肤组成，所以要根据枪械级别灵活分配枪械主题
            var gunLevelConfig = GetGunLevelConfig();
            int gunTid = gunLevelConfig.GunTid;
            var gunConfig = ConfigUtility.TryGet<GunBattleConfig>(gunTid);
            this._bind.GunName.text = G.R(gunConfig.Name);
            UIUtility.SetSprite(this._bind.GunImage, EImagePath.Atlas_GunIcon, gunConfig.Icon, true);
            // The attack bar and label use the second element of the Attack array.
            this._bind.GunAttackPro.value = gunLevelConfig.Attack[1] / this._length[0];   
            this._bind.GunAttackText.text = gunLevelConfig.Attack[1].ToString();
            this._bind.RangePro.value = gunLevelConfig.AtkDistance / this._length[1];
            this._bind.RangeText.text = gunLevelConfig.AtkDistance.ToString();
            this._bind.FireRatePro.value = gunLevelConfig.FireRate / this._length[2];
            this._bind.FireRateText.text = gunLevelConfig.FireRate.ToString();
            this._bind.ClipCountPro.value = gunLevelConfig.ClipCount / this._length[3];
            this._bind.ClipCountText.text = gunLevelConfig.ClipCount.ToString();
        }

        /// <summary>
        /// Returns the first primary level config whose GunTid equals _gunId, or null when none
        /// matches.
        /// </summary>
        private GunLevelConfig GetGunLevelConfig()
        {
            var gunLevelConfigs = Game.GunCultivateMgr.GetPrimaryGunLevelConfigs();
            for (int i = 0; i < gunLevelConfigs.Length; i++)
            {
                if(gunLevelConfigs[i].GunTid == _gunId )
                {
                    return gunLevelConfigs[i];
                }
            }

            return null;
        }

    }
}
