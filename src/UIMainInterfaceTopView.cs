/*
 * The main screen's top bar: it shows account level, experience fill, money and gold totals and
 * red-point badges, and holds the five tabs that switch between main views. While the game is in
 * the Main state, Update polls the managers every frame but rewrites a field only when it differs
 * from its cached value. Each tab handler animates its tab, closes all views, opens its own view
 * and logs a click event. _curButtonIndex records the selected tab, so OpenLastView can reopen it.
 * PlayButtonAni shrinks the previously selected tab and enlarges the new one with short DOTween
 * animations.
 */
using System;
using UnityEngine;
using ETModel;
using DG.Tweening;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UIMainInterfaceTopView : UIViewBase
    {
        private UIMainInterfaceTopViewBind _bind;
        private MissionConfig _missionConfig;
        /// <summary>
        /// Index (0 to 4) of the selected tab into the bind arrays. It starts at 0 and is set to 2
        /// when loading finishes.
        /// </summary>
        private int _curButtonIndex;
        /// <summary>
        /// These caches hold the last shown values, and the Show methods compare against them to
        /// skip unchanged updates. Because they start at 0, a level, experience percent, money or
        /// gold of 0 leaves the prefab's text or fill untouched.
        /// </summary>
        private int _curLv = 0;
        private float _curExp = 0;
        private ulong _curMoneySum = 0;

        /// <summary>
        /// Thresholds for the B and M suffixes in the money and gold labels.
        /// </summary>
        private const ulong Billion = 1000000000;
        private const ulong Million = 1000000;

        private ulong _curGoldSum = 0;

        /// <summary>
        /// Selected and unselected tab sizes. They are passed to DOSizeDelta, which takes a
        /// Vector2, so z is dropped.
        /// </summary>
        private Vector3 _sizeDeltaNew = new Vector3(230f, 139f);
        private Vector3 _sizeDeltaOld = new Vector3(130f, 114f);
        /// <summary>
        /// All tab tweens last 0.1 seconds. The two Y values are the local heights the tab image
        /// moves to when its tab is selected or unselected.
        /// </summary>
        private const float _duration = 0.1f;
        private const float _newMoveYEndValue = 115f;
        private const float _oldMoveYEndValue = 57f;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UIMainInterfaceTopViewBind();
            }

            _bind.Init(rc);

            ActionHelper.Add(_bind.AccountButton.onClick, OnAccountButtonClicked);
            // Both add buttons open the store the same way tab 4 does, but each logs its own click
            // event.
            ActionHelper.Add(_bind.MoneyAddButton.onClick, () =>
            {
                OnStoreViewClicked();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.chaopiaojiahao.ToString());
            });
            ActionHelper.Add(_bind.GoldAddButton.onClick, () =>
            {
                OnStoreViewClicked();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.huangjinjiahao.ToString());
            });
            ActionHelper.Add(_bind.SettingButton.onClick, OnSettingButtonClicked);

            ActionHelper.Add(_bind.CommonButtonArr[0].onClick, OnCharactersViewClicked);
            ActionHelper.Add(_bind.CommonButtonArr[1].onClick, OnTeammatesViewClicked);
            ActionHelper.Add(_bind.CommonButtonArr[2].onClick, OnMainInterfaceViewClicked);
            ActionHelper.Add(_bind.CommonButtonArr[3].onClick, OnSuperWeaponViewClicked);
            ActionHelper.Add(_bind.CommonButtonArr[4].onClick, OnStoreViewClicked);

            // Shows the main tab (index 2) as selected from the start. Because _curButtonIndex is
            // still 0, this first call also sets tab 0 to its unselected state.
            PlayButtonAni(2);
        }

        protected override void OnShow()
        {
            base.OnShow();

            // Red points are recalculated on show. Init then redraws only the values that changed
            // since they were cached.
            ETModel.Game.RedPointMgr.UpdateRedPointState();

            this.Init();
        }

        protected override void OnClose()
        {
            base.OnClose();

            GameObjectUtility.SetActiveSafe(this.GameObject, false);
        }

        /// <summary>
        /// Overridden with an empty body, so the base ShowSound logic does not run for this view.
        /// </summary>
        protected override void ShowSound()
        {
        }

        public void Update()
        {
            // Polls only in the Main state; in other states the bar stays as last drawn.
            if (ETModel.Game.GameState == GameState.Main)
            {
                ShowLevel();
                ShowExpBar();
                ShowMoneySum();
                ShowGoldSum();
                UpdateRedPoint();
            }
        }

        private void UpdateRedPoint()
        {
            // Recalculates red-point state every frame before reading it.
            ETModel.Game.RedPointMgr.UpdateRedPointState();

            // The character badge lights if the character, weapon or skill red point is set, or if
            // a weapon item can level up.
            bool isAnyCharacterCanLevelUp = ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Character) ||
                                         ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Weapon) ||
                                         ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Skill) ||
                                         ETModel.Game.RedPointMgr.CheckRedPointItemLevelUp(ERedPointType.Weapon);
            GameObjectUtility.SetActiveSafe(_bind.CharacterRedPoint, isAnyCharacterCanLevelUp);

            bool isAnyTeammateCanLevelUp = ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Teamamte) ||
                                           ETModel.Game.RedPointMgr.CheckRedPointItemLevelUp(ERedPointType.Teamamte);
            GameObjectUtility.SetActiveSafe(_bind.TeamerRedPoint, isAnyTeammateCanLevelUp);

            GameObjectUtility.SetActiveSafe(_bind.BoxRedPoint, ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Box));
            
        }

        private void Init()
        {
            ShowLevel();
            ShowExpBar();
            ShowMoneySum();
            ShowGoldSum();
        }

        private void ShowLevel()
        {
            if (_curLv != ETModel.Game.AccountMgr.GetLevel())
            {
                _bind.LevelText.text = ETModel.Game.AccountMgr.GetLevel().ToString();
                _curLv = ETModel.Game.AccountMgr.GetLevel();
            }
        }

        private void ShowExpBar()
        {
            // Redraws only when the percentage moves by more than 0.01; for example, a change from
            // 0.505 to 0.512 is skipped.
            if (Math.Abs(_curExp - ETModel.Game.AccountMgr.GetExpPercent()) > 0.01f)
            {
                _bind.Exp.fillAmount = ETModel.Game.AccountMgr.GetExpPercent();
                _curExp = ETModel.Game.AccountMgr.GetExpPercent();
            }
        }

        private void ShowMoneySum()
        {
            if (_curMoneySum != ETModel.Game.ItemManager.Money)
            {
                _curMoneySum = ETModel.Game.ItemManager.Money;

                // Integer division truncates: 2,500,000,000 shows "2B", 1,999,999 shows "1M", and
                // 999,999 stays "999999".
                if (_curMoneySum >= Billion)
                {
                    _bind.MoneySum.text = string.Format("{0}B", _curMoneySum/Billion);
                }
                else if (_curMoneySum >= Million)
                {
                    _bind.MoneySum.text = string.Format("{0}M", _curMoneySum / Million);
                }
                else
                {
                    _bind.MoneySum.text = string.Format("{0}", _curMoneySum);
                }
            }
        }

        private void ShowGoldSum()
        {
            if (_curGoldSum != ETModel.Game.ItemManager.GoldBar)
            {
                // Uses the same B, M or plain format as ShowMoneySum, applied to GoldBar.
                _curGoldSum = ETModel.Game.ItemManager.GoldBar;

                if (_curGoldSum >= Billion)
                {
                    _bind.GoldSum.text = string.Format("{0}B", _curGoldSum / Billion);
                }
                else if (_curGoldSum >= Million)
                {
                    _bind.GoldSum.text = string.Format("{0}M", _curGoldSum / Million);
                }
                else
                {
                    _bind.GoldSum.text = string.Format("{0}", _curGoldSum);
                }
            }
        }

        private void OnAccountButtonClicked()
        {
            // Closes every open view before showing the account view.
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIAccountView>();

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhanghaodengji.ToString());
        }

        private void OnSettingButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UISettingView>();

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.shezhi.ToString());
        }

        public void OpenLastView()
        {
            // These indices match the CommonButtonArr bindings in OnLoadingFinish. Any other value
            // only writes a log line.
            switch (_curButtonIndex)
            {
                case 0:
                    OnCharactersViewClicked();
                    break;
                case 1:
                    OnTeammatesViewClicked();
                    break;
                case 2:
                    OnMainInterfaceViewClicked();
                    break;
                case 3:
                    OnSuperWeaponViewClicked();
                    break;
                case 4:
                    OnStoreViewClicked();
                    break;
                default:
                    UnityEngine.Debug.Log("界面数值超出了范围");
                    break;
            }
        }

        private void OnCharactersViewClicked()
        {
            PlayButtonAni(ButtonType.Character);

            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            // The callback passed to OnShowView runs Init(false, false) on the characters view.
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UICharactersView>((view)=>view.Init(false,false));

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.juese.ToString());
        }

        private void OnTeammatesViewClicked()
        {
            PlayButtonAni(ButtonType.Teammates);

            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesView>();

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyou.ToString());
        }

        private void OnMainInterfaceViewClicked()
        {
            PlayButtonAni(2);

            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIMainInterfaceView>();
            // The static Refresh is called right after the view is shown.
            UIMainInterfaceView.Refresh();

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.zhanyi.ToString());
        }

        private void OnSuperWeaponViewClicked()
        {
            // Only shows a tip; the selected tab and _curButtonIndex stay unchanged.
            UITipView.ShowTips(G.R("敬请期待"));
        }

        private void OnStoreViewClicked()
        {
            PlayButtonAni(ButtonType.Store);

            Game.Scene.GetComponent<UIMgrComponent>().OnCloseAllView();
            Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIStoreView>();

            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.shangdian.ToString());
        }

        public void PlayButtonAni(int newIndex)
        {
            // The old tab is restored before _curButtonIndex is overwritten. Passing the current
            // index runs OldState and then NewState on the same tab, which ends with its clicked
            // state shown.
            OldState( _curButtonIndex);
            _curButtonIndex = newIndex;
            NewState(_curButtonIndex);
        }

        private void NewState(int newIndex)
        {
            // The clicked variant is switched on first. The tab and its clicked button then grow
            // to 230 by 139, and the image rises to Y 115.
            ButtonState(newIndex, true);
            _bind.BtnObjArr[newIndex].DOSizeDelta(_sizeDeltaNew, _duration).SetEase(Ease.Flash);
            _bind.ClickedButtonArr[newIndex].DOSizeDelta(_sizeDeltaNew, _duration).SetEase(Ease.Flash);
            _bind.ImageArr[newIndex].DOLocalMoveY(_newMoveYEndValue, _duration).SetEase(Ease.Flash);
        }

        private void OldState(int oldIndex)
        {       
            // Shrinks the tab to 130 by 114 and lowers the image to Y 57. ButtonState then hides
            // the clicked variant and name and shows the plain button.
            _bind.BtnObjArr[oldIndex].DOSizeDelta(_sizeDeltaOld, _duration).SetEase(Ease.Flash);
            _bind.ClickedButtonArr[oldIndex].DOSizeDelta(_sizeDeltaOld, _duration).SetEase(Ease.Flash);
            _bind.ImageArr[oldIndex].DOLocalMoveY(_oldMoveYEndValue, _duration).SetEase(Ease.Flash);
       
            ButtonState(oldIndex, false);
        }

        private void ButtonState(int index, bool state)
        {
            // A state of true shows the clicked button and name label and hides the common button;
            // false does the reverse.
            _bind.CommonButtonArr[index].gameObject.SetActive(!state);
            _bind.ClickedButtonArr[index].gameObject.SetActive(state);
            _bind.NameArr[index].gameObject.SetActive(state);
        }

    }
}
