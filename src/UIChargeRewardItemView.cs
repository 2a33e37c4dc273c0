/*
 * Pops up a reward display for one item or for several items. Content depends on each item's type:
 * teamer items show a 3D character model, weapon parts load a gun model asynchronously into Slot,
 * and all other items clone the Item template. The static Show overloads open the view through
 * UIMgrComponent and fill it in the open callback. Content is cleared before each fill and again
 * on the background close. Closing also lets the UI manager try its auto-resolve step.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UIChargeRewardItemView : UIViewBase
    {
        public UIChargeRewardItemView() { }

        private UICommonRewardItemViewBind _bind;

        private Vector3 _srcScale;
        private Transform _updateTransform;
        private bool _updateFinish = true;
        private bool _beginScale;
        private const float _scaleTime = 0.5f;
        private const float _scalePre = 2f;

        private float _speed = 3;

        private int _itemId;

        private UICharacterModelMgr.ModeParameter modeParameter;

        /// <summary>
        /// Opens the view and fills it with one item id and its count.
        /// </summary>
        public static void Show(int itemId, int itemCount)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIChargeRewardItemView>((view)=>
            {
                view.Init(itemId,itemCount);
            });
        }

        /// <summary>
        /// 发放多个物品
        /// </summary>
        /// <param name="items"></param>
        public static void Show(int[] items)
        {
            // items is a flat list of id and count pairs, such as {id1, count1, id2, count2}, so
            // its length must be even.
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIChargeRewardItemView>((view) =>
            {
                view.Init(items);
            });
        }

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _bind = new UICommonRewardItemViewBind();
            _bind.Init(rc);
            _bind.Bg.onClick.RemoveAllListeners();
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
            Game.Sound.PlayUiAudioOneShot(1012);
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObject.SetActiveSafe(false);
            Game.Scene.GetComponent<UIMgrComponent>().OnTryShowAutoResolve();
        }

        private void InitCharacterParent(int id)
        {
            // Resolves the teamer item to a creature id and builds model parameters at a fixed
            // position with a 180 degree Y turn, a scale of 250 and the UI layer.
            int creatureId = GetCreatureConfig(id);
            Transform parent = _bind.Model.transform;
            Vector3 globalPos = GetCharacterPosition(creatureId);
            Vector3 globalRot = new Vector3(0, 180f, 0);
            Vector3 scale = new Vector3(250, 250, 250);
            int layer = (int)LayerEnum.UI;

            modeParameter = new UICharacterModelMgr.ModeParameter(creatureId, parent, globalPos, globalRot, scale, layer);
        }

        /// <summary>
        /// Finds the first TeamerLevelConfig whose TeamerID equals the item's SubType and returns
        /// its CreatureID, or -1 if none match.
        /// </summary>
        private int GetCreatureConfig(int id)
        {
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(id);
            var teamerConfigs = ConfigUtility.GetAll<TeamerLevelConfig>();
            TeamerLevelConfig itemConfig;
            for (int i = 0; i < teamerConfigs.Length; i++)
            {
                itemConfig = teamerConfigs[i] as TeamerLevelConfig;
                if (itemConfig.TeamerID == config.SubType)
                {
                    return itemConfig.CreatureID;
                }
            }
            return -1;
        }

        private Vector3 GetCharacterPosition(int tid)
        {
            // Returns the same position for every tid.
            return new Vector3(0, -145f, -120);
        }

        private void Init(int itemId, int itemCount)
        {
            ClearSlot();
            _updateTransform = null;
            _beginScale = false;
            _updateFinish = false;
            InitItemData(itemId, itemCount, 0);
        }

        private void InitItemData(int itemId, int itemCount, int rewardIndex)
        {
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(itemId);
            // Only the first reward (rewardIndex 0) sets the title, the slot name and the
            // description, so in a multi-item popup the header describes the first pair.
            if (rewardIndex == 0)
            {
                _bind.Title.text = G.R(config.Name);
                _bind.SlotName.text = "";
                _bind.ItemDesc.text = G.R(config.Desc);
            }

            if (config.Type == (int)GlobalConfig.ItemType.Teamer)
            {
                InitCharacterParent((int)config.Id);
                UICharacterModelMgr.GetInstance().CreateCharacterModel(modeParameter, null);
            }
            else if (config.Type == (int)GlobalConfig.ItemType.WeaponParts)
            {
                GunBodyConfig gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(config.SubType);
                // The gun model loads asynchronously. If the view's GameObject is gone by the time
                // it arrives, the slot is emptied and the loaded object destroyed instead of being
                // placed.
                ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(config.Model, (itemObj) =>
                 {
                     if (this.GameObject == null)
                     {
                         GameObjectUtility.DestroyAllChild(_bind.Slot, null);
                         UnityEngine.Object.Destroy(itemObj);
                         return;
                     }
                     // Instantiated under Slot, after which the local position from GunBodyConfig,
                     // unit scale, identity rotation and the UI layer are applied.
                     GameObject itemGo = UnityEngine.Object.Instantiate(itemObj, _bind.Slot.transform, true) as GameObject;
                     itemGo.transform.localPosition = new Vector3(gunBodyConfig.Position[0], gunBodyConfig.Position[1], gunBodyConfig.Position[2]);
                     itemGo.transform.localScale = Vector3.one;
                     itemGo.transform.localRotation = Quaternion.identity;
                     GameObjectUtility.SetLayer(itemGo.transform, (int)ETModel.LayerEnum.UI);

                     // Shrinks to a tenth of its size, then ScaleEffect.SetScale is called with
                     // 0.3 and Vector3.one as the target.
                     itemGo.transform.localScale = itemGo.transform.localScale * 0.1f;
                     ScaleEffect.SetScale(itemGo, 0.3f, Vector3.one);
                 });
            }
            else
            {
                GameObject go;
                // The first reward goes to ItemSlot and later ones to Rewards. Example: {a, 1, b,
                // 2} puts a in ItemSlot (index 0) and b in Rewards (index 2).
                if (rewardIndex <= 0)
                {
                    go = UnityEngine.Object.Instantiate(_bind.Item, _bind.ItemSlot.transform, false);
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(_bind.Item, _bind.Rewards.transform, false);
                }

                UIItemBind bind = new UIItemBind(go.GetComponent<ReferenceCollector>());
                bind.SetItem(itemId, itemCount);
                go.SetActiveSafe(true);

                go.transform.localScale = go.transform.localScale * 0.1f;
                ScaleEffect.SetScale(go, 0.3f, Vector3.one);
            }

            // Overwritten on every call, so after several items the Go button state and its target
            // follow the last pair.
            _itemId = itemId;
            _bind.GoButton.gameObject.SetActiveSafe(config.Type == (int)GlobalConfig.ItemType.WeaponParts);
        }

        private void OnCloseButtonClicked()
        {
            // Hides reward items, then destroys the slot contents before closing, so a reopen
            // starts empty.
            HideRewardsItems();
            ClearSlot();
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
        }

        private void OnGoButtonClicked()
        {
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(_itemId);
            // Only weapon-part items act: this view and all other views are closed, the weapons
            // library opens filtered to the part's gun type and id, and the main top view, if
            // open, plays the character button animation.
            if (config.Type == (int)GlobalConfig.ItemType.WeaponParts)
            {
                this.OnCloseButtonClicked();

                Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
                GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(config.SubType);
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIWeaponsLibraryView>((view)=> view.InitGunItems((ShowGunType)gunBattleConfig.ShowGunType, (int)gunBattleConfig.Id));

                UIMainInterfaceTopView mainView = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceTopView>() as UIMainInterfaceTopView;
                if (mainView != null)
                {
                    mainView.PlayButtonAni(ButtonType.Character);
                }
            }
        }

        private void HideRewardsItems()
        {
            for (int i = 0; i < _bind.Rewards.transform.childCount; i++)
            {
                _bind.Rewards.transform.GetChild(i).gameObject.SetActiveSafe(false);
            }
        }

        private void Init(int[] items)
        {
            ClearSlot();
            // Steps by two, reading id at index and count at index + 1, and passes the even index
            // as rewardIndex.
            for (int index = 0; index < items.Length; index += 2)
            {
                InitItemData(items[index], items[index + 1], index);
            }
        }


        private void ClearSlot()
        {
            // Destroys every child of the model, gun slot, rewards and single-item containers.
            GameObjectUtility.DestroyAllChild(_bind.Model.gameObject, null);
            GameObjectUtility.DestroyAllChild(_bind.Slot, null);
            GameObjectUtility.DestroyAllChild(_bind.Rewards, null);
            GameObjectUtility.DestroyAllChild(_bind.ItemSlot, null);
        }
    }
}
