/*
 * Shows a list of super weapon entries, one per SuperSkillConfig, followed by a trailing
 * placeholder entry. An awake system forwards creation to Awake. When loading finishes, the bind
 * is created if absent and initialized from the ReferenceCollector, and the entries are
 * instantiated from a template under Content. Each show only re-attaches the close handler, which
 * hands the view back to the UI manager.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [ObjectSystem]
    public class UISuperWeaponViewAwakeSystem : AwakeSystem<UISuperWeaponView,UIInfo,GameObject>
    {
        public override void Awake(UISuperWeaponView self,UIInfo info,GameObject gameObject)
        {
            self.Awake(info,gameObject);
        }
    }

    [HideInHierarchy]
    public class UISuperWeaponView : UIViewBase
    {
        private UISuperWeaponViewBind _bind;
        private List<UISuperWeaponItem> _superWeaponItemList = new List<UISuperWeaponItem>();
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector referenceCollector = GameObject.GetComponent<ReferenceCollector>();
            // An existing bind is reused and initialized again with the current collector.
            if (_bind == null)
            {
                _bind = new UISuperWeaponViewBind();
            }
            _bind.Init(referenceCollector);
            
            InitWeaponItems();
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            Init();
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }

        /// <summary>
        /// This runs on every show, so the close handler is cleared before it is added again.
        /// </summary>
        private void Init()
        {
            _bind.CloseButton.onClick.RemoveAllListeners();
            ActionHelper.Add(_bind.CloseButton.onClick, OnCloseButtonClicked);
        }

        private void OnCloseButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UISuperWeaponView>(this);
        }

        private void InitWeaponItems()
        {
            int superWeaponCount = ConfigUtility.TryGetCount<SuperSkillConfig>();
            var allSuperWeapons = ConfigUtility.GetAll<SuperSkillConfig>();
            // Each config gets a fresh, activated copy of the SuperWeaponItem template parented to
            // Content. The copy is wrapped together with its own ReferenceCollector and the
            // config.
            for (int i = 0; i < allSuperWeapons.Length; i++)
            {
                SuperSkillConfig config =(SuperSkillConfig)allSuperWeapons[i]; 
                GameObject itemGo = UnityEngine.Object.Instantiate(_bind.SuperWeaponItem,_bind.Content.transform);
                itemGo.SetActive(true);
                ReferenceCollector itemCollector = itemGo.GetComponent<ReferenceCollector>(); 
                UISuperWeaponItem superWeaponItem = new UISuperWeaponItem(itemCollector, config);
                _superWeaponItemList.Add(superWeaponItem);
            }

            //占位
            GameObject itemGoLast = UnityEngine.Object.Instantiate(_bind.SuperWeaponItem,_bind.Content.transform);
            // The placeholder copy gets a null config and is shown through ShowLastItem instead.
            // It is not kept in _superWeaponItemList.
            itemGoLast.SetActive(true);
            ReferenceCollector itemCollectorLast = itemGoLast.GetComponent<ReferenceCollector>();
            UISuperWeaponItem superWeaponItemLast = new UISuperWeaponItem(itemCollectorLast, null);
            superWeaponItemLast.ShowLastItem();
        }
    }
}
