/*
 * Plays a box-opening effect for a fixed time, then hands the dropped items to a reward popup.
 * Show calls Init, which shows the normal or special box object and sets a deadline 2.3 seconds
 * ahead. The update system calls Update each frame, and once the deadline passes it plays a sound
 * and closes. Closing picks the popup by store type: box stores, or a store id with no config, go
 * to the ad reward view, and all other stores go to the store reward view, both with the first
 * item and count pair.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    ///  热更层UIBoxOpenEffectView对应脚本
    /// </summary>
    [ObjectSystem]
    public class UIBoxOpenEffectViewAwakeSystem: AwakeSystem<UIBoxOpenEffectView, UIInfo, GameObject>
    {
        public override void Awake(UIBoxOpenEffectView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [ObjectSystem]
    public class UIBoxOpenEffectViewUpdateSystem: UpdateSystem<UIBoxOpenEffectView>
    {
        public override void Update(UIBoxOpenEffectView self)
        {
            // Runs every frame so the deadline check in Update can close the effect.
            self.Update();
        }
    }
    
    [HideInHierarchy]
    public class UIBoxOpenEffectView : UIViewBase
    {
        public static void Show(int boxType,int[] items,int storeId)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIBoxOpenEffectView>
            (
                (UIBoxOpenEffectView view) =>
                {
                    view.Init(boxType, items);
                    // _storeId is set after Init and is read only when the effect closes.
                    view._storeId = storeId;
                }
            );
        }

        /// <summary>
        /// Length of the effect in seconds; Init adds it to the current time.
        /// </summary>
        private float _intervalTime = 2.3f;

        private bool _isStart;
        private bool _isFinish;
        private float _time;

        private int[] _items;

        private GameObject _normalBox;
        private GameObject _specialBox;

        private int _storeId;
        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _normalBox = rc.Get<GameObject>("normal");
            _specialBox = rc.Get<GameObject>("special");
        }

        public void Update()
        {
            // _isFinish makes sure the close and the sound fire only once per show.
            if (!_isFinish)
            {
                // Shown at Time.time 10.0, the effect closes on the first frame after 12.3.
                if (Time.time > _time )
                {
                    _isFinish = true;
                    ETModel.Game.Sound.PlayUiAudioOneShot(1011);
                    OnCloseButtonClicked();
                }
            }
        }

        /// <summary>
        /// Left empty, so the view plays nothing through ShowSound and its only sound is the one at
        /// the end of the timer.
        /// </summary>
        protected override void ShowSound()
        {
        }

        private void Init(int boxType, int[] items)
        {
            // Any boxType other than 1 shows the special box.
            if (boxType == 1)//1 普通，2 特殊
            {
                GameObjectUtility.SetActiveSafe(_normalBox,true);
                GameObjectUtility.SetActiveSafe(_specialBox,false);
            }
            else
            {
                GameObjectUtility.SetActiveSafe(_normalBox,false);
                GameObjectUtility.SetActiveSafe(_specialBox,true);
            }
            _items = items;
            _isStart = true;
            _isFinish = false;
            _time = _intervalTime + Time.time;
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject,false);
        }

        private void OnCloseButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIBoxOpenEffectView>(this);
            StoreConfig config = ConfigUtility.TryGet<StoreConfig>(_storeId);
            // A missing store config is treated like a box store and routes to the ad reward
            // popup.
            if (config == null || config.Type == (int) StoreType.Box)
            {
                UIAdRewardItemView.Show(_items[0], _items[1]);
            }
            else
            {
                UIStoreRewardItemView.Show(_storeId, _items[0], _items[1]);
            }
        }
    }
}
