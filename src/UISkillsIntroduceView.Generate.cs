/*
 * Shows a popup describing one team skill. The static Show opens the view through UIMgrComponent
 * and passes the config to Init, which fills a single skill item plus the name and description
 * texts. The background button closes the popup and asks the characters view to refresh.
 */
using System;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// Lets the entity system forward Awake, with the UI info and GameObject, to the view.
    /// </summary>
    [ObjectSystem]
    public class UISkillsIntroduceViewAwakeSystem : AwakeSystem<UISkillsIntroduceView, UIInfo, GameObject>
    {
        public override void Awake(UISkillsIntroduceView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UISkillsIntroduceView : UIViewBase 
    {
        private UISkillsIntroduceViewBind _bind;
        /// <summary>
        /// Hands the config over in the show callback; Init depends on the _bind that
        /// OnLoadingFinish creates.
        /// </summary>
        public static void Show(TeamSkillsConfig teamSkillsConfig)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UISkillsIntroduceView>(view =>
            {
                view.Init(teamSkillsConfig);
            });
        }
        /// <summary>
        /// Creates a fresh bind on every load and replaces the Bg listeners, so only one close
        /// handler stays attached.
        /// </summary>
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var rc = GameObject.GetComponent<ReferenceCollector>();
            _bind = new UISkillsIntroduceViewBind();
            _bind.Init(rc);
            _bind.Bg.onClick.RemoveAllListeners();
            _bind.Bg.onClick.Add( OnCloseButtonClicked);
           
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
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }
        /// <summary>
        /// Reuses the first child under Rewards as the skill item and creates one from SkillItem
        /// only when Rewards is empty, so repeated shows keep one item instead of adding more.
        /// </summary>
        private void Init(TeamSkillsConfig teamSkillsConfig)
        {
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            //奖励objs
            GameObject rewardObject;
            if (_bind.Rewards.transform.childCount > 0)
            {
                rewardObject = _bind.Rewards.transform.GetChild(0).gameObject;
            }
            else
            {
                rewardObject = UnityEngine.Object.Instantiate(_bind.SkillItem, _bind.Rewards.transform, false);
            }

            UISkillItem bind = new UISkillItem(rewardObject.GetComponent<ReferenceCollector>());
            bind.SetItem(teamSkillsConfig);
            GameObjectUtility.SetActiveSafe(rewardObject, true);
            // Passes the name and description through R() before display, as the other shown texts
            // do.
            _bind.SkillNameText.text = teamSkillsConfig.Name.R();
            _bind.SkillIntroText.text = ETModel.Game.TeamSkillMgr.GetDesc((int)teamSkillsConfig.Id).R();
        }

        /// <summary>
        /// Hides the reward item instead of destroying it so Init can reuse it, then clears Slot,
        /// closes the view and shows the characters view with all three refresh flags set.
        /// </summary>
        private void OnCloseButtonClicked()
        {
            HideRewardsItems();
            GameObjectUtility.DestroyAllChild(_bind.Slot);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UISkillsIntroduceView>(this);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersView>(view => view.RefreshData(true, true, true));
        }
        private void HideRewardsItems()
        {
            for (int i = 0; i < _bind.Rewards.transform.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Rewards.transform.GetChild(i).gameObject, false);
            }
        }
    }
}
