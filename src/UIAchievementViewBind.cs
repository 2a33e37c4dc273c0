/*
 * Looks up the achievement view's Content transform, Item object and CloseButton from a
 * ReferenceCollector as soon as it is constructed.
 */
namespace ETHotfix
{
    using UnityEngine;
    using ETModel;
    
	public class UIAchievementViewBind
    {
        private ReferenceCollector _rc;

        public Transform Content;
        public GameObject Item;
        public UIButton CloseButton;
        
        public UIAchievementViewBind(ReferenceCollector referenceCollector)
        {
            _rc = referenceCollector;
            
            Init();
        }

        /// <summary>
        /// Init is public, so calling it again re-reads all three references from the stored
        /// collector.
        /// </summary>
        public void Init()
        {
                    Content = _rc.Get<GameObject>("Content").transform;
        Item = _rc.Get<GameObject>("Item");
        CloseButton = _rc.Get<GameObject>("CloseButton").GetComponent<UIButton>();
        }
    }
}
