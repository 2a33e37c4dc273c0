/*
 * Tells the player a chapter cannot be unlocked yet and can send them to a mission. ShowDialog
 * stores the chapter id. OnLoadingFinish resets the last passed mission id, binds the controls and
 * hooks both buttons, and OnShow fills the panel from the config of the chapter after _chapterId,
 * comparing the player's stars with the required count. The config's IsOpen value chooses between
 * a condition row with the go button and a coming-soon mark with the close button. The go button
 * closes the view and switches to the mission in the current chapter with the fewest completed
 * challenges.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    ///  热更层UIChapterCantUnlockView对应脚本
    /// </summary>
    [ObjectSystem]
    public class UIChapterCantUnlockViewAwakeSystem : AwakeSystem<UIChapterCantUnlockView, UIInfo, GameObject>
    {
        public override void Awake(UIChapterCantUnlockView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIChapterCantUnlockView : UIViewBase
    {
        private UIButton CloseBtn;
        private UIButton GotoBtton;
        private UIText TitleText;
        private UIText ChapterNameText;
        private UIImage ChapterImage;
        private UIText _conditionText;
        private GameObject _conditionObj;
        private GameObject _comeSoonObj;

        private int _chapterId;
        
        public static void ShowDialog(int chapterId)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIChapterCantUnlockView>((UIChapterCantUnlockView view) =>
                {
                    // The id is stored on the view in the show callback and read later by InitUI
                    // and OnGotoButtonClicked.
                    view._chapterId =  chapterId;
                }
            );
        }

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            //每次打开时要置空
            ETModel.Game.ChapterUnlockMgr.SetLastPassMissionId(0);
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            CloseBtn = rc.Get<GameObject>("CloseBtn").GetComponent<UIButton>();
            GotoBtton = rc.Get<GameObject>("GotoBtton").GetComponent<UIButton>();
            TitleText = rc.Get<GameObject>("TitleText").GetComponent<UIText>();
            ChapterNameText = rc.Get<GameObject>("ChapterNameText").GetComponent<UIText>();
            ChapterImage = rc.Get<GameObject>("ChapterImage").GetComponent<UIImage>();
            _conditionText = rc.Get<GameObject>("conditiontext").GetComponent<UIText>();
            _conditionObj = rc.Get<GameObject>("ConditionObj");
            _comeSoonObj = rc.Get<GameObject>("ComeSoon");
            //点击事件处理示例
            CloseBtn.onClick.RemoveAllListeners();
            CloseBtn.onClick.Add(OnBgButtonClicked);
            GotoBtton.onClick.RemoveAllListeners();
            GotoBtton.onClick.Add(OnGotoButtonClicked);
        }

        protected override void OnShow()
        {
            InitUI();
        }

        private void InitUI()
        {
            // The panel describes the chapter after _chapterId: for id 3 it shows chapter 4's
            // name, image and star requirement.
            ChapterConfig config = ConfigUtility.TryGet<ChapterConfig>(_chapterId + 1);
            ChapterNameText.text = G.R(config.Name);
            UIUtility.SetSprite(ChapterImage, EImagePath.eScenePic, config.IconPath);
            // Renders the player's stars against the requirement, for example 12/30.
            _conditionText.text =
                $"{ETModel.Game.ChallengeDataMgr.GetStarCount()}/{config.StarCount}";
            // IsOpen 1 shows the condition row and the go button, 0 shows the close button and the
            // coming-soon mark, and any other value hides all four.
            GameObjectUtility.SetActiveSafe(_conditionObj, config.IsOpen == 1);
            GameObjectUtility.SetActiveSafe(GotoBtton.gameObject, config.IsOpen == 1);
            GameObjectUtility.SetActiveSafe(CloseBtn.gameObject, config.IsOpen == 0);
            GameObjectUtility.SetActiveSafe(_comeSoonObj, config.IsOpen == 0);
        }

        private void OnBgButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIChapterCantUnlockView>(this);
        }

        private void OnGotoButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIChapterCantUnlockView>(this);
            ChapterConfig config = ConfigUtility.TryGet<ChapterConfig>(_chapterId);
            
            int missionId = 0;
            // 10000 is the starting minimum; if the chapter lists no missions, missionId stays 0.
            int minDoneCount = 10000;
            ChallengeData challenge = null; 
            for (int i = 0; i < config.MissionIds.Length; i++)
            {
                challenge = ETModel.Game.ChallengeDataMgr.GetMissionChallengeData(config.MissionIds[i]);
                // The strict comparison keeps the earlier mission on ties; with done counts 3, 1,
                // 1, the second mission is chosen.
                if(minDoneCount > challenge.DoneChallengeIds.Count)
                {
                    missionId = config.MissionIds[i];
                    minDoneCount = challenge.DoneChallengeIds.Count;
                }
            }
            
            ETModel.Game.SceneMgr.SwtichMission(missionId);
        }
    }
}
