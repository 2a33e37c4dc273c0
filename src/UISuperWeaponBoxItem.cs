/*
 * Binds one filled slot of the super weapon box. The constructor looks up the slot's widgets,
 * takes Index from the SuperSkillConfig id and wires the explain and close buttons. InitData then
 * shows the skill icon, hides the explain button and shows the close button. Closing hides the
 * slot's own game object, which UISuperWeaponItem treats as a free slot it can reuse.
 * UISuperWeaponBoxItemBind only caches the icon, count and three slot references, with no
 * listeners and no data.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    public class UISuperWeaponBoxItem 
    {
        public int Index;
        
        private ReferenceCollector _rc;
        private SuperSkillConfig _superSkillConfig;
        
        public UIImage IconImgae;
        public UIButton ExplainButton;
        public GameObject IconLeftDown;
        public UIText CountText;
        public Transform BoxItem0;
        public Transform BoxItem1;
        public Transform BoxItem2;
        public UIButton CloseButton;

        /// <summary>
        /// config must be non-null, because Init reads its Id before anything else.
        /// </summary>
        public UISuperWeaponBoxItem(ReferenceCollector referenceCollector, SuperSkillConfig config)
        {
            _rc = referenceCollector;
            _superSkillConfig = config;
            Init();
        }
        
        private void Init()
        {
            Index = (int)_superSkillConfig.Id;
            IconImgae = _rc.Get<GameObject>("IconImgae").GetComponent<UIImage>();
            ExplainButton = _rc.Get<GameObject>("ExplainButton").GetComponent<UIButton>();
            IconLeftDown = _rc.Get<GameObject>("IconLeftDown");
            CountText = _rc.Get<GameObject>("CountText").GetComponent<UIText>();
            BoxItem0 = _rc.Get<GameObject>("BoxItem0").transform;
            BoxItem1 = _rc.Get<GameObject>("BoxItem1").transform;
            BoxItem2 = _rc.Get<GameObject>("BoxItem2").transform;
            CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
            // A reused box is bound again, so the old item's listeners are cleared first.
            ExplainButton.onClick.RemoveAllListeners();
            CloseButton.onClick.RemoveAllListeners();
            ExplainButton.onClick.Add(OnExplainButtonClicked);
            CloseButton.onClick.Add(OnCloseButtonClicked);
        }

        public void InitData()
        {
            UIUtility.SetSprite(IconImgae, EImagePath.UI_ICON, _superSkillConfig.Icon, true);
            ExplainButton.gameObject.SetActiveSafe(false);
            CloseButton.gameObject.SetActiveSafe(true);
            
        }
        
        private void OnExplainButtonClicked()
        {
            Debug.Log("OnExplainButtonClicked");
        }

        private void OnCloseButtonClicked()
        {
            // Hides the object the collector sits on, which is the whole box;
            // UISuperWeaponItem.EmptyBoxIndex then counts that slot as free and reactivates the
            // box on the next pick.
            _rc.gameObject.SetActiveSafe(false);
        }
    }

    public class UISuperWeaponBoxItemBind
    {
        public UIImage IconImgae;
        public UIText CountText;
        public Transform BoxItem0;
        public Transform BoxItem1;
        public Transform BoxItem2;

        /// <summary>
        /// Only reads references; all fields stay null until this runs.
        /// </summary>
        public void Init(ReferenceCollector referenceCollector)
        {
            IconImgae = referenceCollector.Get<GameObject>("IconImgae").GetComponent<UIImage>();
            CountText = referenceCollector.Get<GameObject>("CountText").GetComponent<UIText>();
            BoxItem0 = referenceCollector.Get<GameObject>("BoxItem0").transform;
            BoxItem1 = referenceCollector.Get<GameObject>("BoxItem1").transform;
            BoxItem2 = referenceCollector.Get<GameObject>("BoxItem2").transform;
        }
    }
}
