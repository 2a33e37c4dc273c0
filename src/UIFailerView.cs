/*
 * Fills the failure result screen each time it is shown: chapter title, star rating, level, task
 * list, three award rows and an animated experience bar. OnLoadingFinish binds the prefab's
 * references through UIFailerViewBind and hooks the three buttons. Every OnShow then calls Init,
 * which pushes fixed sample values through the Show methods. Award rows are built by cloning a
 * template item under its own parent and keeping the clones in lists, so the next show can destroy
 * them before building again. The Home, Replay and Continue handlers only write a log line.
 */
using System.Collections.Generic;
using DG.Tweening;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UIFailerView : UIViewBase
    {
        /// <summary>
        /// Created on the first load and reused afterwards; Init(rc) rebinds it to the current
        /// ReferenceCollector each time loading finishes.
        /// </summary>
        private UIFailerViewBind _bind;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = this.GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
                _bind = new UIFailerViewBind();
            _bind.Init(rc);
            ActionHelper.Add(_bind.HomeBtn.onClick, OnHomeBtn);
            ActionHelper.Add(_bind.ReplayBtn.onClick, OnReplayBtn);
            ActionHelper.Add(_bind.ContinueBtn.onClick, OnContinueBtn);
        }

        protected override void OnShow()
        {
            base.OnShow();
            this.Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Hides the root object after the base close logic has run.
            GameObjectUtility.SetActiveSafe(this.GameObject, false);
        }

        //name 名称；progress 进度；finished -true 完成  false 未完成
        private string[] name = new[] { "任务一", "任务二", "任务三" };

        /// <summary>
        /// Parallel to name and finished: entry i of each array describes the same task, and
        /// ShowTask only draws them when all three lengths match.
        /// </summary>
        private string[] progress = new[] { "3/3", "2/3", "1/3" };

        private bool[] finished = new[] { true, false, false };

        /// <summary>
        /// Holds only clones made by ShowEvaluateAward; the template itself is never added, so
        /// clearing the list never destroys it.
        /// </summary>
        private readonly List<GameObject> _evaluateItems = new List<GameObject>();

        private readonly List<GameObject> _sectionItems = new List<GameObject>();

        private void Init()
        {
            ShowSection("第二章 拯救研究所");
            ShowStarRating(1);
            ShowLv(1);
            ShowTask(name, progress, finished);
            ShowSettlementAward(11);
            ShowEvaluateAward(8);
            ShowSectionAward(12);
            ShowExp(2, 30, 30);
        }

        private void ShowSection(string name)
        {
            _bind.SectionText.text = name;
        }

        private void ShowStarRating(int num)
        {
            // Values outside 0 to 3 leave the stars as they were. 0 passes this check and reaches
            // the default case, which lights no stars. For example, 2 lights slots 0 and 1 and
            // greys slot 2.
            if (num < 0 || num > 3)
            { return; }
            else
            {
                switch (num)
                {
                    case 1: { ShowStars(1); break; }
                    case 2: { ShowStars(2); break; }
                    case 3: { ShowStars(3); break; }
                    default: { ShowStars(0); break; }
                }
            }
        }

        /// <summary>
        /// 显示星星
        /// </summary>
        /// <param name="num"></param>
        private void ShowStars(int num)
        {
            // StartHide must be at least as long as StartShow, since both are indexed by the same
            // i. Slot i is lit when i < num, so num 1 lights only slot 0.
            for (int i = 0; i < _bind.StartShow.Length; i++)
            {
                if (i < num)
                {
                    _bind.StartShow[i].gameObject.SetActive(true);
                    _bind.StartHide[i].gameObject.SetActive(false);
                }
                else
                {
                    _bind.StartShow[i].gameObject.SetActive(false);
                    _bind.StartHide[i].gameObject.SetActive(true);
                }
            }
        }

        private void ShowLv(int lv)
        {
            // For example, lv 1 gives "Lv 1".
            _bind.LvText.text = $"Lv {lv.ToString()}";
        }

        private void ShowExp(int lv, int oldExp, int addExp)
        {
            // Experience is measured against a fixed 100 here. With oldExp 30 and addExp 30, both
            // rates are 0.3: the bar starts 30 percent full and then gains another 30 percent.
            int expSum = 100;
            float oldRate = oldExp / (float)expSum;
            float addRate = addExp / (float)expSum;
            _bind.ExpImage1.fillAmount = oldRate;
            _bind.ExpAddText.text = "EXP " + addExp.ToString();
            Debug.Log(" _expImage1.rectTransform.sizeDelta. x" + _bind.ExpImage1.rectTransform.sizeDelta.x);
            // The gain bar starts where the old fill ends, at 10 units plus the old bar's width
            // times oldRate. For example, width 300 gives x = 10 + 90 = 100.
            _bind.ExpImage2.transform.localPosition = new Vector3(10 + _bind.ExpImage1.rectTransform.sizeDelta.x * oldRate, 0, 0);
            // Places the EXP label over the middle of the filled part of the gain bar, measured
            // from the bar's centre. With width 200 and rate 0.3, x = 30 - 100 = -70, raised 30
            // units.
            _bind.ExpAddText.transform.localPosition = new Vector3(_bind.ExpImage2.rectTransform.sizeDelta.x * addRate / 2.0f - _bind.ExpImage2.rectTransform.sizeDelta.x / 2.0f, 30, 0);
            // Reset to empty before the tween, so every show animates the gain from zero up to
            // addRate over two seconds with DOTween.
            _bind.ExpImage2.fillAmount = 0;
            Debug.Log("_bind.ExpImage2.fillAmount" + _bind.ExpImage2.fillAmount);
            _bind.ExpImage2.DOFillAmount(addRate, 2);
            Debug.Log("111111111111");
        }

        private PlayerLevelConfig GetPlayerLevelData(int lv)
        {
            return ConfigUtility.TryGet<PlayerLevelConfig>(lv);
        }

        //显示任务信息
        private void ShowTask(string[] name, string[] progress, bool[] isFinished)
        {
            // Any empty array sets every task row to its unfinished state (ImageHide shown) and
            // leaves the texts unchanged.
            if (name.Length == 0 || progress.Length == 0 || isFinished.Length == 0)
            {
                for (int i = 0; i < _bind.ImageShow.Length; i++)
                {
                    _bind.ImageShow[i].gameObject.SetActive(false);
                    _bind.ImageHide[i].gameObject.SetActive(true);
                }
            }
            else if (name.Length == progress.Length && name.Length == isFinished.Length)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    // Name and progress are joined with four spaces.
                    _bind.TaskText[i].text = $"{name[i]}    {progress[i]}";
                    _bind.ImageShow[i].gameObject.SetActive((isFinished[i]));
                    _bind.ImageHide[i].gameObject.SetActive(!(isFinished[i]));
                }
            }
        }

        #region 按钮

        private void OnHomeBtn()
        {
            Debug.Log("OnHomeBtn");
        }

        private void OnReplayBtn()
        {
            Debug.Log("OnReplayBtn");
        }

        private void OnContinueBtn()
        {
            Debug.Log("OnContinueBtn");
        }

        #endregion


        #region 展示奖励

        //结算奖励
        private void ShowSettlementAward(int awardSum)
        {
            // For example, awardSum 11 shows "X11".
            _bind.Item1Count1.text = "X" + awardSum.ToString();
        }

        //评价奖励
        private void ShowEvaluateAward(int count)
        {
            // The clones of an earlier show are destroyed first, so each show lists count items.
            _evaluateItems.ForEach(GameObject.Destroy);
            _evaluateItems.Clear();
            for (int i = 0; i < count; i++)
            {
                // Cloned under the template's parent with worldPositionStays false, so each clone
                // keeps the template's local layout. Each clone is then activated, so it shows
                // even if the template is hidden.
                GameObject obj = GameObject.Instantiate(_bind.Item2Dollar, _bind.Item2Dollar.transform.parent, false);
                _evaluateItems.Add(obj);
                obj.SetActive(true);
                // Every clone's count label gets the same fixed text. The label is found through
                // the clone's own ReferenceCollector, so the template must carry one with an
                // "Item2Count1" entry.
                obj.GetComponent<ReferenceCollector>()
                    .Get<GameObject>("Item2Count1").GetComponent<Text>().text = "X11";
            }
        }

        //章奖励（即章的一次性星级奖励，不是每关都有
        private void ShowSectionAward(int count)
        {
            // Destroys the clones kept from the previous show, then builds count new ones from
            // Item3Dollar.
            _sectionItems.ForEach(GameObject.Destroy);
            _sectionItems.Clear();
            for (int i = 0; i < count; i++)
            {
                GameObject obj = GameObject.Instantiate(_bind.Item3Dollar, _bind.Item3Dollar.transform.parent, false);
                _sectionItems.Add(obj);
                obj.SetActive(true);
                // Section clones are looked up with the same "Item2Count1" key as the evaluate
                // clones, so the Item3Dollar template must register its count label under that
                // name.
                obj.GetComponent<ReferenceCollector>()
                    .Get<GameObject>("Item2Count1").GetComponent<Text>().text = "X11";
            }
        }
        #endregion
    }
}
