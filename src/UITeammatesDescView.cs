/*
 * Shows one teammate's detail page for the TeamerLevelConfig assigned to _teamerLevelConfig before
 * showing: stats, level, upgrade cost, main gun stats, team skill and a model on the UI layer.
 * Each show subscribes three currency events to a handler that recolors the cost and updates the
 * ad icon, then Init fills every section. Close disposes the model, hides the tips and
 * unsubscribes. A successful upgrade through the teamer manager swaps in the next level's config
 * and redraws, with changed stats in green. A stats tips panel hides itself after five seconds
 * through the Update countdown.
 */
using System;
using ETModel;
using UnityEngine;
using UnityEngine.UI;

namespace ETHotfix
{
    [ObjectSystem]
    public class UITeammatesDescViewAwakeSystem : AwakeSystem<UITeammatesDescView, UIInfo, UnityEngine.GameObject>
    {
        public override void Awake(UITeammatesDescView self, UIInfo info, UnityEngine.GameObject gameObject)
        {
            self.Awake(info, gameObject);
        }
    }
    
    [ObjectSystem]
    public class UITeammatesDescViewUpdateSystem : UpdateSystem<UITeammatesDescView>
    {
        public override void Update(UITeammatesDescView self)
        {
            self.Update();
        }
    }
    
    [HideInHierarchy]
    public class UITeammatesDescView : UIViewBase
    {
        /// <summary>
        /// When true, the view is read-only: Init hides the upgrade button, and closing does not
        /// reopen UITeammatesView.
        /// </summary>
        public bool IsDescOnly = false;
        private UITeammatesDescViewBind _bind;
        private CreatureLevelConfig _creatureLevelConfig;
        private GunBattleConfig _gunBattleConfig;
        private GunBodyConfig _gunBodyConfig;
        /// <summary>
        /// Must be set before showing, because every section reads it. A successful upgrade
        /// replaces it with the config for the new level.
        /// </summary>
        public TeamerLevelConfig _teamerLevelConfig;

        private int _creLvIndex;

        private UIcharacter _model;
        private UICharacterModelMgr.ModeParameter modeParameter;
        
        private Transform _characterParent;
        private GameObject _sceneObj;
        private GameObject _cameraScene;
        private GameObject _cameraCharacter;
        
        private Vector3 _modePos;
        private Vector3 _modeScale;
        private Vector3 _cameraScenePos;
        private Vector3 _cameraCharacterPos;

        /// <summary>
        /// Divisors that scale gun stats into bar values in InitGunData, in the order attack,
        /// range, fire rate, clip count.
        /// </summary>
        private readonly float[] length = new float[] {200f, 20f, 10f, 150f};
        /// <summary>
        /// Formatted stat strings kept after InitProperty, so the tips panel shows the same text as
        /// the stat labels.
        /// </summary>
        private string _baseHp;
        private string _attack;
        private string _crit;
        private string _defence;
        private string _cure;
        /// <summary>
        /// Set on close and cleared on show. The model load callback checks it, so a model arriving
        /// after close is disposed instead of kept.
        /// </summary>
        private bool _closed;
        private EventListenerSet.EventListener _UpdateUpgradeCostTextColor; 
        protected override void OnLoadingFinish()
        {
            base.OnLoadingFinish();
            var referenceCollector = this.GameObject.GetComponent<ReferenceCollector>();
            this._bind             = new UITeammatesDescViewBind(referenceCollector);

            // Existing listeners are removed first, so each button ends up with only the handler
            // added below.
            this._bind.CloseButton.onClick.RemoveAllListeners();
            this._bind.ProUpgradeButton.onClick.RemoveAllListeners();
            this._bind.ChangeGunButton.onClick.RemoveAllListeners();
            this._bind.TipsButton.onClick.RemoveAllListeners();
            this._bind.TipsCloseButton.onClick.RemoveAllListeners();
            
            ActionHelper.Add(_bind.CloseButton.onClick, OnCloseButtonClicked);
            ActionHelper.Add(_bind.ProUpgradeButton.onClick, OnProUpgradeButtonClicked);
            ActionHelper.Add(_bind.ChangeGunButton.onClick, OnChangeGunButtonClicked);
            ActionHelper.Add(_bind.TipsButton.onClick, OnTipsButtonClicked);
            ActionHelper.Add(_bind.TipsCloseButton.onClick, OnTipsCloseButtonClicked);
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            Debug.Log("UITeammatesDescView OnShow()!");
            
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_money", DescMoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_gold", DescMoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().AddListener("update_admoneycount", DescMoneyUpdateGameEvent);
            
            // Cleared before Init starts the model load, so the load callback keeps the model.
            this._closed = false;
            this.Init();
            UpdateAdMoneyIcon();
        }
        
        protected override void OnClose()
        {
            base.OnClose();
            if (_model != null) _model.Dispose();
            GameObjectUtility.SetActiveSafe(this.GameObject, false);

            TipsContentState(false);
            
            _closed = true;
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_money", DescMoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_gold", DescMoneyUpdateGameEvent);
            Game.Scene.GetComponent<GameEventCenter>().RemoveListener("update_admoneycount", DescMoneyUpdateGameEvent);
        }

        void UpdateAdMoneyIcon()
        {
            // The ad icon shows only when the player lacks the upgrade item count and an ad reward
            // for teammate upgrades is still available.
            bool active = !ETModel.Game.ItemManager.HasEnoughItemCount(_teamerLevelConfig.itemId, _teamerLevelConfig.Count) &&
                          ETModel.Game.AdvertisingRewardMgr.CheckEnoughCount(AdvertisingRewardType.UpgradeTeamer);
            
            GameObjectUtility.SetActiveSafe(_bind.AdMoneyIcon, active);
        }

        private void DescMoneyUpdateGameEvent(object arg)
        {
            ulong currentMoney = 0;
            // Item id 101 reads Money and 102 reads GoldBar. Any other id leaves the balance at 0,
            // so the cost shows the warning color whenever Count is above 0. For example, Count
            // 500 with Money 300 gives WarnColor.
            if (_teamerLevelConfig.itemId == 101)
            {
                currentMoney = ETModel.Game.ItemManager.Money;
            }
            else if (_teamerLevelConfig.itemId == 102)
            {
                currentMoney = ETModel.Game.ItemManager.GoldBar;
            }
            UpdateAdMoneyIcon();
            _bind.UpgradeCostText.color = currentMoney < (ulong) _teamerLevelConfig.Count
                ? GameColor.WarnColor
                : GameColor.TextColor;
        }

        /// <summary>
        /// Auto-hide countdown for the tips. OnTipsButtonClicked starts it at _interval (5
        /// seconds), and Update hides the tips when it reaches zero.
        /// </summary>
        private bool _startTimer;
        private float _timer;
        private float _interval = 5f;
        
        public void Update()
        {
            if (_startTimer)
            {
                _timer -= Time.deltaTime;
                if (_timer <= 0f)
                {
                    _startTimer = false;
                    _timer = 0f;
                    TipsContentState(false);
                }
            }
        }
        
        /// <summary>
        /// Level data is shown before the max-level check, and ShowUpgradeMaxState can hide the
        /// upgrade button. The last line then hides it as well when IsDescOnly is set.
        /// </summary>
        private void Init()
        {
            // The model load starts first and its callback may arrive later; the sections filled
            // below do not depend on it.
            _creLvIndex = 1;
            LoadModel();
            InitCharacterData();
            
            ShowUpgradeMaxState();
            InitGunData();
            InitTeamSkillItemData();
            // Starts with the level-up effect off. Only a successful upgrade turns it on.
            ShowEffect(false);
            // Colors the cost text for the current balance right away instead of waiting for a
            // currency event.
            DescMoneyUpdateGameEvent(null);
            GameObjectUtility.SetActiveSafe(_bind.ProUpgradeButton.gameObject, !IsDescOnly && _bind.ProUpgradeButton.gameObject.activeSelf);
        }

        private void InitCharacterParent()
        {
            int creatureId = this._teamerLevelConfig.CreatureID;
            Transform modelParent = this._bind.Model.transform; 
            // Fixed placement of the model under _bind.Model: an offset, a 180-degree turn on y
            // and a uniform scale of 200.
            Vector3 modelPos = new Vector3(-38f,-196f,-90f);
            Vector3 modelRotation = new Vector3(0f,180f,0f);
            Vector3 scale = new Vector3(200, 200, 200);
            int layer = (int)LayerEnum.UI; // 需要为ui层
            modeParameter = new UICharacterModelMgr.ModeParameter(creatureId, modelParent, modelPos, modelRotation, scale, layer);
            DescMoneyUpdateGameEvent(null);
        }

        #region Load Model

        
        private void LoadModel()
        {
            InitCharacterParent();
            // The model arrives through a callback. If the view closed in the meantime, the model
            // is disposed at once; otherwise it is stored for OnClose to dispose.
            UICharacterModelMgr.GetInstance().CreateCharacterModel(modeParameter, uicharacter =>
            {
                if (_closed)
                {
                    uicharacter.Dispose();
                }
                else
                {
                    _model = uicharacter;
                }
                
            });
        }
        #endregion 

        private string GetProperty(float value)
        {
            // Values of 1 or more are shown as plain numbers and smaller ones as whole
            // percentages. For example, 150 stays "150", 1 stays "1", and 0.25 becomes 25 with the
            // culture's percent sign.
            return value >= 1 ? value.ToString() : $"{value:P0}";
        }
        
        private void InitProperty(bool isRedFont = false)
        {
            // With isRedFont, each stat is green when it differs from the previous level and white
            // when it is equal. If the previous level has no config, the colors are left as they
            // were.
            if (isRedFont)
            {
                var lastTeamerLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(_teamerLevelConfig.TeamerID, _teamerLevelConfig.Level - 1);
                if (lastTeamerLevelConfig != null && _teamerLevelConfig != null)
                {
                    _bind.HpText.color = lastTeamerLevelConfig.BaseHp == _teamerLevelConfig.BaseHp ? Color.white : Color.green;
                    _bind.AttackText.color = lastTeamerLevelConfig.Attack == _teamerLevelConfig.Attack ? Color.white : Color.green;
                    _bind.CritText.color = lastTeamerLevelConfig.Crit == _teamerLevelConfig.Crit ? Color.white : Color.green;
                    _bind.DefenseText.color = lastTeamerLevelConfig.Defence == _teamerLevelConfig.Defence ? Color.white : Color.green;
                    _bind.HealText.color = lastTeamerLevelConfig.Cure == _teamerLevelConfig.Cure ? Color.white : Color.green;
                }
            }
            else
            {
                _bind.HpText.color = Color.white;
                _bind.AttackText.color = Color.white;
                _bind.CritText.color = Color.white;
                _bind.DefenseText.color = Color.white;
                _bind.HealText.color = Color.white;
            }
            _baseHp = GetProperty(_teamerLevelConfig.BaseHp);
            _attack = GetProperty(_teamerLevelConfig.Attack);
            _crit = GetProperty(_teamerLevelConfig.Crit);
            _defence = GetProperty(_teamerLevelConfig.Defence);
            _cure = GetProperty(_teamerLevelConfig.Cure);
            _bind.HpText.text = _baseHp;
            _bind.AttackText.text = _attack;
            _bind.CritText.text = _crit;
            _bind.DefenseText.text = _defence;
            _bind.HealText.text = _cure;
        }
        
        private void InitCharacterData(bool isRedFont = false)
        {
            InitProperty(isRedFont);
            _bind.LvText.text = this._teamerLevelConfig.Level.ToString();
            _bind.UpgradeCostText.text = this._teamerLevelConfig.Count.ToString();

            // The cost icon comes from the ItemConfig of the upgrade item.
            ItemConfig config = ConfigUtility.TryGet<ItemConfig>(_teamerLevelConfig.itemId);
            UIUtility.SetSprite(_bind.ProUpgradeImage, EImagePath.Card, config.icon, false);
        }

        private void InitGunData()
        {
            int creatureId = this._teamerLevelConfig.CreatureID;
            CreatureConfig creatureConfig = ConfigUtility.TryGet<CreatureConfig>(creatureId);
            // Both gun configs are looked up by the creature's main weapon id.
            _gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(creatureConfig.MainWeaponID);
            _gunBodyConfig = ConfigUtility.TryGet<GunBodyConfig>(creatureConfig.MainWeaponID);
            
            _bind.GunName.text = G.R(_gunBattleConfig.Name);
            UIUtility.SetSprite(_bind.GunImage, EImagePath.Gun, _gunBattleConfig.Icon, true);
            
            // Each bar value is the stat divided by its divisor. Attack uses the second element of
            // Attack over 200, so 50 gives 0.25; range is over 20, fire rate over 10 and clip
            // count over 150.
            _bind.GunAttackPro.value = _gunBodyConfig.Attack[1] / length[0];
            _bind.GunAttackText.text = _gunBodyConfig.Attack[1].ToString();
            
            _bind.RangePro.value = _gunBodyConfig.Range / length[1];
            _bind.RangeText.text = _gunBodyConfig.Range.ToString();
            
            _bind.FireRatePro.value = _gunBodyConfig.FireRate / length[2];
            _bind.FireRateText.text = _gunBodyConfig.FireRate.ToString();
            
            _bind.ClipCountPro.value = _gunBodyConfig.ClipCount / length[3];
            _bind.ClipCountText.text = _gunBodyConfig.ClipCount.ToString();
        }
        
        private void GetOffsetPosX(UIText text, UIImage trans)
        {
            // Places the text 20 units right of the image's filled end, at y -2. For example,
            // width 200, fill 0.5 and x 10 give x 120.
            text.transform.localPosition = new Vector3(
                trans.RectTransform.sizeDelta.x * trans.fillAmount + trans.transform.localPosition.x + 20f, -2f, 0
            );
        }
        
        private void InitTeamSkillItemData()
        {
            // A TeamerSkillId of 0 or below means no team skill. In that case the description
            // block is swapped for the NoTeamSkill object and its fields are cleared.
            if (_teamerLevelConfig.TeamerSkillId > 0)
            {
                var tsConfig = ETModel.Game.TeamerMgr.GetSkillLevelConfig(_teamerLevelConfig.TeamerSkillId, _teamerLevelConfig.Level);
                SetTeamSkillItem(true);
                TeamerSkillsConfig skillConfig = ConfigUtility.TryGet<TeamerSkillsConfig>(_teamerLevelConfig.TeamerSkillId);
                UIUtility.SetSprite(_bind.SkillIconImage, EImagePath.Card, skillConfig.Icon, true);
                _bind.SkillLvText.text = _teamerLevelConfig.Level.ToString();
                _bind.NameText.text = G.R(skillConfig.Name);
                // The skill value for this level is inserted into the description as a
                // whole-number percentage.
                _bind.DesText.text = string.Format(G.R(skillConfig.Desc), $"{tsConfig.Value:P0}");
            }
            else
            {
                SetTeamSkillItem(false);
                _bind.SkillIconImage.sprite = null;
                _bind.SkillLvText.text = "";
                _bind.NameText.text = "";
                _bind.DesText.text = "";
            }
        }

        private void SetTeamSkillItem(bool bo)
        {
            GameObjectUtility.SetActiveSafe(_bind.TeamSkillDes.gameObject, bo);
            GameObjectUtility.SetActiveSafe(_bind.NoTeamSkill.gameObject, !bo);
        }

        private void OnCloseButtonClicked()
        {
            // Closes first, then hides the model children, then returns to the teammates list
            // unless the view was opened description-only.
            Game.Scene.GetComponent<UIMgrComponent>().OnCloseView<UITeammatesDescView>(this);
            HideModels();
            if (!IsDescOnly)
            {
                Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UITeammatesView>();
            }
        }

        private void HideModels()
        {
            for (int i = 0; i < _bind.Model.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Model.GetChild(i).gameObject, false);
            } 
        }

        private void ShowModels()
        {
            for (int i = 0; i < _bind.Model.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_bind.Model.GetChild(i).gameObject, true);
            } 
        }
        
        private void OnProUpgradeButtonClicked()
        {
            // Results -1, -2 and -3 each show a tip and change nothing, and 0 means success. Any
            // other value only reaches the max-level check below.
            int state = ETModel.Game.TeamerMgr.OnLevelUp(_teamerLevelConfig.TeamerID);

            if (state == -1)
            {
                UITipView.ShowTips(G.R("该技能未解锁"), true, 2f);
            }
            else if (state == -2)
            {
                UITipView.ShowTips(G.R("已经达到最高等级"), true, 2f);
            }
            else if (state == -3)
            {
                UITipView.ShowTips(G.R("物品不足"), true, 2f);
            }
            else if (state == 0)
            {
                // On success the config is reread for the teamer's new level. The sections are
                // then redrawn with changed stats highlighted, and the effect plays.
                var tmData = ETModel.Game.TeamerMgr.GetTeamerDataByTid(_teamerLevelConfig.TeamerID);
                _teamerLevelConfig = ETModel.Game.TeamerMgr.GetTeamerConfig(_teamerLevelConfig.TeamerID, tmData.Level);
                InitCharacterData(true);
                InitGunData();
                InitTeamSkillItemData();
                ShowEffect(true);
                DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.xiangqingduiyoushengji.ToString());
            }

            // Runs for every result, so reaching the top level hides the upgrade button and shows
            // Max.
            ShowUpgradeMaxState();
        }

        private void ShowUpgradeMaxState()
        {
            // The top level is detected when the manager returns null for the next level's config.
            var next = ETModel.Game.TeamerMgr.GetTeamerConfig(_teamerLevelConfig.TeamerID, _teamerLevelConfig.Level + 1);
            IsMaxState(next == null);
        }

        private void IsMaxState(bool state)
        {
            GameObjectUtility.SetActiveSafe(_bind.ProUpgradeButton.gameObject, !state);
            GameObjectUtility.SetActiveSafe(_bind.Max, state);
        }
        
        private void OnChangeGunButtonClicked()
        {
            Game.Scene.GetComponent<UIMgrComponent>()
                .OnShowView<UIWeaponsLibraryView>(view => view.ByGunIdInitGunItems());
        }

        private void ShowEffect(bool openEffect)
        {
            // Deactivates the effect before applying the new state, so an effect that is already
            // running restarts when it is shown again.
            if (_bind.EffectRoleLevelUp.activeSelf)
            {
                GameObjectUtility.SetActiveSafe(_bind.EffectRoleLevelUp, false);
            }
            GameObjectUtility.SetActiveSafe(_bind.EffectRoleLevelUp, openEffect);
        }

        private void OnTipsButtonClicked()
        {
            Debug.Log("OnTipsButtonClicked");
            TipsContentState(true);
            // Starts the five-second auto-hide. The texts use the strings saved by the last
            // InitProperty.
            _startTimer = true;
            _timer = _interval;
            _bind.TipsHpText.text = String.Format(G.R("生命：该角色可连续承受至多{0}点伤害"), _baseHp);
            _bind.TipsAttackText.text = String.Format(G.R("攻击：攻击时额外造成{0}点伤害"), _attack);
            _bind.TipsCritText.text = String.Format(G.R("暴击：攻击时有{0}概率造成双倍伤害"), _crit);
            _bind.TipsDefenseText.text = String.Format(G.R("防御：被攻击时减少{0}点伤害"), _defence);
            _bind.TipsHealText.text = String.Format(G.R("恢复：未受到伤害3秒后，每秒额外恢复{0}点生命"), _cure);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.duiyoushuxingxiangqing.ToString());
        }

        private void OnTipsCloseButtonClicked()
        {
            TipsContentState(false);
            // Stops the countdown, so a running timer does not act on tips that are already
            // closed.
            _startTimer = false;
        }

        private void TipsContentState(bool state)
        {
            GameObjectUtility.SetActiveSafe(_bind.TipsCloseButton.gameObject, state);
            // Tips are hidden through alpha 0 and a disabled content component rather than by
            // deactivating the object. The close button is active only while the tips show.
            _bind.TipsCanvasGroup.alpha = state ? 1 : 0;
            _bind.TipsContent.enabled = state;
        }
    }
}
