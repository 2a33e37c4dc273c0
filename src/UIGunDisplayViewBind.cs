/*
 * Binds the gun display view at construction: a close button, the gun's name and image, and four
 * slider-and-text pairs for attack, range, fire rate and clip count. The class only stores
 * references.
 */
namespace ETHotfix
{
    using ETModel;
    using UnityEngine.UI;

    public class UIGunDisplayViewBind
    {
        /// <summary>
        /// Kept so that the public Init can re-read every reference from the same collector.
        /// </summary>
        private ReferenceCollector _rc;

        public UIButton CloseButton;
        
        public UIText GunName;
        public UIImage GunImage;

        //猎人枪械信息
        public Slider GunAttackPro;
        public Slider RangePro;
        public Slider FireRatePro;
        public Slider ClipCountPro;
        public UIText GunAttackText;
        public UIText RangeText;
        public UIText FireRateText;
        public UIText ClipCountText;
        
        public UIGunDisplayViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            
            Init();
        }

        public void Init()
        {
            // The close control is the UIButton on the "Bg" object, not on an object named
            // CloseButton.
            CloseButton = _rc.Get<UnityEngine.GameObject>("Bg").GetComponent<UIButton>();
            GunName = _rc.Get<UnityEngine.GameObject>("GunName").GetComponent<UIText>();
            GunImage = _rc.Get<UnityEngine.GameObject>("GunImage").GetComponent<UIImage>();
            
            // GameObject is fully qualified because only UnityEngine.UI is imported here.
            GunAttackPro = _rc.Get<UnityEngine.GameObject>("GunAttackPro").GetComponent<Slider>();
            RangePro = _rc.Get<UnityEngine.GameObject>("RangePro").GetComponent<Slider>();
            FireRatePro = _rc.Get<UnityEngine.GameObject>("FireRatePro").GetComponent<Slider>();
            ClipCountPro = _rc.Get<UnityEngine.GameObject>("ClipCountPro").GetComponent<Slider>();
            
            // Each text matches the slider of the same prefix above.
            GunAttackText = _rc.Get<UnityEngine.GameObject>("GunAttackText").GetComponent<UIText>();
            RangeText = _rc.Get<UnityEngine.GameObject>("RangeText").GetComponent<UIText>();
            FireRateText = _rc.Get<UnityEngine.GameObject>("FireRateText").GetComponent<UIText>();
            ClipCountText = _rc.Get<UnityEngine.GameObject>("ClipCountText").GetComponent<UIText>();
        }
    }
}
