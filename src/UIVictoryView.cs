/*
 * Renders a level-result panel from fixed sample values. When the prefab finishes loading, the
 * bind is filled from the root's ReferenceCollector and the four buttons get their handlers. Each
 * show runs Init, which writes the chapter title, stars, level, task rows, reward counts and
 * experience bar into the bound widgets. The two reward lists clone a template beside itself and
 * keep the clones in lists, so the next show destroys them before cloning again. The experience
 * bar uses two filled images: the second sits where the first's fill ends and is tweened up from
 * empty. Closing the panel deactivates its root GameObject.
 */
using System.Collections.Generic;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ETHotfix
{
    /// <summary>
    /// Passes the framework's awake event for UIVictoryView, with its UIInfo and root GameObject,
    /// on to the view's own Awake.
    /// </summary>
    [ObjectSystem]
    public class UIVictoryViewAwakeSystem : AwakeSystem<UIVictoryView, UIInfo, GameObject>
    {
        public override void Awake(UIVictoryView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UIVictoryView : UIViewBase
    {
        /// <summary>
        /// Created on the first load and reused afterwards, but re-initialized from the collector
        /// on every load.
        /// </summary>
        private UIVictoryViewBind _bind;

        /// <summary>
        /// Row i of name, progress and finished describes one task; ShowTask writes rows only when
        /// the three arrays have the same length.
        /// </summary>
        private string[] name = new string[]
        {
        "任务一",
        "任务二",
        "任务三",
        };
        private string[] progress = new string[]
        {
        "3/3",
        "2/3",
        "1/3",
        };
        private bool[] finished = new bool[]
        {
        true,
        false,
        false,
        };

        /// <summary>
        /// Holds only the clones made by ShowEvaluateAward, never the template, so the next call
        /// can destroy exactly those.
        /// </summary>
        private readonly List<GameObject> _evaluateItems = new List<GameObject>();

        /// <summary>
        /// Holds only the clones made by ShowSectionAward, for the same destroy-before-refill step.
        /// </summary>
        private readonly List<GameObject> _sectionItems = new List<GameObject>();

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            // The bind is filled from this collector before the button registrations below, which
            // read their buttons from _bind.
            var rc = GameObject.GetComponent<ReferenceCollector>();
            if (_bind == null)
            {
                _bind = new UIVictoryViewBind();
            }
            _bind.Init(rc);
            _bind.HomeBtn.onClick.Add(this.OnHomeBtn);
            _bind.ReplayBtn.onClick.Add(this.OnReplayBtn);
            _bind.NextBtn.onClick.Add(this.OnNextBtn);
            _bind.ContinueBtn.onClick.Add(this.OnContinueBtn);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Init rewrites every widget on each show, and the reward lists replace their earlier
            // clones rather than adding to them.
            this.Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            // The base close logic runs first, then the root object is hidden.
            GameObjectUtility.SetActiveSafe(GameObject, false);
        }

        private void Init()
        {
            this.ShowSection("第一章 开始的旅程");
            this.ShowStarRating(1);
            this.ShowLv(1);
            this.ShowTask(name, progress, finished);
            this.ShowSettlementAward(11);
            this.ShowEvaluateAward(8);
            this.ShowSectionAward(12);
            // With oldExp 30 and addExp 30 against the fixed maximum of 100, each bar shows 0.3 of
            // its width.
            this.ShowExp(2, 30, 30);

        }

        /// <summary>
        /// 显示章节
        /// </summary>
        /// <param name="name"></param>
        private void ShowSection(string name)
        {
            _bind.SectionText.text = name;
        }
        /// <summary>
        /// 显示评星
        /// </summary>
        /// <param name="num"></param>
        private void ShowStarRating(int num)
        {
            // Values outside 0..3 leave the stars untouched; 0 falls to the default case and hides
            // every star.
            if (num < 0 || num > 3)
            {

            }
            else
            {
                switch (num)
                {
                    case 1:
                        ShowStars(1);
                        break;
                    case 2:
                        ShowStars(2);
                        break;
                    case 3:
                        ShowStars(3);
                        break;
                    default:
                        ShowStars(0);
                        break;
                }
            }

        }
        private void ShowStars(int num)
        {
            // StartShow and StartHide are paired by index, so StartHide needs at least
            // StartShow.Length entries; for num 2 with three slots, slots 0 and 1 show the lit
            // star and slot 2 shows the dim one.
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
        /// <summary>
        /// 显示等级
        /// </summary>
        /// <param name="lv"></param>
        private void ShowLv(int lv)
        {
            // For lv 1 this gives "Lv 1".
            _bind.LvText.text = string.Format("Lv {0}", lv.ToString());

        }
        /// <summary>
        /// 显示经验信息
        /// </summary>
        private void ShowExp(int lv, int oldExp, int addExp)
        {
            int maxExp = 100;         

            // Both ratios are fractions of the same 100-point bar, so 30 becomes 0.3. Neither
            // value is clamped here.
            float oldP = (float)oldExp / maxExp;
            float newP = (float)addExp / maxExp;

            //第一条经验条 满格-进度条 两张图重叠   第二条 根据新增经验，动增   文字在中间
            _bind.ExpImage1.fillAmount = oldP;
            _bind.ExpAddText.text = "EXP " + addExp.ToString();

            Debug.Log(" _expImage1.rectTransform.sizeDelta. x" + _bind.ExpImage1.rectTransform.sizeDelta.x);
            // ExpImage2 begins where ExpImage1's fill ends: 10 plus the bar width times oldP. With
            // a 400-wide bar and oldP 0.3 it sits at x = 130.
            _bind.ExpImage2.transform.localPosition = new Vector3(10 + _bind.ExpImage1.rectTransform.sizeDelta.x * oldP, 0, 0);

            // Centres the label over the new segment: half its filled width minus half the full
            // width. With width 400 and newP 0.3 that is 60 - 200 = -140, left of ExpImage2's
            // centre, and y is raised 30.
            _bind.ExpAddText.transform.localPosition = new Vector3(_bind.ExpImage2.rectTransform.sizeDelta.x * newP / 2 - _bind.ExpImage2.rectTransform.sizeDelta.x / 2, 30, 0);
            // Resetting the fill to 0 before the DOTween fill tween makes the new segment grow
            // from empty over 2 seconds on every show.
            _bind.ExpImage2.fillAmount = 0;
            _bind.ExpImage2.DOFillAmount(newP, 2f);

        }
        /// <summary>
        /// 玩家等级数据
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        private PlayerLevelConfig GetPlayerLevelData(int lv)
        {
         return   ConfigUtility.TryGet<PlayerLevelConfig>(lv);
        }




        /// <summary>
        /// 展示任务
        /// </summary>
        /// <param name="name"></param>
        /// <param name="progress"></param>
        /// <param name="isFinished"></param>
        private void ShowTask(string[] name, string[] progress, bool[] isFinished)
        {
            //没有任务显示某个默认状态
            //根据任务列表数据 显示文本

            if (name.Length == 0 || progress.Length == 0 || isFinished.Length == 0)
            {
                // If any array is empty, every row is marked unfinished and the task texts are
                // left as they were.
                for (int i = 0; i < _bind.ImageShow.Length; i++)
                {
                    _bind.ImageShow[i].gameObject.SetActive(false);
                    _bind.ImageHide[i].gameObject.SetActive(true);
                }
            }
            // TaskText, ImageShow and ImageHide need at least name.Length entries. With the sample
            // data, row 0 shows the first name followed by "3/3" and its finished image.
            if (name.Length == progress.Length && name.Length == isFinished.Length)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    _bind.TaskText[i].text = string.Format("{0}    {1}", name[i], progress[i]);
                    _bind.ImageShow[i].gameObject.SetActive(isFinished[i]);
                    _bind.ImageHide[i].gameObject.SetActive(!isFinished[i]);
                }
            }

        }
        /// <summary>
        /// 返回按钮
        /// </summary>
        private void OnHomeBtn()
        {
            // This handler and the three below it only write the click to the log.
            Debug.Log("OnHomeBtn");
        }
        /// <summary>
        /// 重播
        /// </summary>
        private void OnReplayBtn()
        {
            Debug.Log("OnReplayBtn");
        }
        /// <summary>
        /// 下一关
        /// </summary>
        private void OnNextBtn()
        {
            Debug.Log("OnNextBtn");
        }
        /// <summary>
        /// 继续按钮
        /// </summary>
        private void OnContinueBtn()
        {
            Debug.Log("OnContinueBtn");
        }
        /// <summary>
        /// 显示结算奖励
        /// </summary>
        private void ShowSettlementAward(int awardSum)
        {
            // An awardSum of 11 shows "X11".
            _bind.Item1Count1.text = "X" + awardSum.ToString();

        }
        /// <summary>
        /// 显示评价奖励
        /// </summary>
        private void ShowEvaluateAward(int count)
        {
            // Each call adds this many copies after the template; the copies of an earlier show
            // are destroyed first.
            _evaluateItems.ForEach(GameObject.Destroy);
            _evaluateItems.Clear();
            for (int i = 0; i < count; i++)
            {
                // Each copy is parented beside the template with worldPositionStays false, which
                // keeps its local layout. Copies are activated explicitly, so the template itself
                // may stay hidden.
                var obj = GameObject.Instantiate(_bind.Item2Dollar, _bind.Item2Dollar.transform.parent, false);
                _evaluateItems.Add(obj);
                obj.SetActive(true);
                // Each copy's count label is found through the copy's own ReferenceCollector and
                // set to a fixed text.
                obj.GetComponent<ReferenceCollector>().Get<GameObject>("Item2Count1").GetComponent<Text>().text = "X11";
            }

          
        }
        /// <summary>
        /// 显示章节奖励
        /// </summary>
        private void ShowSectionAward(int count)
        {
            // Follows the same pattern as ShowEvaluateAward, using the Item3Dollar template. A
            // count of 12 leaves 12 copies plus the template under the parent.
            _sectionItems.ForEach(GameObject.Destroy);
            _sectionItems.Clear();
            for (int i = 0; i < count; i++)
            {
                var obj = GameObject.Instantiate(_bind.Item3Dollar, _bind.Item3Dollar.transform.parent, false);
                _sectionItems.Add(obj);
                obj.SetActive(true);
                obj.GetComponent<ReferenceCollector>().Get<GameObject>("Item2Count1").GetComponent<Text>().text = "X11";
            }

        }





    }
}
