/*
 * Shows a teammate skill's name, description and level, then closes itself after one second. Each
 * show starts the countdown and fills the labels. An update system calls Update on each tick, and
 * Update counts down only while the countdown flag is set.
 */
using ETModel;
using UnityEngine.UI;

namespace ETHotfix
{
    [ObjectSystem]
    public class UITeamSkillDesViewAwakeSystem : AwakeSystem<UITeamSkillDesView, UIInfo, UnityEngine.GameObject>
    {
        public override void Awake(UITeamSkillDesView self, UIInfo info, UnityEngine.GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }
    
    [ObjectSystem]
    public class UITeamSkillDesViewUpdateSystem : UpdateSystem<UITeamSkillDesView>
    {
        public override void Update(UITeamSkillDesView self)
        {
            self.Update();
        }
    }

    /// <summary>
    /// 队友技能描述
    /// </summary>
    [HideInHierarchy]
    public class UITeamSkillDesView : UIViewBase
    {
        private int _id;
        private UITeamSkillDesViewBind _bind;
        public TeamSkillsConfig _skillsConfig;

        private bool _isStart;
        private float _timer;
        private float _interval;
        
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            var referenceCollector = this.GameObject.GetComponent<ReferenceCollector>();
            this._bind               = new UITeamSkillDesViewBind(referenceCollector);
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(this.GameObject, false);
        }

        public void Update()
        {
            if (_isStart)
            {
                // At 60 frames per second, the timer reaches zero after about 60 ticks. The flag
                // is cleared before closing, so the close runs once per show.
                _timer -= UnityEngine.Time.deltaTime;
                if (_timer <= 0f)
                {
                    _timer = _interval;
                    _isStart = false;
                    OnCloseButtonClicked();
                }
            }
        }
        
        private void Init()
        {
            _interval = 1f;
            _timer = _interval;

            _isStart = true;
            // Dereferences _skillsConfig, so it must be assigned before the view is shown. Level
            // and description come from the team skill manager by the config's id.
            _id = (int)_skillsConfig.Id;
            _bind.NameText.text = G.R(_skillsConfig.Name);
            _bind.DesText.text = ETModel.Game.TeamSkillMgr.GetDesc(_id);
            _bind.LVText.text = ETModel.Game.TeamSkillMgr.GetLevel(_id).ToString();
        }

        public void OnCloseButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UITeamSkillDesView>(this);
        }
    }
}
