/*
 * Shows one achievement per category in a list. For each of seven achievement types it picks the
 * config the player should see next, based on how many are claimed, then orders the picks with
 * done ones first and binds a row to each. The public InitData does the building; showing the view
 * runs only an empty Init. Row GameObjects under Content are reused by position and extra ones
 * instantiated, with all old rows hidden first. Closing deactivates the view and raises
 * UpdateRedPoint.
 */
using ETModel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// Awake system that forwards the UI info and the instantiated GameObject to the view's Awake.
    /// </summary>
    [ObjectSystem]
    public class UIAchievementViewAwakeSystem : AwakeSystem<UIAchievementView, UIInfo, GameObject>
    {
        public override void Awake(UIAchievementView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIAchievementView : UIViewBase
    {
        private UIAchievementViewBind _bind;

        /// <summary>
        /// Rows and their wrappers from the last InitData, kept in the same order;
        /// SetAchievementGetState searches the wrappers.
        /// </summary>
        private List<GameObject> _itemsList = new List<GameObject>();
        private List<UIAchievementItem> _itemsDataList = new List<UIAchievementItem>();
        /// <summary>
        /// Callback raised on every close; it may be left null.
        /// </summary>
        public Action UpdateRedPoint;
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UIAchievementViewBind(rc); 
            }
            // Listeners are cleared before adding, so repeated loads do not stack close handlers.
            _bind.CloseButton.onClick.RemoveAllListeners();
            ActionHelper.Add(_bind.CloseButton.onClick, new Action(OnCloseButtonClicked));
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
            UpdateRedPoint?.Invoke();
        }

        private void Init()
        {
           
        }

        public void InitData()
        {
            // Hides every existing row, so rows beyond the new list length stay hidden.
            HideItems();
            var datas = GetAchievementsSortDatas();
            var list = Sort(datas);
            _itemsList.Clear();
            _itemsDataList.Clear(); 
            // i and itemIndex always advance together, so entry i binds the i-th child of Content.
            // A new row is cloned only when Content has no child at that position yet.
            for (int i = 0, itemIndex = 0; i < list.Count;)
            {
                GameObject uiItem;

                if (itemIndex < _bind.Content.childCount)
                {
                    uiItem = _bind.Content.GetChild(itemIndex).gameObject;
                }
                else
                {
                    uiItem = UnityEngine.Object.Instantiate(_bind.Item);
                    uiItem.transform.SetParent(_bind.Content, false);
                }
                uiItem.SetActive(true);
                // Each row gets a new wrapper built from its ReferenceCollector and its config.
                UIAchievementItem uiItemData  = new UIAchievementItem(uiItem.GetComponent<ReferenceCollector>(), list[i]);
                uiItemData.InitData();
                _itemsList.Add(uiItem);
                _itemsDataList.Add(uiItemData);
                itemIndex++;
                i++;
            }
        }

        private List<AchievementConfig> GetAchievementsSortDatas()
        {
            // Claimed-state records shared by all seven type lookups.
            List<AchievementStateData> list = Game.AchievementDataMgr.GetDoneAchievements();
            List<AchievementConfig> datas = new List<AchievementConfig>();
            datas.Clear();
            // Types are added in a fixed order, and each call appends exactly one config, so the
            // result has seven entries.
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.Single), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.Continuity), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.Kill), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.Damage), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.Gold), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.ChapterStar), datas);
            AddAchievementDatas(list, GetAchiTypeDatas(EAchieveType.AccountLevelUp), datas);
            return datas;
        }

        /// <summary>
        /// Splits the list in two passes: configs reported done come first, then the rest, each
        /// group kept in input order. For example, [A not done, B done, C not done] becomes [B, A,
        /// C].
        /// </summary>
        private List<AchievementConfig> Sort( List<AchievementConfig> datas)
        {
            List<AchievementConfig> list = new List<AchievementConfig>();
            var doneAchievements = Game.AchievementDataMgr.GetDoneAchievements();
            for (int i = 0 ; i < datas.Count;i++)
            {
                if (Game.AchievementDataMgr.CheckAchievemetnDone((int)datas[i].Id))
                {
                    list.Add(datas[i]);
                }
            }

            for (int i = 0 ; i < datas.Count;i++)
            {
                if (!Game.AchievementDataMgr.CheckAchievemetnDone((int)datas[i].Id))
                {
                    list.Add(datas[i]);
                } 
                
            }
            return list;
        }
        
        private List<AchievementConfig> GetAchiTypeDatas(EAchieveType eAchieveType)
        {
            List<AchievementConfig> datas = new List<AchievementConfig>();
            datas.Clear();
            // Scans every achievement config and keeps those of the given type, in table order.
            IConfig[] configs = ConfigUtility.GetAll<AchievementConfig>();
            for (int i = 0; i < configs.Length; i++)
            {
                AchievementConfig item = configs[i] as AchievementConfig; 
                if ((int)eAchieveType == item.AchiType)
                {
                   datas.Add(item);
                }
            }
            return datas;
        }

        private void AddAchievementDatas(List<AchievementStateData> datas ,List<AchievementConfig> typeDataslist,List<AchievementConfig> sortDatasList)
        {
            // Appends the config at the position CheckAchieveGet returns. The type list must be
            // non-empty, or index 0 is out of range.
            sortDatasList.Add(typeDataslist[CheckAchieveGet(datas, typeDataslist)]);
        }

        private int CheckAchieveGet(List<AchievementStateData> datas ,List<AchievementConfig> typeDataslist)
        {
            // Counts the configs of this type that have a matching state record marked AchiGet,
            // caps the count at the last index, and uses it as a position. For example, three
            // configs with two claimed gives index 2, and all three claimed still gives 2. The
            // position comes from the count, not from which configs were claimed.
            int index = 0;
            for (int i = 0; i < typeDataslist.Count; i++)
            {
                for (int k = 0; k < datas.Count; k++)
                {
                    if ((int) typeDataslist[i].Id == datas[k].Tid)
                    {
                        if (datas[k].State == (int) AchievementState.AchiGet)
                        {
                            if (index < typeDataslist.Count - 1)
                            {
                                index++;
                            }
                        }
                    }
                }
            }
            return index;
        }
        public void SetAchievementGetState(int id)
        {
            // Updates every displayed wrapper whose Id matches; ids not currently shown are
            // ignored.
            for (int i = 0; i < _itemsDataList.Count; i++)
            {
                if (_itemsDataList[i].Id == id)
                {
                    _itemsDataList[i].SetAchievementState(AchievementState.AchiGet);
                }
            }
        }

        private void OnCloseButtonClicked()
        {
            // Closing goes through UIMgrComponent rather than deactivating the view directly.
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAchievementView>(this);
        }

        private void HideItems()
        {
            for (int i = 0; i < _bind.Content.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Content.GetChild(i).gameObject,false);
            }    
        }

    } 
}
