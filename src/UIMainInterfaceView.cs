/*
 * Main menu view that lists chapters, selects one, and switches the start button between ready and
 * vehicle-cooldown states. OnLoadingFinish binds the widgets, wires the buttons and the language
 * listener, then clones one chapter item per chapter config. OnShow refreshes the red points, the
 * selection, the chapter data and the cooldown state. The code indexes _chapterList directly by
 * chapter id, so it relies on configs coming back in id order starting at zero. While _isSlipping
 * is set, Update zooms each item in or out by its world x position, which makes the item near the
 * centre stand out.
 */
using ETModel;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ETHotfix
{
        /// <summary>
        /// Passes the framework's awake call, with its UI info and root object, on to the view.
        /// </summary>
        [ObjectSystem]
        public class UIMainInterfaceViewAwakeSystem : AwakeSystem<UIMainInterfaceView, UIInfo, GameObject>
        {
            public override void Awake(UIMainInterfaceView self, UIInfo info,GameObject gameObject)
            {
                self.Awake(info,gameObject);
            }
        }
        /// <summary>
        /// Runs the view's Update on each tick, so the chapter zoom check keeps up with the
        /// scrolling content.
        /// </summary>
        [ObjectSystem]
        public class UIMainInterfaceViewUpdateSystem : UpdateSystem<UIMainInterfaceView>
        {
            public override void Update(UIMainInterfaceView self)
            {
                self.Update();
            }
        }
        [HideInHierarchy]
        public class UIMainInterfaceView : UIViewBase
        {
            /// <summary>
            /// Created once and reused; every widget access below goes through it after Init has
            /// run.
            /// </summary>
            private UIMainInterfaceViewBind _bind;
            // 章节
            private List<ChapterSelectItem> _chapterList = new List<ChapterSelectItem>();
            /// <summary>
            /// Kept parallel to _chapterList: the transform at index i belongs to the chapter item
            /// at index i, and Update reads both lists with the same index.
            /// </summary>
            private List<Transform> _itemSectionTransList = new List<Transform>();
            /// <summary>
            /// One list shared by every ChapterSelectItem.
            /// </summary>
            private List<LevelSelectItem> _selectLevelList = new List<LevelSelectItem>();

            /// <summary>
            /// Enables the zoom check in Update. It is set once items exist and again when a
            /// multi-mission chapter is selected, and cleared on close.
            /// </summary>
            private bool _isSlipping;
            /// <summary>
            /// The sign-in button's original material. It is captured at load so it can be put back
            /// after UpdateRedPoint has cleared it.
            /// </summary>
            private Material _flowLightMat;
            /// <summary>
            /// Subtracted from the chapter id when computing the slide target. At 0, chapter 2
            /// slides the content to x = -600.
            /// </summary>
            private int doTweenOffset = 0;
            /// <summary>
            /// World-x band from leftX to rightX. An item with x in [-9, -7] zooms in; any other
            /// item zooms out.
            /// </summary>
            private const float leftX = -9f;
            private const float rightX = -7f;
            private UIMainInterfaceTopView _topView;
            /// <summary>
            /// Horizontal distance in local units between neighbouring chapter items, used for the
            /// slide target.
            /// </summary>
            private const int _gridWidth = 300;

            private const float _duration = 0.5f;
            /// <summary>
            /// _bind must be initialised before anything else, because every later step reads
            /// widgets from it. The chapter items are built last.
            /// </summary>
            protected override void OnLoadingFinish()
            {
               base.OnLoadingFinish();
               ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
               if (_bind == null)
               {
                   _bind = new UIMainInterfaceViewBind();
               }
               _bind.Init(rc);

               // Read before any UpdateRedPoint call, because that call may set the material to
               // null.
               _flowLightMat = _bind.SignInButton.image.material;
               
               ActionHelper.Add(_bind.StartButton.onClick, OnStartButtonClicked);
               ActionHelper.Add(_bind.TestButton.onClick, OnTestButtonClicked);
               ActionHelper.Add(_bind.CloseButton.onClick, OnCloseButtonClicked);
               ActionHelper.Add(_bind.AchievementButton.onClick, OnAchievementButtonClicked);
               ActionHelper.Add(_bind.SignInButton.onClick, OnSignInButtonClicked);
               ActionHelper.Add(_bind.GMBtn.onClick, OnGM);
               ActionHelper.Add(_bind.CDButton.onClick, OnCDButtonClicked);

               // Relocalises the chapter item texts whenever the language changes.
               Game.Scene.GetComponent<GameEventCenter>().AddListener("changeLanguage",OnLanguageChange);

               InitMapItems();
            }
            
            protected override void OnShow()
            {
               base.OnShow();

               UpdateRedPoint();

               // Selecting a multi-mission chapter opens the level panel, but the next line hides
               // it again, so the panel always starts closed when the view is shown.
               UpdateSelectedMapItem(ETModel.Game.ChapterUnlockMgr.CurSelectedChapter);
               GameObjectUtility.SetActiveSafe(_bind.LevelContent,false);
               Refresh();

               // Runs last, so its start/CD button state replaces the one set during selection.
               RefreshCDMap();
            }

            protected override void OnClose()
            {
                base.OnClose();

                GameObjectUtility.SetActiveSafe(GameObject,false);
                _isSlipping = false;
            }

            /// <summary>
            /// Recomputes red-point state, then drives the achievement glow. If a sign-in red point
            /// exists it turns on the flowing-light material, otherwise it removes it. The
            /// achievement and sign-in views get this method as a callback.
            /// </summary>
            private void UpdateRedPoint()
            {
                ETModel.Game.RedPointMgr.UpdateRedPointState();

                ToggleAchievementButtonAnimation(ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Achievement));

                if (ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.SignIn))
                {
                    _bind.SignInButton.image.material = _flowLightMat;
                }
                else
                {
                    _bind.SignInButton.image.material = null;
                }
            }

            protected override void ShowSound()
            {
            }

            /// <summary>
            /// Example: an item at x = -8 zooms in, while one at x = -6.5 or x = -9.5 zooms out.
            /// </summary>
            public void Update()
            {
                if (_isSlipping)
                {
                   
                    for (int i = 0; i < _itemSectionTransList.Count; i++)
                    {
                        if (_itemSectionTransList[i].position.x > rightX || _itemSectionTransList[i].position.x < leftX)
                        {
                            _chapterList[i].ZoomOut();
                        }
                        else
                        {
                            _chapterList[i].ZoomIn();
                        }
                    }
                }
            }
            
            /// <summary>
            /// Stored so StartMission can close the top view together with this one.
            /// </summary>
            public void ShowMainInterfaceTopView(UIMainInterfaceTopView view)
            {
                _topView = view;
            }

            /// <summary>
            /// Closes both menu views and starts the mission music. GameState changes to Battle and
            /// the mission starts only in the callback run after the camera's battle move.
            /// </summary>
            public void StartMission()
            {
                Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIMainInterfaceView>(this);
                Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UIMainInterfaceTopView>(_topView);

                ETModel.Game.MissionMgr.PlayMissionMusic();

                CameraControl.CameraMoveInstance.OnStartBattle(() =>
                {
                    ETModel.Game.GameState = GameState.Battle;
                    ETModel.Game.MissionMgr.StartMission();
                });
            }

            private void OnStartButtonClicked()
            {
                StartMission();

                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.kaishi.ToString());
            }

            /// <summary>
            /// Switches to mission 0, unless mission 0 is already the current mission.
            /// </summary>
            private void OnTestButtonClicked()
            {
                if (ETModel.Game.MissionMgr.CurMissionId == 0)
                    return;
                ETModel.Game.SceneMgr.SwtichMission(0);
            }

            /// <summary>
            /// The star count is read once and shared by all new items. Each item is cloned from
            /// the template _bind.Item under _bind.Content with local coordinates kept, and it gets
            /// UpdateSelectedMapItem as its click callback.
            /// </summary>
            private void InitMapItems()
            {
                 IConfig[] configs = ConfigUtility.GetAll<ChapterConfig>();

                // 缓存星星数
                int curStarCount = ETModel.Game.ChallengeDataMgr.GetStarCount();
                for (int i = 0; i < configs.Length; i++)
                {
                    ChapterConfig config = configs[i] as ChapterConfig;
                    GameObject item = UnityEngine.Object.Instantiate(_bind.Item,_bind.Content,false);

                    GameObjectUtility.SetActiveSafe(item,true);
                    ReferenceCollector rc = item.GetComponent<ReferenceCollector>();
                    ChapterSelectItem chapterSelectItem = new ChapterSelectItem(rc,config,curStarCount, _selectLevelList, UpdateSelectedMapItem);
                    _chapterList.Add(chapterSelectItem);

                    _itemSectionTransList.Add(item.transform);
                    
                }
                _isSlipping = true;
            }
            
            /// <summary>
            /// Selects a chapter. A single-mission chapter loads its mission at once; a
            /// multi-mission chapter refreshes its item and opens the level panel. Then the choose
            /// box moves, the content slides, and the start/CD buttons update.
            /// </summary>
            private void UpdateSelectedMapItem(int chapterId)
            {
                // 刷新章节数据
                ChapterConfig config = GetChapterConfig(chapterId);
                if (config != null)
                {
                    // 判断该章节是单关或者是多关
                    int[] missionIds = config.MissionIds;
                    // A single-mission chapter has no level list, so the panel stays hidden.
                    if (missionIds.Length == 1)
                    {
                        // 如果是单关那么点击章节直接生成关卡
                        ETModel.Game.SceneMgr.SwtichMission(missionIds[0]);

                        GameObjectUtility.SetActiveSafe(_bind.LevelContent,false);
                    }
                    else
                    {
                        // 缓存星星数
                        int curStarCount = ETModel.Game.ChallengeDataMgr.GetStarCount();
                        // 刷新数据
                        _chapterList[chapterId].UpdateData(config,curStarCount);
                        _isSlipping = true;
                        

                        GameObjectUtility.SetActiveSafe(_bind.LevelContent,true);
                    }

                    // 刷新选中状态
                    for (int i = 0; i < _chapterList.Count; i++)
                    {
                        ChapterSelectItem item = _chapterList[i];
                        item.SetChooseBox(chapterId == i);
                    }

                    //移动位置
                    _bind.Content.transform.DOLocalMoveX(-(chapterId-doTweenOffset)*_gridWidth, _duration); 
                }

                // Runs even when the config lookup returned null; the list is still indexed by
                // chapterId.
                ChapterSelectItem chapterSelectItem = _chapterList[chapterId];
               if (chapterSelectItem.HasCDTime)
                {
                    GameObjectUtility.SetActiveSafe(_bind.StartButton.gameObject,!chapterSelectItem.IsInCD);
                    // The start button shows only when the chapter is out of cooldown. The
                    // remaining time is truncated to whole units by the int cast.
                    ToggleStartButton(!chapterSelectItem.IsInCD, (int)ChariotLevelMgr.GetRemaindTime);
                }
                else
                {
                    // A chapter without cooldown falls back to the chapter that owns the currently
                    // selected mission.
                    int missionId = ETModel.Game.ChapterUnlockMgr.CurSelectedMission;
                    MissionConfig missionConfig = ConfigUtility.TryGet<MissionConfig>(missionId);
                    chapterSelectItem = _chapterList[missionConfig.chapterId];
                    if (chapterSelectItem.HasCDTime)
                    {
                        ToggleStartButton(!chapterSelectItem.IsInCD,(int)ChariotLevelMgr.GetRemaindTime);
                    }
                    else
                    {
                        ToggleStartButton(true);
                    } 
                }
            }
            
            private void OnCloseButtonClicked()
            {
                _bind.LevelContent.SetActive(false);
            }
            
            private void OnAchievementButtonClicked()
            {
                // The callback initialises the achievement view and hands it UpdateRedPoint, so
                // red points refresh from that view.
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAchievementView>(view =>
                {
                    view.InitData();
                    view.UpdateRedPoint = UpdateRedPoint;
                });

                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chengjiu.ToString());
            }

            private void OnSignInButtonClicked()
            {
                Game.Scene.GetComponent<UIMgrComponent>()
                    .OnShowView<UISignInView>(uiSignInView => uiSignInView.UpdateRedPoint = UpdateRedPoint);

                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.qiandao.ToString());
            }
            
            private void OnGM()
            {
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIGMView>();
            }

            private void OnCDButtonClicked()
            {
                // Shows a localised tip that the vehicle is being repaired.
                UITipView.ShowTips(G.R("车辆维修中，请等待"));
            }

            /// <summary>
            /// When isOn is false, the timer starts from remainTime and calls RefreshCDMap when it
            /// ends; the CD button always shows the opposite of the start button.
            /// </summary>
            private void ToggleStartButton(bool isOn,int remainTime = 0)
            {
                // 车辆冷却中
                if (!isOn)
                {
                    _bind.UICDTimerDisplay.InitTime(remainTime,RefreshCDMap);
                }
                else
                {
                    // The timer display is only hidden here; the not-ready branch does not
                    // activate it.
                    GameObjectUtility.SetActiveSafe(_bind.UICDTimerDisplay.gameObject,false);
                }
                
                GameObjectUtility.SetActiveSafe(_bind.StartButton.gameObject,isOn);
                GameObjectUtility.SetActiveSafe(_bind.CDButton.gameObject,!isOn);
            }

            private void OnLanguageChange(object arg)
            {
                for (int i = 0; i < _chapterList.Count; i++)
                {
                    _chapterList[i].UpdateLanguageText();
                }
            }

            /// <summary>
            /// Scans the chapters in order and stops at the first unlocked one with cooldown time.
            /// If it is the selected chapter, the buttons follow its cooldown and its mask is
            /// hidden. Otherwise the start button is enabled and that chapter is masked. Example:
            /// selected 0, chapter 2 with cooldown gives start on and chapter 2 masked. If no
            /// chapter matches, nothing changes.
            /// </summary>
            private void RefreshCDMap()
            {
                int curSelectedChapter = ETModel.Game.ChapterUnlockMgr.CurSelectedChapter;
                for (var i = 0; i < _chapterList.Count; i++)
                {
                    var chapter = _chapterList[i];
                    if (chapter.IsUnlock())
                    {
                        if (chapter.HasCDTime)
                        {
                            if (chapter.ChapterId == curSelectedChapter)
                            {
                                ToggleStartButton(!chapter.IsInCD,(int)ChariotLevelMgr.GetRemaindTime);
                                chapter.ToggleCDMask(false);
                                return;
                            }
                            ToggleStartButton(true,0);
                            chapter.ToggleCDMask(true);
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Called when a chapter's cooldown ends. It re-enables start and removes that item's
            /// mask.
            /// </summary>
            public void OnCDFinish(ChapterSelectItem chapterItem)
            {
                ToggleStartButton(true,0);
                chapterItem.ToggleCDMask(false);
            }

            /// <summary>
            /// TryGet may return null for an unknown id, and callers check for that.
            /// </summary>
            public ChapterConfig GetChapterConfig(int chapterId)
            {
                return ConfigUtility.TryGet<ChapterConfig>(chapterId);
            }

            /// <summary>
            /// Static, so other code can refresh the open menu. It finds the view through
            /// UIMgrComponent and logs and returns if there is none. Each item i is updated with
            /// the config whose id is i.
            /// </summary>
            public static void Refresh()
            {
                var view = Game.Scene.GetComponent<UIMgrComponent>().TryGetSingleView<UIMainInterfaceView>() as UIMainInterfaceView;
                if (view == null)
                {
                    Debug.LogError("UIMainInterfaceView == null ");
                    return;
                }
                for (var i = 0; i < view._chapterList.Count; i++)
                {
                    var config = view.GetChapterConfig(i);
                    if (config != null)
                    {
                        int curStarCount = ETModel.Game.ChallengeDataMgr.GetStarCount();
                        view._chapterList[i].UpdateData(config,curStarCount);
                    }
                }
            }
            
            public void LocateToMission(int missionId)
            {
                ETModel.Game.SceneMgr.SwtichMission(missionId);
            }

            /// <summary>
            /// Hiding turns off the lighting point and the rotating background; the animation is
            /// only started, never stopped, here.
            /// </summary>
            private void ToggleAchievementButtonAnimation(bool isOn)
            {
                GameObjectUtility.SetActiveSafe(_bind.LightingPoint.gameObject,isOn);
                GameObjectUtility.SetActiveSafe(_bind.RotateBg.gameObject,isOn);
                if (isOn)
                {
                    _bind.AchievementAnimation.Play();
                }
            }
        }
}
