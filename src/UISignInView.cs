/*
 * Runs the seasonal sign-in window. On load it builds an id-to-SigninConfig dictionary, binds the
 * UI, and wraps each child of the grid root in a UISignInItem that has ResetView as its callback.
 * Every show, and every successful sign-in, calls ResetView, which fetches the group's ids and the
 * current id and updates the items pairwise. Close invokes UpdateRedPoint before closing the view.
 */
namespace ETHotfix
{
    using System;
    using System.Collections.Generic;
    using ETModel;
    using UnityEngine;

    /// <summary>
    /// 季度签到界面
    /// </summary>
    [ObjectSystem]
    public class UISignInViewAwakeSystem : AwakeSystem<UISignInView, UIInfo, GameObject>
    {
        public override void Awake(UISignInView self, UIInfo info, GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }

    [HideInHierarchy]
    public class UISignInView : UIViewBase
    {
        private UISignInViewBind _bind;
        private Transform _itemsRoot;
        /// <summary>
        /// Keyed by config Id; Dictionary.Add throws if two configs share an Id.
        /// </summary>
        private Dictionary<int, SigninConfig> _signinConfigDic;
        private List<UISignInItem> _itemList;

        public Action UpdateRedPoint;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();

            _signinConfigDic = new Dictionary<int, SigninConfig>();
            var configs = ConfigUtility.GetAll<SigninConfig>();
            for (int i = 0; i < configs.Length; i++)
            {
                var config = configs[i] as SigninConfig;
                _signinConfigDic.Add((int)config.Id, config);
            }

            var reference = this.GameObject.GetComponent<ReferenceCollector>();
            if (this._bind == null)
            {
                this._bind = new UISignInViewBind();
            }
            this._bind.Init(reference);

            _bind.CloseBtn.onClick.Add(Close);

            _itemsRoot = _bind.ItemGridRoot.transform;
            InitItems();
        }

        protected override void OnShow()
        {
            base.OnShow();

            ResetView();
        }


        protected override void OnClose()
        {
            base.OnClose();

            GameObjectUtility.SetActiveSafe(GameObject, false);
        }

        /// <summary>
        /// The item list is emptied and released before the base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            this._itemList.Clear();
            this._itemList = null;
            base.OnDispose();
        }

        /// <summary>
        /// 初始化Item数据
        /// </summary>
        private void InitItems()
        {
            if (this._itemList == null) //初始化item列表
            {
                _itemList = new List<UISignInItem>();
            }

            // One item wrapper is made for each child already in the grid; no cells are created
            // here.
            int childCount = _itemsRoot.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var childNode = _itemsRoot.GetChild(i);
                var uiSignInItem = new UISignInItem();
                uiSignInItem.InitItem(childNode.gameObject, ResetView);
                _itemList.Add(uiSignInItem);
            }
        }

        /// <summary>
        /// 重置界面，刷新显示状态
        /// </summary>
        private void ResetView()
        {
            int[] tidsGroup = Game.SignInMgr.GetSigninConfigsGroup();
            int curTid = Game.SignInMgr.GetCurSinginTid();

            // Bounded by both counts; for example, 7 cells and 5 ids update the first five cells
            // and leave the last two unchanged.
            for (int i = 0; i < _itemList.Count && i < tidsGroup.Length; i++)
            {
                _itemList[i].UpdateItem(tidsGroup[i], curTid);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void Close()
        {
            // The red-point callback runs before the view closes, so the indicator reflects any
            // sign-in made in this session.
            UpdateRedPoint?.Invoke();
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UISignInView>(this);
        }
    }
}
