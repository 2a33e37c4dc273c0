/*
 * A popup that shows one or several reward items with a grow-in animation. The static Show
 * overloads open the view and pass item ids and counts to Init. InitItemData then does one of two
 * things. For a weapon part, it loads the item's model into Slot asynchronously. For any other
 * item, it fills a reused or newly cloned child under Rewards. Both paths call OnBeginScale, which
 * shrinks the chosen transform to a tenth of its target. Each frame, Update grows it back, then
 * reveals the title, name and description and re-enables the background. The Go button appears
 * only for weapon parts and jumps to the weapon library.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
	[ObjectSystem]
	public class UICommonRewardItemViewAwakeSystem : AwakeSystem<UICommonRewardItemView, UIInfo,GameObject>
	{
		public override void Awake(UICommonRewardItemView self, UIInfo info, GameObject gameObject)
		{
			self.Awake(info, gameObject);
		}
	}

    /// <summary>
    /// This update system is needed because the grow-in animation advances frame by frame in
    /// Update.
    /// </summary>
    [ObjectSystem]
    public class UICommonRewardItemViewUpdateSystem : UpdateSystem<UICommonRewardItemView>
    {
        public override void Update(UICommonRewardItemView self)
        {
            self.Update();
        }
    }

    [HideInHierarchy]
    public class UICommonRewardItemView : UIViewBase
    {
        public UICommonRewardItemView() { }

        private UICommonRewardItemViewBind _bind;

        private Vector3 _srcScale;
        private Transform _updateTransform;
        /// <summary>
        /// While true, ScaleUpdate does nothing. An animation runs only when _beginScale is true
        /// and this is false.
        /// </summary>
        private bool _updateFinish = true;
        private bool _beginScale;
        /// <summary>
        /// The effective duration is _scaleTime / _scalePre. Example with a target scale of 1:
        /// _speed = (1 - 0.1) / 0.5 = 1.8, the growth per second is 1.8 * 2 = 3.6, and 0.9 / 3.6 =
        /// 0.25 s.
        /// </summary>
        private const float _scaleTime = 0.5f;
        private const float _scalePre = 2f;

        /// <summary>
        /// OnBeginScale overwrites this starting value before any animation reads it.
        /// </summary>
        private float _speed = 3;

        /// <summary>
        /// Remembers the last initialized item. With several items this is the last pair, and the
        /// Go button acts on that item.
        /// </summary>
        private int _itemId;

        public static void Show(int itemId, int itemCount)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICommonRewardItemView>((view)=>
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
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICommonRewardItemView>((view) =>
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
            // Listeners are cleared before they are added, so loading the view more than once does
            // not stack duplicate handlers.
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
        
        private void Init(int itemId, int itemCount)
        {
            // Clears models left from an earlier show and resets the animation flags, so no stale
            // animation runs on the old transform.
            GameObjectUtility.DestroyAllChild(_bind.Slot, null);
            _updateTransform = null;
            _beginScale = false;
            _updateFinish = false;
            InitItemData(itemId, itemCount, 0);
        }

        private void OnBeginScale(bool isSetScale)
        {
            _beginScale = true;
            _updateFinish = false;   
            // The weapon-part path passes true and keeps Slot's current scale as the target. The
            // reward-list path passes false and targets unit scale.
            Vector3 src = _updateTransform.localScale;
            if (isSetScale)
            {
                _srcScale = src;
            }
            else
            {
                _srcScale = new Vector3(1, 1, 1);
            }
            // The animation starts at 10% of the target. For example, a target of (2,2,2) starts
            // at (0.2,0.2,0.2) and gets _speed 3.6.
            src = _srcScale * 0.1f;
            _updateTransform.localScale = src; 
            _speed = (_srcScale.x - src.x) / _scaleTime;
            // The background stays disabled while the animation runs. ShowOtherText re-enables it
            // when the animation finishes.
            _bind.Bg.isEnable = false;
        }

        public void Update()
        {
            ScaleUpdate();
        }

        private void ScaleUpdate()
        {
            if (_beginScale && !_updateFinish)
            {
                float t = Time.deltaTime;
                Vector3 src = _updateTransform.localScale;
                src.x += t * _speed * _scalePre;
                src.y += t * _speed * _scalePre;
                src.z += t * _speed * _scalePre;
                // Only x and y are compared with the target. Any overshoot is snapped back to
                // _srcScale exactly before the texts are revealed.
                if (src.x > _srcScale.x || src.y > _srcScale.y)
                {
                    src = _srcScale;
                    _beginScale = false;
                    _updateFinish = true;
                    ShowOtherText(true);
                }
                _updateTransform.localScale = src;

            }
            
        }

        private void ShowOtherText(bool value)
        {
            _bind.Title.gameObject.SetActiveSafe(value);
            _bind.SlotName.gameObject.SetActiveSafe(value);
            _bind.ItemDesc.gameObject.SetActiveSafe(value);
            _bind.Bg.isEnable = true;
        }
        
        private void InitItemData(int itemId, int itemCount, int rewardIndex)
        {
            // ShowOtherText sets Bg.isEnable to true even when it hides the texts. OnBeginScale
            // later turns it off again.
            ShowOtherText(false);
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(itemId);
            // Only the first item fills the title and description. Later items in a batch leave
            // them unchanged.
            if (rewardIndex == 0)
            {
                _bind.Title.text = G.R(config.Name);
                _bind.SlotName.text = "";
                _bind.ItemDesc.text = G.R(config.Desc);
            }

            // The model comes from ItemConfig.Model, and its placement comes from the
            // GunBodyConfig whose id is the item's SubType.
            if (config.Type == (int)GlobalConfig.ItemType.WeaponParts)
            {
                GunBodyConfig gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(config.SubType);
                ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(config.Model, (itemObj) =>
                 {
                     // If the view's GameObject has gone before the asset arrives, the slot is
                     // cleared and the loaded object is destroyed instead of being shown.
                     if (this.GameObject == null)
                     {
                         GameObjectUtility.DestroyAllChild(_bind.Slot, null);
                         UnityEngine.Object.Destroy(itemObj);
                         return;
                     }
                     GameObject itemGo = UnityEngine.Object.Instantiate(itemObj, _bind.Slot.transform, true) as GameObject;
                     itemGo.transform.localPosition = new Vector3(gunBodyConfig.Position[0], gunBodyConfig.Position[1], gunBodyConfig.Position[2]);
                     itemGo.transform.localScale = Vector3.one;
                     itemGo.transform.localRotation = Quaternion.identity;
                     GameObjectUtility.SetLayer(itemGo.transform, (int)ETModel.LayerEnum.UI);
                     _updateTransform = _bind.Slot.transform;
                     OnBeginScale(true);
                 });
            }
            else {
                GameObject go;
                // Children of Rewards are reused by position and cloned from the Item template
                // only when missing. HideRewardsItems hides them rather than destroying them.
                if (rewardIndex < _bind.Rewards.transform.childCount)
                {
                    go = _bind.Rewards.transform.GetChild(rewardIndex).gameObject;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(_bind.Item, _bind.Rewards.transform, false);
                }
                // The whole Rewards container is animated. In a batch, each non-weapon item
                // restarts the grow-in from 0.1 of unit scale.
                _updateTransform = _bind.Rewards.transform;

                UIRewardItemBind bind = new UIRewardItemBind(go.GetComponent<ReferenceCollector>());
                bind.SetItem(itemId, itemCount);
                go.SetActiveSafe(true);
                OnBeginScale(false);
            }

            _itemId = itemId;
            // The Go button's visibility follows the type of the last item initialized.
            _bind.GoButton.gameObject.SetActiveSafe(config.Type == (int)GlobalConfig.ItemType.WeaponParts);
        }
        
        private void OnCloseButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Slot, null);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
        }

        private void OnGoButtonClicked()
        {
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(_itemId);
            if (config.Type == (int)GlobalConfig.ItemType.WeaponParts)
            {
                // First runs the same cleanup as a background click, then closes every view before
                // opening the weapon library.
                this.OnCloseButtonClicked();

                Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
                GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(config.SubType);
                // The weapon library opens on the gun type and id from the GunBattleConfig that
                // matches the item's SubType.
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
            GameObjectUtility.DestroyAllChild(_bind.Slot, null);
            // Pairs of id then count; the pair number picks the reused child.
            for (int index = 0; index < items.Length; index += 2)
            {
                // items must have an even length. For example, {5,2,7,1} becomes (id 5, count 2,
                // child 0) and (id 7, count 1, child 1). An odd trailing id would read past the
                // end of the array.
                InitItemData(items[index], items[index + 1], index / 2);
            }
        }
    }
}
