/*
 * Start screen view: loading hides the enter button, and showing the view starts background music
 * and then disposes the view right away through OnEnterMainCity.
 */
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [ObjectSystem]
    public class UIStartViewAwakeSystem : AwakeSystem<UIStartView, UIInfo, UnityEngine.GameObject>
    {
        public override void Awake(UIStartView self, UIInfo info, UnityEngine.GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIStartView : UIViewBase
    {
        private GameObject _startBtn;
        private Text _startText;
        private float _timer;
        private bool _isStart;
        /// <summary>
        /// Looks up the enter button and the start text by key in the ReferenceCollector and hides
        /// the button right after the lookup.
        /// </summary>
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var reference = GameObject.GetComponent<ReferenceCollector>();
            _startBtn = reference.Get<GameObject>("enterBtn");
            GameObjectUtility.SetActiveSafe(_startBtn, false);
            _startText= reference.Get<GameObject>("StartText").GetComponent<Text>();
            _startBtn.SetActive(false);
        }

        /// <summary>
        /// Sets the start flag and timer, then goes straight on to OnEnterMainCity, so the view is
        /// disposed during OnShow.
        /// </summary>
        private async void DelayShowStartBtn()
        {
            _isStart = true;
            _timer = 1.0f;
          
            OnEnterMainCity();
        }

        protected override void OnShow()
        {
            base.OnShow();
            Game.Sound.PlayMusic(1, true, 3.0f);
            DelayShowStartBtn();
        }

        /// <summary>
        /// Ends the start screen by disposing this view.
        /// </summary>
        private void OnEnterMainCity()
        {
            OnDispose();
        }
    }
}
