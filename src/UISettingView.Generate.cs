/*
 * Drives the settings panel. Once its prefab loads, it binds references, wires every button and
 * builds one selectable row per language. Each time it is shown, it syncs the language label, the
 * row masks and the music, sound and quality buttons with GameSetttingMgr. Clicks write straight
 * back to GameSetttingMgr and log a tracking event through DataRangersMgr. Language picking swaps
 * between the bottom bar and the drop-down list through LanShowHide, and the background click
 * closes the view and reopens the previous one through UIMainInterfaceTopView.
 */
using ETModel;
using UnityEngine;
using System.Collections.Generic;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UISettingView : UIViewBase
    {
        /// <summary>
        /// Positions in _bind.QualityObjs: the casts below read Centre as 1 and High as 2, so those
        /// objects must be stored in this order.
        /// </summary>
        private enum QualityType
        {
            Low,
            Centre,
            High
        }
        private UISettingViewBind _bind;
        /// <summary>
        /// Display names indexed by the integer value of Language. OnShow and ChooseLanguage read
        /// this array with that value, so its order must match the enum; a Language value at or
        /// beyond its length would throw IndexOutOfRangeException.
        /// </summary>
        private string[] _lanArray = { "中文简体", "中文繁体", "English" };
        /// <summary>
        /// One UISettingItem per _lanArray entry, built by InitLanItems; position i is the row for
        /// language i.
        /// </summary>
        private List<UISettingItem> _lanItemList = new List<UISettingItem>();
        /// <summary>
        /// Currently selected language as an int, refreshed from GameSetttingMgr on load and on
        /// each show.
        /// </summary>
        private int _index;
        /// <summary>
        /// Creates the bind only once and rebinds it to this GameObject's ReferenceCollector on
        /// every load. It wires the buttons and reads _index before building the rows, so the rows
        /// receive the current selection.
        /// </summary>
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var go = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UISettingViewBind();
            }
            _bind.Init(go);
            InitUIButtonEvent();
            // Must be read before InitLanItems, which passes it to each item as the selected
            // index.
            _index = (int)GameSetttingMgr.Language;
            // Clearing the list and the old rows before building keeps both the same length as
            // _lanArray if loading finishes again; index i must match the item at position i.
            _lanItemList.Clear();
            GameObjectUtility.DestroyAllChild(_bind.Content.gameObject);
            InitLanItems();
        }

        /// <summary>
        /// Re-reads the saved settings on every show, so changes made while the view was hidden are
        /// reflected.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            _index = (int)GameSetttingMgr.Language;
            InitLanText(_lanArray[_index]);
            for (int i = 0; i < _lanItemList.Count; i++)
            {
                // Only the row whose position equals the saved language shows its mask; for
                // example, with Language value 2, rows 0 and 1 are hidden and row 2 is shown.
                GameObjectUtility.SetActiveSafe(_lanItemList[i].Mask, i == _index);
            }
            Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }
        /// <summary>
        /// Music and sound count as on only when the stored volume is exactly 1; any other value,
        /// such as 0.5, shows the close button.
        /// </summary>
        private void Init()
        {
            ChangeMusicButton( GameSetttingMgr.MusicVolume == 1);
            ChangeSoundButton( GameSetttingMgr.SoundVolume == 1);
            SetQualityButtonState(GameSetttingMgr.QualitySetting);
        }
        /// <summary>
        /// Each listener list is cleared before adding, so repeated loads leave one handler per
        /// button.
        /// </summary>
        private void InitUIButtonEvent()
        {
            _bind.Bg.onClick.RemoveAllListeners();
            _bind.Bg.onClick.Add(OnBgClick);


            _bind.MusicOpenButton.onClick.RemoveAllListeners();
            _bind.MusicOpenButton.onClick.Add(OnMusicOpenButtonClicked);

            _bind.MusicCloseButton.onClick.RemoveAllListeners();
            _bind.MusicCloseButton.onClick.Add(OnMusicCloseButtonClicked);


            _bind.SoundOpenButton.onClick.RemoveAllListeners();
            _bind.SoundOpenButton.onClick.Add(OnSoundOpenButtonClicked);
       
            _bind.SoundCloseButton.onClick.RemoveAllListeners();
            _bind.SoundCloseButton.onClick.Add(OnSoundCloseButtonClicked);


            _bind.ChooseLanButton.onClick.RemoveAllListeners();
            _bind.ChooseLanButton.onClick.Add(OnChooseLanButtonClicked);


            _bind.CloseChooseButton.onClick.RemoveAllListeners();
            _bind.CloseChooseButton.onClick.Add(OnCloseChooseButtonClicked);


            _bind.LowOpenButton.onClick.RemoveAllListeners();
            _bind.CentreOpenButton.onClick.RemoveAllListeners();
            _bind.HighOpenButton.onClick.RemoveAllListeners();
            _bind.LowOpenButton.onClick.Add(OnLowOpenButton);
            _bind.CentreOpenButton.onClick.Add(OnCentreOpenButton);
            _bind.HighOpenButton.onClick.Add(OnHighOpenButton);
            // When LimitLowQuality is set, the centre and high options are hidden and only low
            // stays selectable here.
            GameObjectUtility.SetActiveSafe(_bind.QualityObjs[(int)QualityType.Centre],  !GameSetttingMgr.LimitLowQuality);
            GameObjectUtility.SetActiveSafe(_bind.QualityObjs[(int)QualityType.High],  !GameSetttingMgr.LimitLowQuality);
        }

        /// <summary>
        /// Clones the template _bind.Item once per language into Content. SetParent with false
        /// keeps the template's local layout, and SetActive(true) makes each clone visible whatever
        /// the template's state.
        /// </summary>
        private void InitLanItems()
        {
            for (int i = 0; i < _lanArray.Length; i++)
            {
                var go = UnityEngine.Object.Instantiate(_bind.Item);
                go.transform.SetParent(_bind.Content, false);
                go.SetActive(true);
                var bind = go.GetComponent<ReferenceCollector>();
                var item = new UISettingItem();
                item.Init(bind, _lanArray[i], _index, i);
                // Each row reports a pick back through ChooseLanguage with its own index.
                item.ChooseLanAction = ChooseLanguage;
                _lanItemList.Add(item);
            }
        }

        private void InitLanText(string lan)
        {
            _bind.LanText.text = lan;
            _bind.LanDropText.text = lan;
        }
        /// <summary>
        /// Called by a language row with its position. It closes the drop-down, hides every other
        /// row's mask, switches the language through MultiLanguageMgr, saves it and updates both
        /// labels. The picked row's own mask is not touched here.
        /// </summary>
        public void ChooseLanguage(int index, string cacheLan)
        {
            LanShowHide(true);
            for (int i = 0; i < _lanItemList.Count; i++)
            {
                if (i != index)
                {
                    _lanItemList[i].Mask.SetActive(false);
                }
            }
            // The row index is cast directly, so row order in _lanArray must follow the Language
            // values.
            var language = (Language)index;
            ETModel.Game.MultiLanguageMgr.ChangeLanguage(language);
            GameSetttingMgr.Language = language;
            InitLanText(_lanArray[index]);
           

            // Sends one tracking event per known language; any other value sends nothing.
            switch (language)
            {
                case Language.ZH_CN:
                        DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhongwenjianti.ToString());
                    break;
                case Language.ZH_TW:
                        DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhongwenfanti.ToString());
                    break;
                case Language.EN:
                        DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.english.ToString());
                    break;
            }
        }
        /// <summary>
        /// Closes the drop-down first so it is not left open for the next show. It then closes and
        /// hides this view and asks the top bar view to reopen the view that came before.
        /// </summary>
        private void OnBgClick()
        {
            LanShowHide(true);
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UISettingView>(this );
            GameObjectUtility.SetActiveSafe(GameObject, false);
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIMainInterfaceTopView>(view => view.OpenLastView());
        }
        /// <summary>
        /// Passing true shows the open button and hides the close button; this method always sets
        /// the pair to opposite states.
        /// </summary>
        private void ChangeMusicButton(bool bo)
        {
            _bind.MusicOpenButton.gameObject.SetActive(bo);
            _bind.MusicCloseButton.gameObject.SetActive(!bo);
        }
       
        private void ChangeSoundButton(bool bo)
        {
            _bind.SoundOpenButton.gameObject.SetActive(bo);
            _bind.SoundCloseButton.gameObject.SetActive(!bo);
        }
        /// <summary>
        /// The open button is visible while music is on, so clicking it mutes: it swaps to the
        /// close button and stores volume 0. Both directions send the same tracking event.
        /// </summary>
        private void OnMusicOpenButtonClicked()
        {
            ChangeMusicButton(false);
            GameSetttingMgr.MusicVolume = 0;
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yinyuekaiguan.ToString());
        }
        /// <summary>
        /// Reverse of the open handler: shows the open button again and stores full volume 1.
        /// </summary>
        private void OnMusicCloseButtonClicked()
        {
            ChangeMusicButton( true);
            GameSetttingMgr.MusicVolume = 1f;
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yinyuekaiguan.ToString());
        }
        
        /// <summary>
        /// Same pattern as music: a visible open button means sound is on, so clicking it stores 0.
        /// </summary>
        private void OnSoundOpenButtonClicked()
        {
            ChangeSoundButton(false);
            GameSetttingMgr.SoundVolume = 0;
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yinxiaokaiguan.ToString());
        }
        private void OnSoundCloseButtonClicked()
        {
            ChangeSoundButton(true);
            GameSetttingMgr.SoundVolume = 1f;
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yinxiaokaiguan.ToString());
        }
        /// <summary>
        /// Passing false shows the drop-down list and hides the bottom bar.
        /// </summary>
        private void OnChooseLanButtonClicked()
        {
            LanShowHide(false);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yuyan.ToString());
        }
        private void OnCloseChooseButtonClicked()
        {
            LanShowHide(true);
        }
        /// <summary>
        /// Each quality handler saves the level and moves the highlight through
        /// SetQualityButtonState before tracking.
        /// </summary>
        private void OnLowOpenButton()
        {
            SetQualityButtonState( GameSetttingMgr.EnumQuality.Low);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.huazhidi.ToString());
        }
        private void OnCentreOpenButton()
        {
            SetQualityButtonState(GameSetttingMgr.EnumQuality.Centre);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.huazhizhong.ToString());
        }
        private void OnHighOpenButton()
        {
            SetQualityButtonState( GameSetttingMgr.EnumQuality.High);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.huazhigao.ToString());
        }
        /// <summary>
        /// Saves the setting and shows only the indicator whose index equals the enum value, so
        /// QualityButtons must follow the EnumQuality order.
        /// </summary>
        private void SetQualityButtonState(GameSetttingMgr.EnumQuality num)
        {
            // Every quality click is saved through this write; Init also calls this method with
            // the stored value, which writes the same value back. For example, Centre turns on
            // button 1 and turns off buttons 0 and 2.
            GameSetttingMgr.QualitySetting = num;
            for (int i = 0; i < _bind.QualityButtons.Length; i++)
            {
                if (i == (int) num)
                {
                    GameObjectUtility.SetActiveSafe(_bind.QualityButtons[i], true);
                }
                else
                {
                    GameObjectUtility.SetActiveSafe(_bind.QualityButtons[i], false);
                }
            }
        }
        /// <summary>
        /// Passing true shows the bottom bar and hides the language drop-down; false does the
        /// opposite, so exactly one of the two is active.
        /// </summary>
        private void LanShowHide(bool bo)
        {
            GameObjectUtility.SetActiveSafe(_bind.Bottom, bo);
            GameObjectUtility.SetActiveSafe(_bind.BottomDrop, !bo);
        }
    }
}
