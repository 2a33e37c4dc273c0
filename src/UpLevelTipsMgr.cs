/*
 * Shows short rising text tips grouped by a teamer id. SetTipsObj must be called first with the
 * tip template and its root. ShowTips clones the template, places it at the root-local point over
 * a world Transform, stamps the current time and appends it to that teamer's list.
 * UpdateUpLevelTips advances motion and fade by Time.deltaTime, so it is driven once per frame:
 * per teamer, the first five tips rise and fade and are destroyed after 1.5 seconds. CloseAll
 * destroys every tip but keeps the teamer keys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    /// <summary>
    /// 升级说明tips
    /// </summary>
    public class UpLevelTipsMgr
    {
        class TipsItem
        {
            public float BeginTime;
            public Vector2 BeginPos;
            public GameObject ItemObj;
            public RectTransform ItemRectTransform;
            public ETModel.UIText Text;
            public CanvasGroup CanvasGroup;

            public void InitObj(GameObject obj)
            {
                ItemObj = obj;
                ItemRectTransform = obj.transform as RectTransform;
                Text = ItemObj.GetComponentInChildren<ETModel.UIText>();
                CanvasGroup = ItemObj.GetComponent<CanvasGroup>();
            }

            public void InitData(Vector2 beginPos, string text, float beginTime)
            {
                BeginPos = beginPos;
                Text.text = text;
                BeginTime = beginTime;
                (ItemObj.transform as RectTransform).anchoredPosition = BeginPos;
                GameObjectUtility.SetActiveSafe(ItemObj, true);
            }

            /// <summary>
            /// Destroys the object and drops the reference; the TipsItem is not used again.
            /// </summary>
            public void Destroy()
            {
                UnityEngine.Object.Destroy(ItemObj);
                ItemObj = null;
            }
        }

        private Queue<TipsItem> _pool;
        private GameObject _tipsObj;
        private RectTransform _tipsRoot;
        /// <summary>
        /// Tips are kept in arrival order per teamer id; list position decides each tip's target
        /// height and whether it is visible.
        /// </summary>
        private Dictionary<int, List<TipsItem>> _upLevelTips;

        public UpLevelTipsMgr()
        {
            _pool = new Queue<TipsItem>();
            _upLevelTips = new Dictionary<int, List<TipsItem>>();
        }


        public void SetTipsObj(GameObject obj, GameObject tipsRoot)
        {
            _tipsObj = obj;
            _tipsRoot = tipsRoot.transform as RectTransform;
        }

        public void ShowTips(string text,int teamerId, Transform beginTransform)
        {
            var tipsItem = GetTipsItem();
            // The world position goes to screen space, then to a point local to _tipsRoot, so the
            // tip starts over that Transform.
            Vector2 point = UIUtility.UIWorldToScreenPoint(beginTransform.position);
            Vector2 localPoint = UIUtility.ScreenPointToLocalPoint(_tipsRoot, point);
            tipsItem.InitData(localPoint, text, Time.time);
            if (!_upLevelTips.ContainsKey(teamerId))
            {
                _upLevelTips[teamerId] = new List<TipsItem>();
            }
            _upLevelTips[teamerId].Add(tipsItem);
        }

        public void UpdateUpLevelTips()
        {
            foreach (var item in _upLevelTips)
            {
                UpdateTipsItemList(item.Value);
            }
        }

        public void CloseAll()
        {
            // Entries are nulled and the lists cleared, but the keys remain, so later ShowTips
            // calls reuse those lists.
            foreach (var item in _upLevelTips)
            {
                var list = item.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Destroy();
                    list[i] = null;
                }
                list.Clear();
            }
        }

        private void UpdateTipsItemList(List<TipsItem> list)
        {
            var destroyList = new List<TipsItem>();
            TipsItem item = null;
            for (int i = 0; i < list.Count; i++)
            {
                item = list[i];

                // Only the first _showCount (5) tips of a teamer are visible; later ones stay
                // hidden and still, their clock held, until earlier ones expire.
                GameObjectUtility.SetActiveSafe(item.ItemObj, i < _showCount);
                if (i >= _showCount)
                {
                    item.BeginTime = Time.time;
                }
                else
                {
                    // Tips past _overTime (1.5 s) are collected and removed after the loop,
                    // because removing them inside it would shift the indices being walked.
                    if (Time.time - item.BeginTime >= _overTime)
                    {
                        //超过时间
                        destroyList.Add(item);
                        continue;
                    }

                    UpdateMove(item, i);
                    UpdateAlpha(item);
                }
            }
            for (int i = 0; i < destroyList.Count; i++)
            {
                list.Remove(destroyList[i]);
                destroyList[i].Destroy();
            }
            destroyList.Clear();
        }


        private float _height = 60f;
        private float _overTime = 1.5f;
        private float _beginAlphaTime = 0.5f;
        private int _showCount = 5;

        private void UpdateMove(TipsItem tipsItem, int index)
        {
            var pos = new Vector2();
            // The target is (5 - index) * 60 above the start, so index 0 rises 300 and index 4
            // rises 60. Speed is twice that distance per second, so a tip reaches its target in
            // about half a second and is then clamped.
            var y = (_showCount - index) * _height + tipsItem.BeginPos.y;
            pos = tipsItem.ItemRectTransform.anchoredPosition;

            if (pos.y < y)
            {
                pos.y += Time.deltaTime * 2f * (_showCount - index) * _height;
            }

            if (pos.y > y)
            {
                pos.y = y;
            }

            tipsItem.ItemRectTransform.anchoredPosition = pos;
        }

        private void UpdateAlpha(TipsItem tipsItem)
        {
            // After 0.5 s the alpha falls by deltaTime each frame, about one unit per second, so a
            // tip starting at 1 is near 0 by its 1.5 s expiry.
            if (Time.time - tipsItem.BeginTime > _beginAlphaTime)
            {
                tipsItem.CanvasGroup.alpha -= Time.deltaTime;
            }
        }

        private TipsItem GetTipsItem()
        {
            // Each tip is a new clone of _tipsObj under _tipsRoot.
            var obj = UnityEngine.Object.Instantiate(_tipsObj, _tipsRoot);
            var item = new TipsItem();
            item.InitObj(obj);
            return item;
        }
    }
}
