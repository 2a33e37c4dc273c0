/*
 * Binds prefab widgets, looked up by name through a ReferenceCollector, to view objects for a
 * level-select list, account level and teammate rows, the account and account-upgrade views, and
 * achievement rows. Each class first pulls its GameObjects and components in an Init step, then
 * fills them from config tables and game managers in InitData-style methods, so Init must run
 * before any fill call. LevelSelectItem shows a mission's icon, name, challenge texts, stars, lock
 * mask and a pulsing selection box, and switches the scene's mission on click or from a
 * rewarded-ad callback. UIAccountItem follows a chain of configs from item to teamer level to
 * creature to weapon and skill. UIAchievementItem reuses existing reward child objects and clones
 * more only when needed.
 */
using DG.Tweening;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    /// <summary>
    /// One entry in the level-select list for a single mission of a chapter, built once per prefab
    /// instance from its ReferenceCollector.
    /// </summary>
    public class LevelSelectItem
    {
        private readonly int _starSum = 3;
        private int _missionId;
        private ReferenceCollector _rc;

        private MissionConfig _missionConfig;
        private ChapterConfig _chapterConfig;

        private bool _state;
        private int _starsSum;
        private bool _isAd;
        private int _missionTag;
        private int _unprocessedMissionIndex;
        /// <summary>
        /// Subtracted from the chapter's mission count in InitLockState.
        /// </summary>
        private const int _unprocessedLength = 3;

        public UIButton Bg;
        public UIImage MapImage;
        public UIText MapNameText;
        /// <summary>
        /// Holds the first star of tasks one to three, in that order, as bound in Init; InitData
        /// never toggles these.
        /// </summary>
        public GameObject[] Task1Stars = new GameObject[3];
        /// <summary>
        /// Holds the second star of tasks one to three; InitData shows each one only when that
        /// challenge is done.
        /// </summary>
        public GameObject[] Task2Stars = new GameObject[3];
        public UIText[] TaskDesTexts = new UIText[3];
        public GameObject Task;
        public GameObject MaskCommon;
        public UIButton MaskCommonButton;
        public GameObject MaskAd;
        public UIText ProgressText;
        public UIButton MaskAdButton;
        public UIImage ChooseBox;
        /// <summary>
        /// Alpha the selection box fades toward before the yoyo loop brings it back.
        /// </summary>
        private readonly float _fadeEndValue = 0.5f;
        private readonly float _fadeDuration = 0.65f;
        /// <summary>
        /// In DOTween a loop count of -1 repeats forever, so the selection pulse runs until the
        /// box's tweens are killed.
        /// </summary>
        private readonly int _loops = -1;

        public Transform LevelContent;

        public Transform LvContent;
        /// <summary>
        /// Vertical step per list index used by LocateToThis; for example, index 3 moves to y =
        /// 639.
        /// </summary>
        public const float _moveY = 213f;
        /// <summary>
        /// A zero duration makes LocateToThis jump to the target position instead of animating.
        /// </summary>
        private readonly float _moveDuration = 0f;
        public UIButton MaskButton;
        public GameObject Boss;
        public UIText UnlockText;
        public GameObject PassIcon;
        private GameObject _itemObj;

        /// <summary>
        /// On a new instance _rc is still null, so the body runs: it keeps the root object for
        /// SetItemObjActive, binds every widget, and then fills them for this mission.
        /// </summary>
        public LevelSelectItem(ReferenceCollector referenceCollector, MissionConfig missionConfig, ChapterConfig chapterConfig, bool state, int starsSum, int index)
        {
            if (_rc == null)
            {
                _itemObj = referenceCollector.gameObject;
                _rc = referenceCollector;
                Init();
                InitData(missionConfig, chapterConfig, state, starsSum, index);
            }
        }

        /// <summary>
        /// Every name passed to Get must exist in the prefab's collector. Listeners are cleared
        /// before being added so that calling Init again does not stack click handlers.
        /// </summary>
        public void Init()
        {
            Bg = _rc.Get<GameObject>("Bg").GetComponent<UIButton>();
            MapImage = _rc.Get<GameObject>("MapImage").GetComponent<UIImage>();
            MapNameText = _rc.Get<GameObject>("MapNameText").GetComponent<UIText>();
            Task1Stars[0] = _rc.Get<GameObject>("Task1Star1");
            Task1Stars[1] = _rc.Get<GameObject>("Task2Star1");
            Task1Stars[2] = _rc.Get<GameObject>("Task3Star1");

            Task2Stars[0] = _rc.Get<GameObject>("Task1Star2");
            Task2Stars[1] = _rc.Get<GameObject>("Task2Star2");
            Task2Stars[2] = _rc.Get<GameObject>("Task3Star2");

            TaskDesTexts[0] = _rc.Get<GameObject>("Task1DesText").GetComponent<UIText>();
            TaskDesTexts[1] = _rc.Get<GameObject>("Task2DesText").GetComponent<UIText>();
            TaskDesTexts[2] = _rc.Get<GameObject>("Task3DesText").GetComponent<UIText>();

            Task = _rc.Get<GameObject>("Task");
            MaskCommon = _rc.Get<GameObject>("MaskCommon");
            MaskCommonButton = _rc.Get<GameObject>("MaskCommonButton").GetComponent<UIButton>();
            MaskAd = _rc.Get<GameObject>("MaskAd");
            ProgressText = _rc.Get<GameObject>("ProgressText").GetComponent<UIText>();
            MaskAdButton = _rc.Get<GameObject>("MaskAdButton").GetComponent<UIButton>();
            ChooseBox = _rc.Get<GameObject>("ChooseBox").GetComponent<UIImage>();
            LevelContent = _rc.Get<GameObject>("LevelContent").transform;
            LvContent = _rc.Get<GameObject>("LvContent").transform;
            Boss = _rc.Get<GameObject>("Boss");
            UnlockText = _rc.Get<GameObject>("UnlockText").GetComponent<UIText>();

            PassIcon = _rc.Get<GameObject>("PassIcon");

            Bg.onClick.RemoveAllListeners();
            Bg.onClick.Add(OnBgChooseClicked);

            MaskCommonButton.onClick.RemoveAllListeners();
            MaskCommonButton.onClick.Add(OnMaskCommonButtonClicked);

            MaskAdButton.onClick.RemoveAllListeners();
            MaskAdButton.onClick.Add(OnMaskAdButtonClicked);
        }

        /// <summary>
        /// Refills the item for a mission; it can be called again to reuse the same widgets for
        /// other data.
        /// </summary>
        public void InitData(MissionConfig missionConfig, ChapterConfig chapterConfig, bool state, int starsSum, int index)
        {
            _missionConfig = missionConfig;
            _chapterConfig = chapterConfig;
            _state = state;
            _starsSum = starsSum;
            _missionId = (int)_missionConfig.Id;
            // The tag is one-based: list index 0 becomes tag 1, so the name reads like
            // "Chapter-1".
            _missionTag = index + 1;

            // Clearing first matters because the challenge loop below writes only as many texts as
            // the mission has challenges; with two challenges, the third text stays empty instead
            // of keeping the old value.
            ClearTaskDes();
            // Hides both masks; InitLockState, called later, shows the common mask again when the
            // mission is not yet passed.
            InitUnlock();

            UIUtility.SetSprite(MapImage, EImagePath.BattleAtlas, _missionConfig.MissionIcon);
            MapNameText.text = $"{_chapterConfig.Name.R()}-{_missionTag}";

            GameObjectUtility.SetActiveSafe(PassIcon, ETModel.Game.ChapterUnlockMgr.CheckMissionPass(_missionId));

            // Only the item whose mission is the current one gets the pulsing choose box.
            SelectSection(ETModel.Game.MissionMgr.CurMissionId == _missionId);

            // At most three challenges are shown because the text and star arrays hold three
            // slots; with five challenge ids, only the first three are used.
            for (var i = 0; i < _missionConfig.ChallengeIDs.Length; i++)
            {
                if (i >= 3) break;
                TaskDesTexts[i].text = ETModel.Game.MissionMgr.MissionChallengeMgr.GetChallengeDes(_missionConfig.ChallengeIDs[i]);
                // Done state is read per challenge id from this mission's challenge data and
                // drives only the second-star object of that slot.
                bool isDone = ETModel.Game.ChallengeDataMgr.GetMissionChallengeData(_missionId).CheckDoneByTid(_missionConfig.ChallengeIDs[i]);
                GameObjectUtility.SetActiveSafe(Task2Stars[i], isDone);
            }

            InitLockState();
            // Boss marker shows only when the config flag equals exactly 1.
            GameObjectUtility.SetActiveSafe(Boss, _missionConfig.IsBossMission == 1);
        }

        private void ClearTaskDes()
        {
            for (var i = 0; i < TaskDesTexts.Length; i++)
            {
                TaskDesTexts[i].text = string.Empty;
            }
        }

        /// <summary>
        /// Shows or hides the choose box. When it is shown, the box's earlier tweens are killed and
        /// a new endless yoyo fade between full alpha and 0.5 starts.
        /// </summary>
        public void SelectSection(bool bo)
        {
            GameObjectUtility.SetActiveSafe(ChooseBox.gameObject, bo);
            if (bo)
            {
                // Killing first stops any fade still running on the box before a new loop is
                // added.
                ChooseBox.DOKill();
                ChooseBox.DOFade(_fadeEndValue, _fadeDuration).SetEase(Ease.Flash).SetLoops(_loops, LoopType.Yoyo);
            }
        }

        /// <summary>
        /// Toggles the LevelContent object, whose Transform was bound in Init.
        /// </summary>
        public void CloseLevel(bool bo)
        {
            GameObjectUtility.SetActiveSafe(LevelContent.gameObject, bo);
        }

        private void InitUnlock()
        {
            GameObjectUtility.SetActiveSafe(MaskCommon, false);
            GameObjectUtility.SetActiveSafe(MaskAd, false);
        }

        /// <summary>
        /// The common lock mask covers the item while ChapterUnlockMgr reports the mission as not
        /// passed; clicking that mask shows a tip instead of entering.
        /// </summary>
        public void InitLockState()
        {
            _unprocessedMissionIndex = _chapterConfig.MissionIds.Length - _unprocessedLength;

            GameObjectUtility.SetActiveSafe(MaskCommon, !ETModel.Game.ChapterUnlockMgr.IsPassedMission(_missionId));
        }

        /// <summary>
        /// True when this item's mission id equals the mission ChapterUnlockMgr holds as selected;
        /// it does not read the choose box's visibility.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _missionId == ETModel.Game.ChapterUnlockMgr.CurSelectedMission;
            }
        }

        /// <summary>
        /// 定位到关卡这个位置
        /// </summary>
        /// <param name="index"></param>
        public void LocateToThis(int index)
        {
            //关卡位置
            LvContent.DORestart();
            LvContent.DOLocalMoveY(index * _moveY, _moveDuration);
        }

        /// <summary>
        /// 设置item显示关闭
        /// </summary>
        /// <param name="value"></param>
        public void SetItemObjActive(bool value)
        {
            // Unity's object truthiness skips a destroyed or unset root object.
            if (_itemObj)
            {
                GameObjectUtility.SetActiveSafe(_itemObj, value);
            }
        }

        /// <summary>
        /// Highlights this item, hides LevelContent and records the click, in that order, even when
        /// the mission is already current. Only the scene switch is skipped in that case, so the
        /// current mission is not reloaded.
        /// </summary>
        private void OnBgChooseClicked()
        {
            SelectSection(true);
            CloseLevel(false);
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.yijiesuoguanqia.ToString());

            if (ETModel.Game.MissionMgr.CurMissionId == _missionId) return;

            ETModel.Game.SceneMgr.SwtichMission(_missionId);
        }

        private void OnMaskCommonButtonClicked()
        {
            UITipView.ShowTips("需要通关前一关卡".R(), true, 2f);
        }

        /// <summary>
        /// Earlier ad callbacks are cleared, then a new one is assigned before the rewarded ad is
        /// requested. The callback enters this item's mission through OnEnterMission, reading
        /// _missionId when it runs.
        /// </summary>
        private void OnMaskAdButtonClicked()
        {
            AdMgr.ClearAdsCallBack();
            Game.OnAdCallBack = () =>
            {
                var missionId = _missionId;
                Debug.Log($"OnAdButtonClicked:{missionId}");

                OnEnterMission(missionId);
            };

            AdMgr.RewardShow("OpenMission", "试玩关卡", 4, "试用");
            DataRangersMgr.SetButtonClickEventTrack(UIButtonEventType.shiwanguanqia.ToString());
        }

        /// <summary>
        /// Logs the current and target mission ids, then asks SceneMgr to switch; unlike
        /// OnBgChooseClicked, it does not skip when the ids match.
        /// </summary>
        private void OnEnterMission(int missionId)
        {
            Debug.Log($"ETModel.Game.MissionMgr.CurMissionId:{ETModel.Game.MissionMgr.CurMissionId}..missionId:{missionId}");

            ETModel.Game.SceneMgr.SwtichMission(missionId);
        }
    }

    /// <summary>
    /// Small reward icon cell: an icon sprite, a count text and a count background that can be
    /// hidden.
    /// </summary>
    public class UIAccountIconBgItem
    {
        private ReferenceCollector rc;

        public int Index;
        public UIImage IconImage;
        public UIText SumText;
        public UIButton DetailsButton;
        public GameObject NumBg;

        public UIAccountIconBgItem(ReferenceCollector referenceCollector)
        {
            rc = referenceCollector;
            Init();
        }

        public void Init()
        {
            IconImage = rc.Get<GameObject>("IconImage").GetComponent<UIImage>();
            SumText = rc.Get<GameObject>("SumText").GetComponent<UIText>();
            DetailsButton = rc.Get<GameObject>("DetailsButton").GetComponent<UIButton>();
            NumBg = rc.Get<GameObject>("NumBg");
        }

        /// <summary>
        /// The sprite comes from the battle atlas by name; the count is written as plain digits,
        /// and isShow only toggles its background.
        /// </summary>
        public void InitData(string iconName, int sum, bool isShow)
        {
            UIUtility.SetSprite(IconImage, EImagePath.BattleAtlas, iconName, true);
            SumText.text = sum.ToString();
            GameObjectUtility.SetActiveSafe(NumBg, isShow);
        }
    }

    /// <summary>
    /// One row of the account-level list, filled in one of three modes: teammate, plain or other
    /// level, or gun reward.
    /// </summary>
    public class UIAccountItem
    {
        public int Id;
        public UIText LvText;
        public GameObject IconBg;
        public UIImage BgImage;
        public UIImage IconImage;
        public UIButton DetailsButton;
        public UIText FriendsText;
        public UIText WeaponNameText;
        public UIText AdditionText;
        public Transform IconTrans;
        public UIText SumText;
        public GameObject NumBg;
        public GameObject GunBg;
        public UIImage GunImage;

        /// <summary>
        /// Fixed icon size in pixels applied to teammate portraits so that they fit the row.
        /// </summary>
        private const int _teammateIconW = 71;
        private const int _teammateIconH = 91;

        /// <summary>
        /// Each call adds one more click listener without clearing the old ones, so calling Init
        /// twice makes a click run the details handler twice.
        /// </summary>
        public void Init(ReferenceCollector referenceCollector)
        {
            LvText = referenceCollector.Get<GameObject>("LvText").GetComponent<UIText>();
            IconBg = referenceCollector.Get<GameObject>("IconBg");
            BgImage = referenceCollector.Get<GameObject>("BgImage").GetComponent<UIImage>();
            IconImage = referenceCollector.Get<GameObject>("IconImage").GetComponent<UIImage>();
            DetailsButton = referenceCollector.Get<GameObject>("DetailsButton").GetComponent<UIButton>();
            FriendsText = referenceCollector.Get<GameObject>("FriendsText").GetComponent<UIText>();
            WeaponNameText = referenceCollector.Get<GameObject>("WeaponNameText").GetComponent<UIText>();
            AdditionText = referenceCollector.Get<GameObject>("AdditionText").GetComponent<UIText>();
            IconTrans = referenceCollector.Get<GameObject>("IconTrans").transform;
            SumText = referenceCollector.Get<GameObject>("SumText").GetComponent<UIText>();
            NumBg = referenceCollector.Get<GameObject>("NumBg");
            GunBg = referenceCollector.Get<GameObject>("GunBg");
            GunImage = referenceCollector.Get<GameObject>("GunImage").GetComponent<UIImage>();

            DetailsButton.onClick.Add(OnDetailsButtonClicked);
        }

        /// <summary>
        /// Teammate mode. Id doubles as the shown level text and as the CharacterConfig id used by
        /// the details tip. The item's SubType selects the teamer level config, which leads to the
        /// creature, its name, and its main weapon's name.
        /// </summary>
        public void InitTeammateData(int id, ItemConfig itemConfig)
        {
            Id = id;
            GameObjectUtility.SetActiveSafe(GunBg, false);
            GameObjectUtility.SetActiveSafe(IconTrans.gameObject, false);
            LvText.text = id.ToString();
            BgImage.color = Color.white;
            UIUtility.SetSprite(IconImage, EImagePath.BattleAtlas, itemConfig.icon);
            IconImage.RectTransform.sizeDelta = new Vector2(_teammateIconW, _teammateIconH);
            TeamerLevelConfig teamerLevelConfig = GetTeamerLevelConfig(itemConfig);
            CreatureConfig creatureConfig = ConfigUtility.TryGet<CreatureConfig>(teamerLevelConfig.CreatureID);
            FriendsText.text = creatureConfig.Name.R();
            GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(creatureConfig.MainWeaponID);
            WeaponNameText.text = gunBattleConfig.Name.R();
            // The skill shown matches the player's owned teamer level, or level 1 when the player
            // has no data for this teamer yet.
            TeamerData teamerData;
            TeamerLevelConfig teamerLevelCfg = null;
            teamerData = ETModel.Game.TeamerMgr.GetTeamerDataByTid(teamerLevelConfig.TeamerID);
            if (teamerData != null)
            {
                teamerLevelCfg = ETModel.Game.TeamerMgr.GetTeamerConfig(teamerLevelConfig.TeamerID, teamerData.Level);
            }
            else
            {
                teamerLevelCfg = ETModel.Game.TeamerMgr.GetTeamerConfig(teamerLevelConfig.TeamerID, 1);
            }
            // A skill id of 0 or below means no skill, and the fallback text is shown instead.
            if (teamerLevelCfg.TeamerSkillId > 0)
            {
                TeamSkillConfig teamSkillConfig = ETModel.Game.TeamerMgr.GetSkillLevelConfig(teamerLevelCfg.TeamerSkillId, teamerLevelCfg.Level); //加增益的TeamerSkillId
                TeamerSkillsConfig teamerSkillsConfig = ConfigUtility.TryGet<TeamerSkillsConfig>(teamerLevelCfg.TeamerSkillId);
                // The skill description is used as a format string. Values below 1 are printed as
                // a whole percentage, so 0.15 becomes about "15%" depending on culture; values of
                // 1 or more print as is, so 20 becomes "20".
                AdditionText.text = string.Format(G.R(teamerSkillsConfig.Desc), teamSkillConfig.Value < 1f ? string.Format("{0:P0}", teamSkillConfig.Value) : teamSkillConfig.Value.ToString());
            }
            else
            {
                AdditionText.text = "无特殊能力".R();
            }
            GameObjectUtility.SetActiveSafe(IconBg, true);
            GameObjectUtility.SetActiveSafe(BgImage.gameObject, true);
            GameObjectUtility.SetActiveSafe(NumBg, false);
        }

        /// <summary>
        /// Plain mode: sets level, background tint and count; it does not reset visibility set by
        /// the other modes.
        /// </summary>
        public void InitData(int lv, Color color, int sum)
        {
            LvText.text = lv.ToString();
            BgImage.color = color;
            SumText.text = sum.ToString();
        }

        /// <summary>
        /// Clears the teammate texts and hides the teammate icon background and the gun background
        /// before setting the level.
        /// </summary>
        public void InitOthersData(int lv)
        {
            InitState();
            GameObjectUtility.SetActiveSafe(GunBg, false);
            LvText.text = lv.ToString();
        }

        /// <summary>
        /// Gun-reward mode. Each reward item's SubType is used as a GunBattleConfig id. The loop
        /// sets the same GunImage every pass, so with rewards [a, b] the icon of b remains, shown
        /// at 1.5 times scale.
        /// </summary>
        public void InitGunData(AccountUpgradeConfig config)
        {
            InitState();
            GameObjectUtility.SetActiveSafe(IconTrans.gameObject, false);
            GameObjectUtility.SetActiveSafe(GunBg, true);
            LvText.text = config.Id.ToString();
            for (int i = 0; i < config.LevelRewardIDs.Length; i++)
            {
                ItemConfig itemConfig = ConfigUtility.TryGet<ItemConfig>(config.LevelRewardIDs[i]); 
                GunBattleConfig gunBattleConfig = ConfigUtility.TryGet<GunBattleConfig>(itemConfig.SubType);
                UIUtility.SetSprite(GunImage, EImagePath.StudioAtlas, gunBattleConfig.Icon, true);
                GunImage.transform.localScale = Vector3.one * 1.5f;
            }
        }

        /// <summary>
        /// Shared reset for the non-teammate modes: it hides the teammate icon background and
        /// empties the friend, weapon and bonus texts.
        /// </summary>
        private void InitState()
        {
            GameObjectUtility.SetActiveSafe(IconBg, false);
            FriendsText.text = string.Empty;
            WeaponNameText.text = string.Empty;
            AdditionText.text = string.Empty;
        }

        /// <summary>
        /// Id is assigned only in InitTeammateData within this class, so rows filled in other modes
        /// look up whatever Id they last held, which is 0 for a new instance.
        /// </summary>
        private void OnDetailsButtonClicked()
        {
            Debug.Log($"OnDetailsButtonClicked{Id}");

            CharacterConfig characterConfig = ConfigUtility.TryGet<CharacterConfig>(Id);
            UITipView.ShowTips(characterConfig.Desc.R(), false);
        }

        /// <summary>
        /// Scans every TeamerLevelConfig in GetAll order and returns the first whose TeamerID
        /// equals the item's SubType, or null when none match.
        /// </summary>
        private TeamerLevelConfig GetTeamerLevelConfig(ItemConfig itemConfig)
        {
            IConfig[] teamerLevelConfigs = ConfigUtility.GetAll<TeamerLevelConfig>();
            for (int i = 0; i < teamerLevelConfigs.Length; i++)
            {
                TeamerLevelConfig teamerLevelConfig = teamerLevelConfigs[i] as TeamerLevelConfig;
                if (teamerLevelConfig.TeamerID == itemConfig.SubType)
                {
                    return teamerLevelConfig;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Lighter binding for an account row: it holds its widgets and shows a character description
    /// tip on the details button.
    /// </summary>
    public class UIAccountItemBind
    {
        public int Index;
        public UIText LvText;
        public UIImage BgImage;
        public UIImage IconImage;
        public UIButton DetailsButton;
        public UIText FriendsText;
        public UIText WeaponNameText;
        public UIText AdditionText;

        public void Init(ReferenceCollector referenceCollector)
        {
            LvText = referenceCollector.Get<GameObject>("LvText").GetComponent<UIText>();
            BgImage = referenceCollector.Get<GameObject>("BgImage").GetComponent<UIImage>();
            IconImage = referenceCollector.Get<GameObject>("IconImage").GetComponent<UIImage>();
            DetailsButton = referenceCollector.Get<GameObject>("DetailsButton").GetComponent<UIButton>();
            FriendsText = referenceCollector.Get<GameObject>("FriendsText").GetComponent<UIText>();
            WeaponNameText = referenceCollector.Get<GameObject>("WeaponNameText").GetComponent<UIText>();
            AdditionText = referenceCollector.Get<GameObject>("AdditionText").GetComponent<UIText>();

            DetailsButton.onClick.Add(OnDetailsButtonClicked);
        }

        /// <summary>
        /// Index is not assigned within this class; the value it holds at click time is the
        /// CharacterConfig id that is looked up.
        /// </summary>
        private void OnDetailsButtonClicked()
        {
            Debug.Log($"OnDetailsButtonClicked{Index}");

            CharacterConfig characterConfig = ConfigUtility.TryGet<CharacterConfig>(Index);
            UITipView.ShowTips(characterConfig.Desc.R(), false);
        }
    }

    /// <summary>
    /// Holds references for the account-upgrade view. RewardsArea and UnlocksArea are stored both
    /// as GameObjects and as Transforms of the same objects, and BgButton is bound from the object
    /// named "Bg". No listeners are attached here.
    /// </summary>
    public class UIAccountUpgradeViewBind
    {
        public UIText NewLevel;
        public UIText LvText;
        public Transform Model;
        public UIImage NewImage;
        public UIText TeammateNameText;
        public GameObject RewardsArea;
        public Transform RewardsAreaTrans;
        public GameObject RewardItem;
        public GameObject UnlockTitle;
        public GameObject UnlocksArea;
        public Transform UnloackAreaTrans;
        public GameObject UnlockItem;
        public Transform Gun;
        public UIText GunNameText;
        public UIButton ConfirmButton;
        public UIButton GoButton;
        public UIButton BgButton;

        public void Init(ReferenceCollector referenceCollector)
        {
            NewLevel = referenceCollector.Get<GameObject>("NewLevel").GetComponent<UIText>();
            LvText = referenceCollector.Get<GameObject>("LvText").GetComponent<UIText>();
            Model = referenceCollector.Get<GameObject>("Model").transform;
            NewImage = referenceCollector.Get<GameObject>("NewImage").GetComponent<UIImage>();
            TeammateNameText = referenceCollector.Get<GameObject>("TeammateNameText").GetComponent<UIText>();
            RewardsArea = referenceCollector.Get<GameObject>("RewardsArea");
            RewardsAreaTrans = referenceCollector.Get<GameObject>("RewardsArea").transform;
            RewardItem = referenceCollector.Get<GameObject>("RewardItem");
            UnlockTitle = referenceCollector.Get<GameObject>("UnlockTitle");
            UnlocksArea = referenceCollector.Get<GameObject>("UnlocksArea");
            UnloackAreaTrans = referenceCollector.Get<GameObject>("UnlocksArea").transform;
            UnlockItem = referenceCollector.Get<GameObject>("UnlockItem");
            Gun = referenceCollector.Get<GameObject>("Gun").transform;
            GunNameText = referenceCollector.Get<GameObject>("GunNameText").GetComponent<UIText>();
            ConfirmButton = referenceCollector.Get<GameObject>("ConfirmButton").GetComponent<UIButton>();
            GoButton = referenceCollector.Get<GameObject>("GoButton").GetComponent<UIButton>();
            BgButton = referenceCollector.Get<GameObject>("Bg").GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// Holds references for the account view's level, experience, stat texts, item templates,
    /// content parent and close button; it attaches no listeners.
    /// </summary>
    public class UIAccountViewBind
    {
        public UIText LevelText;
        public UIImage Exp;
        public UIText CurExpText;
        public UIText UpgradeExpText;
        public UIText GoldText;
        public UIText CritText;
        public UIText ExpText;
        public UIText AttackText;
        public UIText HpText;
        public UIText ASText;
        public GameObject Item;
        public GameObject Item1;
        public Transform Content;
        public UIButton CloseButton;

        public void Init(ReferenceCollector referenceCollector)
        {
            LevelText = referenceCollector.Get<GameObject>("LevelText").GetComponent<UIText>();
            Exp = referenceCollector.Get<GameObject>("Exp").GetComponent<UIImage>();
            CurExpText = referenceCollector.Get<GameObject>("CurExpText").GetComponent<UIText>();
            UpgradeExpText = referenceCollector.Get<GameObject>("UpgradeExpText").GetComponent<UIText>();
            GoldText = referenceCollector.Get<GameObject>("GoldText").GetComponent<UIText>();
            CritText = referenceCollector.Get<GameObject>("CritText").GetComponent<UIText>();
            ExpText = referenceCollector.Get<GameObject>("ExpText").GetComponent<UIText>();
            AttackText = referenceCollector.Get<GameObject>("AttackText").GetComponent<UIText>();
            HpText = referenceCollector.Get<GameObject>("HpText").GetComponent<UIText>();
            ASText = referenceCollector.Get<GameObject>("ASText").GetComponent<UIText>();
            Item = referenceCollector.Get<GameObject>("Item");
            Item1 = referenceCollector.Get<GameObject>("Item1");
            Content = referenceCollector.Get<GameObject>("Content").transform;
            CloseButton = referenceCollector.Get<GameObject>("CloseButton").GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// One achievement row: its background state, description text, completion hook and a list of
    /// reward icons.
    /// </summary>
    public class UIAchievementItem
    {
        public int Id;
        private ReferenceCollector _rc;
        /// <summary>
        /// 成就data
        /// </summary>
        private AchievementConfig _config;
        /// <summary>
        /// 奖励icon data
        /// </summary>
        private ItemConfig _itemConfig;
        public UIText AchiDesText;
        public GameObject IconBg;
        public UIImage IconImage;
        public UIButton IconButton;
        public UIText SumText;
        public GameObject Hook;
        private Transform _iconContent;
        private UIImageEffectToggle _bgEffectToggle;
        private UIImageEffectToggle _IconEffectToggle;
        public GameObject[] BgArr = new GameObject[3];

        /// <summary>
        /// 奖励icon容器
        /// </summary>
        private System.Collections.Generic.List<UIAchievementRewardItems> _iconBgsList = new System.Collections.Generic.List<UIAchievementRewardItems>();

        /// <summary>
        /// AchievementBase类型 目前是新手礼包用
        /// </summary>
        private AchievementBase _achievementBase;

        /// <summary>
        /// Read from AchievementDataMgr when the config constructor runs and not refreshed later,
        /// so InitData shows the done state as of construction.
        /// </summary>
        private bool _isFinish;

        /// <summary>
        /// Sets Id, _config and _isFinish, which InitData reads. Init only binds widgets, so
        /// InitData must be called to fill the row.
        /// </summary>
        public UIAchievementItem(ReferenceCollector referenceCollector, AchievementConfig achievementConfig)
        {
            _rc = referenceCollector;
            Id = (int)achievementConfig.Id;

            _config = achievementConfig;
            _isFinish = ETModel.Game.AchievementDataMgr.CheckAchievemetnDone(Id);

            Init();
        }

        /// <summary>
        /// Stores only the achievement base and binds widgets; Id, _config and _isFinish keep their
        /// defaults with this constructor.
        /// </summary>
        public UIAchievementItem(ReferenceCollector referenceCollector, AchievementBase achievementBase)
        {
            _rc = referenceCollector;

            _achievementBase = achievementBase;

            Init();
        }

        /// <summary>
        /// BgArr order is in-progress, finished, claimed; SetAchievementState picks the slot by
        /// matching the index to (int)state.
        /// </summary>
        private void Init()
        {
            BgArr[0] = _rc.Get<GameObject>("AchiIn");
            BgArr[1] = _rc.Get<GameObject>("AchiFinished");
            BgArr[2] = _rc.Get<GameObject>("AchiGet");
            AchiDesText = _rc.Get<GameObject>("AchiDesText").GetComponent<UIText>();
            IconBg = _rc.Get<GameObject>("IconBg");
            _iconContent = _rc.Get<GameObject>("IconContent").transform;
            Hook = _rc.Get<GameObject>("Hook");
        }

        /// <summary>
        /// First hides every reward child, then sets the description and state background. A
        /// claimed record takes priority over finished, and finished over in-progress.
        /// </summary>
        public void InitData()
        {
            HideAllIconBg();
            AchiDesText.text = ETModel.Game.AchievementDataMgr.GetAchievementDes(Id, _isFinish);

            if (GetAchiGetData(Id) != null)
            {
                SetAchievementState(AchievementState.AchiGet);
            }
            else {
                if(_isFinish)
                {
                    SetAchievementState(AchievementState.AchiFinished);
                }
                else
                {
                    SetAchievementState(AchievementState.AchiIn);
                }
            }

            GameObject iconBgObj = null;
            UIAchievementRewardItems iconBg;
            ItemConfig itemConfig;
            // RewardTypeId and RewardCount are read as parallel arrays by the same index. With two
            // existing children and three rewards, children 0 and 1 are reused and one IconBg
            // clone is added under the content.
            for (var i = 0; i < _config.RewardTypeId.Length; i++)
            {
                if (i < _iconContent.childCount)
                {
                    iconBgObj = _iconContent.GetChild(i).gameObject;
                }
                else
                {
                    iconBgObj = UnityEngine.Object.Instantiate(IconBg);
                    iconBgObj.transform.SetParent(_iconContent, false);
                }
                iconBgObj.SetActive(true);
                // A new wrapper is created on every call and appended to _iconBgsList, so calling
                // InitData again grows the list even when objects are reused.
                iconBg = new UIAchievementRewardItems(iconBgObj.GetComponent<ReferenceCollector>(), _config);
                itemConfig = ConfigUtility.TryGet<ItemConfig>(_config.RewardTypeId[i]);
                UIUtility.SetSprite(iconBg.IconImage, EImagePath.BattleAtlas, itemConfig.icon, true);
                iconBg.SumText.text = _config.RewardCount[i].ToString();
                iconBg.UpdateIsDone(ETModel.Game.AchievementDataMgr.CheckAchievemetnDone(Id));
                _iconBgsList.Add(iconBg);
            }
        }

        /// <summary>
        /// 成就data data
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private AchievementStateData GetAchiGetData(int id)
        {
            var datas = ETModel.Game.AchievementDataMgr.GetDoneAchievements();
            for (var i = 0; i < datas.Count; i++)
            {
                if (id == datas[i].Tid && datas[i].State == (int)AchievementState.AchiGet)
                {
                    return datas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 关掉奖励tab的所有对象 遍历查找对象 后续只要显示对象不要创建删除对象
        /// </summary>
        private void HideAllIconBg()
        {
            for (int i = 0; i < _iconContent.childCount; i++)
            {
                GameObjectUtility.SetActiveSafe(_iconContent.GetChild(i).gameObject, false);
            }
        }

        /// <summary>
        /// 不使用重建方式改变成就状态
        /// </summary>
        /// <param name="state"></param>
        public void SetAchievementState(AchievementState state)
        {
            for (int i = 0; i < BgArr.Length; i++)
            {
                if (i == (int)state) {
                    GameObjectUtility.SetActiveSafe(BgArr[i], true);
                }
                else
                {
                    GameObjectUtility.SetActiveSafe(BgArr[i], false);
                }
            }

            if (state == AchievementState.AchiGet)
            {
                GameObjectUtility.SetActiveSafe(Hook, true);
            }
            else
            {
                GameObjectUtility.SetActiveSafe(Hook, false);
            }
        }
    }
}
