/*
 * Popup that announces a newly unlocked chapter. ShowUnlockChapter opens the view and, in its
 * callback, fills in the chapter's name and image from its config and stores the chapter id.
 * InitData writes to widgets that OnLoadingFinish looks up, so the view must be loaded first.
 * OnShow updates the unlocked-chapter record. The background button only closes the popup; the
 * go-to button closes it and then navigates to the stored chapter.
 */
using UnityEngine;
using ETModel;

namespace ETHotfix
{
    [ObjectSystem]
    public class UINewChapterUnlockViewAwakeSystem : AwakeSystem<UINewChapterUnlockView,UIInfo,GameObject>
    {
        public override void Awake(UINewChapterUnlockView self,UIInfo info,GameObject gameObject)
        {
            self.Awake(info,gameObject);
        }
    }
    [HideInHierarchy]
    public class UINewChapterUnlockView : UIViewBase
    {
         private UIButton BgButton;
        private UIButton GotoBtn;
        private UIText TitleText;
        private UIText ChapterNameText;
        private UIImage ChapterImage;
        /// <summary>
        /// Set by ShowUnlockChapter and read by the go-to button to pick the target chapter.
        /// </summary>
        private int _chapterId;

        
        public static void ShowUnlockChapter(int chapterId)
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UINewChapterUnlockView>(view =>
            {
                ChapterConfig chapterConfig = ConfigUtility.TryGet<ChapterConfig>(chapterId);
                view.InitData(chapterConfig.Name,chapterConfig.IconPath);
                view._chapterId = chapterId;
            });
        }
        
         protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();

            BgButton = rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            GotoBtn = rc.Get<GameObject>("GotoBtn").GetComponent<UIButton>();
            TitleText = rc.Get<GameObject>("TitleText").GetComponent<UIText>();
            ChapterNameText = rc.Get<GameObject>("ChapterNameText").GetComponent<UIText>();
            ChapterImage = rc.Get<GameObject>("ChapterImage").GetComponent<UIImage>();
            
            // Old listeners are removed before adding, so reloading does not stack handlers.
            BgButton.onClick.RemoveAllListeners();
            ActionHelper.Add(BgButton.onClick,OnBgButtonClicked);
            GotoBtn.onClick.RemoveAllListeners();
            ActionHelper.Add(GotoBtn.onClick,OnGotoButtonClicked);
        }

        protected override void OnShow()
        {
            base.OnShow();

            ETModel.Game.ChapterUnlockMgr.UpdateUnLockChapterId();
        }
        
        public void InitData(string chapterName,string chapterImage)
        {
            // The chapter name is a localisation key passed through G.R.
            ChapterNameText.text = G.R(chapterName);
            UIUtility.SetSprite(ChapterImage,EImagePath.ImagePath,chapterImage);
        }
        
        private void OnBgButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UINewChapterUnlockView>(this);
        }
        
        private void OnGotoButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UINewChapterUnlockView>(this);
            // Closes the popup before navigating, so the chapter screen is not covered by it.
            UIMgrComponent.GotoChapter(_chapterId);
        }
    }
}
