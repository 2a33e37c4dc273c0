/*
 * Shows a reward popup for one item, or for a list of item and count pairs. Both Show overloads
 * ask the UI manager to open the view and then call an Init overload, which empties the 3D slot
 * and runs InitItemData once per pair. Gun-body items load a model into the slot asynchronously;
 * other items fill reused or cloned cells under the Rewards container. The Go button appears only
 * when the last drawn item is a gun body, and it leads to the weapons library. Closing hides the
 * reward cells, empties the slot and calls the UI manager's OnTryShowAutoResolve.
 */
using ETModel;
using UnityEngine;
using DG.Tweening;

namespace ETHotfix
{
    /// <summary>
    ///  热更层UIAdRewardItemView对应脚本
    /// </summary>
    [ObjectSystem]
    public class UIAdRewardItemViewAwakeSystem: AwakeSystem<UIAdRewardItemView, UIInfo, GameObject>
    {
        public override void Awake(UIAdRewardItemView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIAdRewardItemView : UIViewBase
    {
        private UIAdRewardItemViewBind _bind;
        private int _itemId;

        public static void Show(int itemId,int itemCount)
        {
            // Init runs inside the show callback because it needs this view instance and its _bind
            // fields.
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAdRewardItemView>
            (
                (UIAdRewardItemView view) => { view.Init(itemId, itemCount); }
            );
        }
        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _bind = new UIAdRewardItemViewBind();
            _bind.Init(rc);

            //点击事件处理示例
            _bind.Bg.onClick.RemoveAllListeners();
            // Old listeners are removed before adding, so a view that loads again does not stack
            // duplicate handlers; the background acts as the close control.
            _bind.Bg.onClick.Add(OnCloseButtonClicked);
            _bind.GoButton.onClick.RemoveAllListeners();
            _bind.GoButton.onClick.Add(OnGoButtonClicked);
        }
        
        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void ShowSound()
        {
           ETModel.Game.Sound.PlayUiAudioOneShot(1012);
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject,false);
            ETModel.Game.Scene.GetComponent<ETModel.UIMgrComponent>().OnTryShowAutoResolve();
        }

        private void Init(int itemId, int itemCount)
        {
            // Removes any model left in the slot by an earlier show before the single item is
            // drawn as reward index 0.
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            InitItemData(itemId, itemCount, 0);
        }

        private void InitItemData(int itemId, int itemCount, int rewardIndex)
        {
            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(itemId);
            // Only the first reward writes the title and description, so with several pairs the
            // text describes the first item.
            if (rewardIndex == 0)
            {
                _bind.Title.text = G.R(itemConfig.Name);
                _bind.SlotName.text = "";
                _bind.ItemDesc.text = G.R(itemConfig.Desc);
            }

            GameObject ins;
            // Gun bodies get a 3D model in the slot; every other type gets a cell in the Rewards
            // list.
            if (itemConfig.Type == (int) ItemType.GunBody)
            {
                GunBodyConfig bodyConfig = ConfigUtility.TryGet<GunBodyConfig>(itemConfig.SubType);
                ETModel.Game.Scene.GetComponent<ETModel.ResourcesComponent>().GetAsset(itemConfig.Model, (itemObj) =>
                    {
                        // The model arrives asynchronously; if the view's GameObject is gone by
                        // then, the slot children and the loaded object are destroyed and nothing
                        // is placed.
                        if (GameObject == null)
                        {
                            GameObjectUtility.DestroyAllChild(_bind.Slot);
                            UnityEngine.Object.Destroy(itemObj);
                            return;
                        }

                        ins = UnityEngine.Object.Instantiate(itemObj, _bind.Slot.transform, true) as GameObject;
                        // GunBodyConfig.Position is read as x, y, z from its first three entries.
                        ins.transform.localPosition = new Vector3(bodyConfig.Position[0], bodyConfig.Position[1], bodyConfig.Position[2]);
                        ins.transform.localScale = Vector3.one;
                        ins.transform.localRotation = Quaternion.identity;
                        GameObjectUtility.SetLayer(ins.transform, (int)LayerEnum.UI);
                    }
                );
            }
            else
            {
                // Existing cells are reused by position, and a new one is cloned from the Item
                // template only past the end; with 2 cells and rewardIndex 2, a third cell is
                // created.
                if (rewardIndex < _bind.Rewards.transform.childCount)
                {
                    ins = _bind.Rewards.transform.GetChild(rewardIndex).gameObject;
                }
                else
                {
                    ins = UnityEngine.Object.Instantiate(_bind.Item, _bind.Rewards.transform) as GameObject;
                }
                
                UIRewardItemBind rewardItemBind =  new UIRewardItemBind(ins.GetComponent<ReferenceCollector>());
                rewardItemBind.SetItem(itemId, itemCount);
                GameObjectUtility.SetActiveSafe(ins,true);
            }

            // Both _itemId and the Go button state are overwritten for each pair, so after a list
            // the last pair decides them.
            _itemId = itemId;
            GameObjectUtility.SetActiveSafe(_bind.GoButton.gameObject,itemConfig.Type == (int)ItemType.GunBody);
        }
        
        private void OnCloseButtonClicked()
        {
            // Cells are hidden rather than destroyed, so InitItemData can reuse them on the next
            // show.
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIAdRewardItemView>(this);
        }
        
        private void OnGoButtonClicked()
        {
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(_itemId);
            if (config.Type == (int)ItemType.GunBody)
            {
                // This view closes first, then every view, before the weapons library opens on the
                // gun battle config named by the item's SubType.
                OnCloseButtonClicked();
                Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
                GunBattleConfig battleConfig = ConfigUtility.TryGet<GunBattleConfig>(config.SubType);
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIWeaponsLibraryView>(view => view.InitGunItems((ShowGunType)battleConfig.ShowGunType, (int) battleConfig.Id));
                var topView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
                // The top view may not be open; the character button animation plays only when it
                // is found.
                if (topView != null)
                {
                    topView.PlayButtonAni(ButtonType.Character);
                }
            }
        }
        
        private void HideRewardsItems()
        {
            for (int i = 0; i < _bind.Rewards.transform.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Rewards.transform.GetChild(i).gameObject,false);
            }
        }
        
        public static void Show(int[] items)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAdRewardItemView>
            (
                (UIAdRewardItemView view) => { view.Init(items); }
            );
        }

        private void Init(int[] items)
        {
            GameObjectUtility.DestroyAllChild(_bind.Slot);

            // Steps by 2 over the pairs; an odd length would read past the end.
            for (int i = 0; i < items.Length; i+=2)
            {
                // Pair number i/2 goes to cell i/2; for {5,1,7,3}, item 5 x1 fills cell 0 and item
                // 7 x3 fills cell 1.
                InitItemData(items[i], items[i+1], i / 2);
            }
        }
    }
}
