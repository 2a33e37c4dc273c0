/*
 * Popup that asks the player to choose manual or automatic shooting. Loading looks up the two
 * buttons, wires them, and clears the first-battle flag. Each button stores the choice in
 * Game.IsAutoShoot and then hides the popup through OnClose.
 */
using ETModel;
using UnityEngine;


namespace ETHotfix
{
    [ObjectSystem]
    public class UIOperationChoiceViewAwakeSystem : AwakeSystem<UIOperationChoiceView, UIInfo,GameObject>
    {
        public override void Awake(UIOperationChoiceView self, UIInfo info,GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }
    [HideInHierarchy]
    public class UIOperationChoiceView : UIViewBase
    {
       private UIButton  _handBtn;
        private UIButton _autoBtn;
        private void Init()
        {
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _handBtn = rc.Get<GameObject>("HandBtn").GetComponent<UIButton>();
            _autoBtn = rc.Get<GameObject>("AutomaticBtn").GetComponent<UIButton>();
        }

        protected override void OnLoadingFinish()
        {

            base.OnLoadingFinish();
            this.Init();
            ActionHelper.Add(_handBtn.onClick, OnHandBtn);
            ActionHelper.Add(_autoBtn.onClick, OnAutoBtn);
            // The first-battle flag is cleared as soon as this popup loads, whatever the player
            // picks.
            if (Game.IsFirstBattle)
            {
                Game.IsFirstBattle = false;
            }

        }

        private void OnHandBtn()
        {
            Game.IsAutoShoot = false;
            
            // OnClose hides the root object directly; Close below goes through UIMgrComponent
            // instead.
            OnClose();
        }

        private void OnAutoBtn()
        {
            Game.IsAutoShoot = true;

            OnClose();
        }

        protected override void OnClose()
        {
            base.OnClose();

            GameObject.SetActive(false);
        }
        
        private void  Close()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIOperationChoiceView>(this);
        }
    }
}
