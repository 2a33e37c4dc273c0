/*
 * Shows the teammate list and a three-slot lineup of models: the player's own model in the middle
 * slot and up to two deployed teammates in the left and right slots. When loading finishes, one
 * list item is bound per teamer tid, reusing existing children of Content and instantiating the
 * rest from a template. Each show subscribes three currency events to RefreshData and refreshes
 * every item with its level config and model callbacks. It then loads the self and teammate
 * models. Update drives item injured states and level-up tips while the refresh flag is set. Close
 * stops that flag, clears the Teammates red point and unsubscribes.
 */
using ETModel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [HideInHierarchy]
    public class UITeammatesView : UIViewBase
    {
        private UITeammatesViewBind _bind;
        private CharacterConfig _characterConfig;
        private UICharacterModelMgr.ModeParameter _modeParameter;
        private bool _isStartTime = false;
        private UpLevelTipsMgr _uplevelTips;
        /// <summary>
        /// Loaded teammate models keyed by slot index: 0 for the left slot and 1 for the right.
        /// </summary>
        private Dictionary<int, UIcharacter> _teammateCacheDic;
        /// <summary>
        /// The player's own model. The first load's callback sets it, and later shows reuse it.
        /// </summary>
        private UIcharacter _selfCache;
        /// <summary>
        /// Model offset for most teammates; GetCharacterPosition switches tids 3, 5 and 9 to the
        /// special offset, which is 25 units further right on x.
        /// </summary>
        private Vector3 _commonPosition = new Vector3(-15, -145, -120);
        private Vector3 _specialPosition = new Vector3(10, -145, -120);

        private List<UITeammatesItem> _teammatesItemList;

        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
            _bind = new UITeammatesViewBind(rc);
            _bind.CloseButton.onClick.RemoveAllListeners();
            _bind.CloseButton.onClick.Add(OnCloseButtonClicked);
            _teammateCacheDic = new Dictionary<int, UIcharacter>();
            _uplevelTips = new UpLevelTipsMgr();
            _uplevelTips.SetTipsObj(_bind.LevelUpTips, _bind.TipsRoot);
            // Item objects are bound once here. RefreshData later expects _teammatesItemList to
            // hold an entry for every tid, in the same order.
            InitTeammateItem();

        }

        protected override void OnShow()
        {
            base.OnShow();
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_money", MoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_gold", MoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_admoneycount", MoneyUpdateGameEvent);
            this.Init();
        }

        protected override void OnClose()
        {
            base.OnClose();
            _uplevelTips.CloseAll();
            GameObjectUtility.SetActiveSafe(GameObject, false);
            _isStartTime = false;
            Game.RedPointMgr.ClearRedPointState(ERedPointType.Teammates);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_money", MoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_gold", MoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_admoneycount", MoneyUpdateGameEvent);
        }

        public void Update()
        {
            // Set by RefreshData and cleared on close, so ticking starts only after the items have
            // data. Each tick passes the unbiased current time in seconds to every item.
            if (_isStartTime)
            {
                var nowTime = TimeHelper.UnbiasedTimeNowSeconds();
                for (int i = 0; i < _teammatesItemList.Count; i++)
                {
                    _teammatesItemList[i].InjuredState(nowTime);
                }
                _uplevelTips?.UpdateUpLevelTips();
            }
        }

        /// <summary>
        /// Index of the last active model child found in each slot by HideModel.
        /// </summary>
        private int _leftIndex = -1;
        private int _midIndex = -1;
        private int _rightIndex = -1;

        public void Init()
        {
            RefreshData();
            LoadSelfModel();
            LoadCacheModel();
        }

        private void MoneyUpdateGameEvent(object arg)
        {
            RefreshData();
        }

        private void InitTeammateItem()
        {
            GameObject go = null;
            var tids = Game.TeamerMgr.GetTeamerTids();
            _teammatesItemList = new List<UITeammatesItem>();
            for (int i = 0; i < tids.Length; i++)
            {
                // Existing children of Content are reused in order. When there are more tids than
                // children, the rest are instantiated from the TeammateItem template and placed by
                // local position under Content.
                if (i < _bind.Content.childCount)
                {
                    go = _bind.Content.GetChild(i).gameObject;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(_bind.TeammateItem, _bind.Content, false);
                }
                GameObjectUtility.SetActiveSafe(go, true);
                var uiitem = new UITeammatesItem(go.GetComponent<ReferenceCollector>());
                _teammatesItemList.Add(uiitem);
                // Names run from Teammates1 upward in tid order.
                go.gameObject.name = string.Format("Teammates{0}", i + 1);
                uiitem.ShowUpLevelTips = ShowUplevelTips;
            }
        }

        private void ShowUplevelTips(Transform transform, int teamerId, string tipsText)
        {
            _uplevelTips.ShowTips(tipsText, teamerId, transform);
        }

        private void RefreshData()
        {
            var tids = Game.TeamerMgr.GetTeamerTids();
            TeamerLevelConfig levelConfig;
            TeamerData data;
            for (int i = 0; i < tids.Length; i++)
            {
                // A tid without teamer data is shown with its level 1 config, and null is passed
                // as its data.
                data = Game.TeamerMgr.GetTeamerDataByTid(tids[i]);
                if (data != null)
                {
                    levelConfig = Game.TeamerMgr.GetTeamerConfig(tids[i], data.Level);
                }
                else
                {
                    levelConfig = Game.TeamerMgr.GetTeamerConfig(tids[i], 1);
                }
                // Each item gets callbacks to load or dispose slot models, to hide the shown
                // models and to pick the model position for a tid.
                _teammatesItemList[i].RefreshData(levelConfig, data, OnSelectTeamer, OnUnSelectTeamer, HideModel, GetCharacterPosition);
            }
            HideAllShadow();
            _isStartTime = true;
        }

        /// <summary>
        /// 隐藏所有小队的阴影
        /// </summary>
        private void HideAllShadow()
        {
            // The middle shadow is always shown. The left and right shadows show only when lineup
            // index 0 or 1 holds a teamer.
            GameObjectUtility.SetActiveSafe(_bind.Shadow1, Game.TeamerMgr.GetTeamerByIndex(0) != null);
            GameObjectUtility.SetActiveSafe(_bind.Shadow2, true);
            GameObjectUtility.SetActiveSafe(_bind.Shadow3, Game.TeamerMgr.GetTeamerByIndex(1) != null);
        }

        /// <summary>
        /// 隐藏正显示的小队模型
        /// </summary>
        public void HideModel()
        {
            // For each slot, every active child is hidden and its index recorded. With several
            // active children, the last one's index is kept.
            for (int i = 0; i < _bind.TmTrans1.childCount; i++)
            {
                if (_bind.TmTrans1.GetChild(i).gameObject.activeSelf)
                {
                    _leftIndex = i;
                    GameObjectUtility.SetActiveSafe(_bind.TmTrans1.GetChild(i).gameObject, false);
                }
            }
            for (int i = 0; i < _bind.TmTrans2.childCount; i++)
            {
                if (_bind.TmTrans2.GetChild(i).gameObject.activeSelf)
                {
                    _midIndex = i;
                    GameObjectUtility.SetActiveSafe(_bind.TmTrans2.GetChild(i).gameObject, false);
                }
            }
            for (int i = 0; i < _bind.TmTrans3.childCount; i++)
            {
                if (_bind.TmTrans3.GetChild(i).gameObject.activeSelf)
                {
                    _rightIndex = i;
                    GameObjectUtility.SetActiveSafe(_bind.TmTrans3.GetChild(i).gameObject, false);
                }
            }
        }

        private UICharacterModelMgr.ModeParameter InitCharacterParent(int tid, Transform transform, Vector3 modePos, Vector3 modeRot, Vector3 modeScale, int layer)
        {
            return new UICharacterModelMgr.ModeParameter(tid, transform, modePos, modeRot, modeScale, layer);
        }

        /// <summary>
        /// 加载自己的模型
        /// </summary>
        private void LoadSelfModel()
        {
            //第一次加载
            if (_bind.TmTrans2.childCount <= 0)
            {
                // An empty middle slot means the self model has not been created yet; it loads
                // asynchronously into _selfCache.
                var selfModeParameter = InitCharacterParent(Game.CreatureData.TableId, _bind.TmTrans2, new Vector3(-15, -155, -200), new Vector3(1, 180, 0), new Vector3(150, 150, 150), (int)LayerEnum.UI);
                UICharacterModelMgr.GetInstance().CreateCharacterModel(selfModeParameter, (uicharacter) =>
                {
                    _selfCache = uicharacter;
                });
                GameObjectUtility.SetActiveSafe(_bind.Shadow2, true);
            }
            else
            {
                // Later shows reuse the cached model: its guns are hidden, CreateSelfEquipMode
                // re-equips it from the current creature config, and the slot's first child is
                // activated. This relies on _selfCache having been set by the first load's
                // callback.
                HideAllGuns();
                CreatureConfig config = ConfigUtility.TryGet<CreatureConfig>(Game.CreatureData.TableId);
                UICharacterModelMgr.GetInstance().CreateSelfEquipMode(_selfCache, (int)LayerEnum.UI, config);
                GameObjectUtility.SetActiveSafe(_bind.TmTrans2.GetChild(0).gameObject, true);
            }
        }

        /// <summary>
        /// 加载正在显示的模型
        /// </summary>
        private void LoadCacheModel()
        {
            // Lineup index 0 maps to the left slot and index 1 to the right, each with its own
            // rotation. An empty index disposes that slot's cached model.
            for (int i = 0; i < 2; i++)
            {
                var teamerData = Game.TeamerMgr.GetTeamerByIndex(i);
                if (teamerData != null)
                {
                    // A SelectIndex of -1 skips the model load for that teamer, but its shadow is
                    // still shown.
                    var levelConfig = Game.TeamerMgr.GetTeamerConfig(teamerData.Tid, teamerData.Level);
                    if (i == 0)
                    {
                        //加载出场小队1的模型
                        if (teamerData.SelectIndex != -1)
                        {
                            var modeParameter = InitCharacterParent(levelConfig.CreatureID, _bind.TmTrans1, GetCharacterPosition(teamerData.Tid), new Vector3(5f, 195f, 0f), new Vector3(145, 145, 145), (int)LayerEnum.UI);
                            OnSelectTeamer(0, modeParameter);
                        }
                        GameObjectUtility.SetActiveSafe(_bind.Shadow1, true);
                    }
                    else
                    {
                        //加载出战小队3的模型
                        if (teamerData.SelectIndex != -1)
                        {
                            var modeParameter = InitCharacterParent(levelConfig.CreatureID, _bind.TmTrans3, GetCharacterPosition(teamerData.Tid), new Vector3(1f, 150f, 0), new Vector3(145, 145, 145), (int)LayerEnum.UI);
                            OnSelectTeamer(1, modeParameter);
                        }
                        GameObjectUtility.SetActiveSafe(_bind.Shadow3, true);
                    }
                }
                else
                {
                    OnUnSelectTeamer(i);
                }
            }
        }

        private void OnSelectTeamer(int index, UICharacterModelMgr.ModeParameter modeParameter)
        {
            // Any model already in the slot is disposed before the new one loads. The stale entry
            // stays in the dictionary until the callback replaces it, disposing it first in case
            // it is a model that finished loading after this select.
            if (_teammateCacheDic.TryGetValue(index, out var cache))
            {
                cache.Dispose();
            }
            UICharacterModelMgr.GetInstance().CreateCharacterModel(modeParameter, (uicharacter) =>
            {
                if (_teammateCacheDic.TryGetValue(index, out var loaded))
                {
                    loaded.Dispose();
                }
                _teammateCacheDic[index] = uicharacter;
            });
        }

        private void OnUnSelectTeamer(int index)
        {
            // The disposed model stays in the dictionary. The next select for this slot disposes
            // whatever entry is present before loading a new one.
            if (_teammateCacheDic.TryGetValue(index, out var cache))
            {
                cache?.Dispose();
            }
        }

        private Vector3 GetCharacterPosition(int tid)
        {
            if (tid == 3 || tid == 5 || tid == 9)
            {
                return _specialPosition;
            }
            else
            {
                return _commonPosition;
            }
        }

        private void ShowTmClose1Button(bool bo)
        {
            GameObjectUtility.SetActiveSafe(_bind.TmClose1Button.gameObject, bo);
        }

        private void ShowTmClose3Button(bool bo)
        {
            GameObjectUtility.SetActiveSafe(_bind.TmClose3Button.gameObject, bo);
        }

        private void OnCloseButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UITeammatesView>(this);
            _isStartTime = false;
        }

        /// <summary>
        /// 特殊处理，隐藏自己的所有枪支
        /// </summary>
        private void HideAllGuns()
        {
            // Expects the middle slot's first child to carry a CommonSlotBind. Every child of both
            // main gun mounts is deactivated, so the re-equip starts with no guns showing.
            var bind = _bind.TmTrans2.GetChild(0).gameObject.GetComponent<CommonSlotBind>();
            for (int i = 0; i < bind.MainGunL.transform.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(bind.MainGunL.transform.GetChild(i).gameObject, false);
            }
            for (int i = 0; i < bind.MainGunR.transform.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(bind.MainGunR.transform.GetChild(i).gameObject, false);
            }
        }
    }
}
