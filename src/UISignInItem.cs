/*
 * Controls one day cell on the sign-in board. InitItem binds the cell and wires its three buttons,
 * keeping the parent's refresh callback. UpdateItem compares the cell's config id with the
 * player's current id to choose its state: earlier ids show as rewarded, the current id shows a
 * sign-in button when CheckSignin allows it, and later ids get the toggled effects. A successful
 * sign-in shows the reward, calls the parent callback, and records a button event.
 */
namespace ETHotfix
{
    using System;
    using ETModel;
    using UnityEngine;
    public class UISignInItem
    {
        private GameObject _itemObj;
        private UISignInViewItemBind _bind;
        private int _configTid;
        private int _curTid;
        private Action _signinCallBack;

        /// <summary>
        /// 初始化Item
        /// </summary>
        /// <param name="itemObj"></param>
        /// <param name="signinCallBack"></param>
        public void InitItem(GameObject itemObj, Action signinCallBack)
        {
            // The bind is built from the first object passed in and reused on later calls.
            if (this._bind == null)
            {
                var reference = itemObj.GetComponent<ReferenceCollector>();
                this._bind = new UISignInViewItemBind();
                this._bind.Init(reference);
            }

            this._itemObj = itemObj;

            _signinCallBack = signinCallBack;

            // Listeners are cleared before being added, so calling InitItem more than once on the
            // same object does not stack the handlers.
            _bind.SignInBtn.onClick.RemoveAllListeners();
            _bind.RewardedBtn.onClick.RemoveAllListeners();
            _bind.NoSignInBtn.onClick.RemoveAllListeners();
            _bind.SignInBtn.onClick.Add(OnSignIn);
            _bind.RewardedBtn.onClick.Add(OnRewarded);
            _bind.NoSignInBtn.onClick.Add(OnNoSignin);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="configTid">签到项的配置数据</param>
        /// <param name="curTid">当前玩家的季度签到进度数据</param>
        public void UpdateItem(int configTid,int curTid)
        {
            _configTid = configTid;
            _curTid = curTid;

            // Trace with current id 5: cell 7 has 5 < 7, so it is true. Cell 5 is true only when
            // CheckSignin returns false. Cell 3 is false.
            bool isBehindToday = _curTid < _configTid;
            isBehindToday |= _configTid == _curTid && !Game.SignInMgr.CheckSignin();

            // The sign-in button appears only on the current cell while CheckSignin allows signing
            // in. RewardedObj marks every cell before the current one.
            GameObjectUtility.SetActiveSafe(_bind.SignInBtn.gameObject, _configTid == _curTid && Game.SignInMgr.CheckSignin());
            GameObjectUtility.SetActiveSafe(_bind.RewardedObj, _curTid > _configTid);

            SigninConfig config = ConfigUtility.TryGet<SigninConfig>(_configTid);

            ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(config.RewardIDs[0]);

            if (itemConfig.Type == (int)EItemType.GunBody)
            {
                _bind.Icon.enabled = false;

                var gunConfig = ConfigUtility.TryGet<GunBodyConfig>(itemConfig.SubType);

                // The model loads asynchronously. The callback clears any earlier model under the
                // "Model" child first, so repeated UpdateItem calls do not stack models.
                ETModel.Game.Scene.GetComponent<ResourcesComponent>().GetAsset(itemConfig.Model, (itemObj) =>
                {
                    var modelTransform = _itemObj.transform.Find("Model");

                    if (modelTransform.childCount > 0)
                    {
                        GameObjectUtility.DestroyAllChild(modelTransform.gameObject);
                    }

                    var model = UnityEngine.Object.Instantiate(itemObj) as GameObject;
                    // Parenting keeps the world pose, so the local position, scale and rotation
                    // are then set from the config's Offset, Scale and Rotation arrays.
                    model.transform.SetParent(modelTransform);

                    model.transform.localPosition = new Vector3(config.Offset[0], config.Offset[1], config.Offset[2]);
                    model.transform.localScale = new Vector3(config.Scale[0], config.Scale[1], config.Scale[2]);
                    model.transform.localRotation = Quaternion.Euler(config.Rotation[0], config.Rotation[1], config.Rotation[2]); 
                    GameObjectUtility.SetLayer(model.transform, (int)LayerEnum.UI);

                     // The toggle is pointed at the new model's renderers before the same
                     // isBehindToday state is applied to them.
                     _bind.ModelEffectToggle.Init(model.GetComponentsInChildren<Renderer>());

                     _bind.ModelEffectToggle.ToggleEffect(isBehindToday);
                });
            }
            else
            {
                UIUtility.SetSprite(_bind.Icon, EImagePath.Atlas_Any, itemConfig.icon);
            }

            _bind.CountText.text = config.Counts[0].ToString();
            // The count badge is shown only when more than one unit is given.
            GameObjectUtility.SetActiveSafe(_bind.CountObj, config.Counts[0] > 1);

            this._bind.TitleEffectToggle.ToggleEffect(isBehindToday);
            this._bind.IconEffectToggle.ToggleEffect(isBehindToday);
        }



        /// <summary>
        /// 签到成功回调
        /// </summary>
        private void OnSignIn()
        {
            // A result of 0 or more counts as success. The reward popup then uses the cell's own
            // config, and the parent is called back to refresh every cell.
            if (Game.SignInMgr.OnSignin() >= 0)
            {
                var signinConfig = ConfigUtility.TryGet<SigninConfig>(this._configTid);
                UICommonRewardItemView.Show(signinConfig.RewardIDs[0], signinConfig.Counts[0]);
                _signinCallBack?.Invoke();
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.qiandaolingjiang.ToString());
            }
        }

        /// <summary>
        /// 已领取回调
        /// </summary>
        private void OnRewarded()
        {
            UITipView.ShowTips(G.R("您已领过了"), true);
        }

        /// <summary>
        /// 次日签到回调
        /// </summary>
        private void OnNoSignin()
        {
            UITipView.ShowTips(G.R("请明天再来"), true);
        }
    }

}
