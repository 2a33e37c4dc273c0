/*
 * Drives the main city screen and its popups through the Ui helpers, asserting on what the views
 * show and on the managers they call into. Each test calls Ui.Start for a fresh main interface and
 * top bar, then presses buttons by their ReferenceCollector keys and checks managers such as
 * MissionMgr and ChapterUnlockMgr. Main and Top are looked up again on every use, so they follow
 * whichever instance Ui.View currently returns.
 */
using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using Xunit;
using G = ETModel.Game;

namespace Tests
{
	public class MainCityTests
	{
		private static UIMainInterfaceView Main => Ui.View<UIMainInterfaceView>();
		private static UIMainInterfaceTopView Top => Ui.View<UIMainInterfaceTopView>();

		/// <summary>
		/// Content's childCount is the chapter count plus one, so its first child is not a tile and
		/// tile i sits at child i + 1; in these tests tile i's missions are numbered from (i + 1) *
		/// 100 + 1, so tile 0 holds 101 to 103.
		/// </summary>
		private static ReferenceCollector Tile(int i) => Ui.Find(Main, "Content").transform.GetChild(i + 1).GetComponent<ReferenceCollector>();

		/// <summary>
		/// Level items are LvContent's children in mission order: with chapter 0 open, Level(2) is
		/// mission 103.
		/// </summary>
		private static ReferenceCollector Level(int i) => Ui.Find(Main, "LvContent").transform.GetChild(i).GetComponent<ReferenceCollector>();

		private static GameObject Key(ReferenceCollector rc, string key) => rc.Get<GameObject>(key);

		private static string Text(ReferenceCollector rc, string key) => Key(rc, key).GetComponent<UnityEngine.UI.Text>().text;

		/// <summary>
		/// Counts the Item2Dollar and Item3Dollar collectors among the found object's siblings,
		/// inactive ones included, so the template itself adds one to each count; a view shown
		/// twice must still give 1 + 8 and 1 + 12.
		/// </summary>
		private static (int, int) Rewards(UIViewBase view) =>
			(Ui.Find(view, "Item2Dollar").transform.parent.GetComponentsInChildren<ReferenceCollector>(true).Count(r => r.name == "Item2Dollar"),
			Ui.Find(view, "Item3Dollar").transform.parent.GetComponentsInChildren<ReferenceCollector>(true).Count(r => r.name == "Item3Dollar"));


		[Fact]
		public void MainInterfaceShowsTilesLevelListsAndSwitchesMission()
		{
			Ui.Start();
			// Mission 101 gets challenge data and is passed, which lights its second task star,
			// frees 102 for selection and leaves 103 masked.
			G.ChallengeDataMgr.GMSetMissionChallengeData(101);
			G.ChapterUnlockMgr.PassMission(101);

			Assert.True(Main.IsShow && Top.IsShow);
			Assert.Equal(ConfigUtility.GetAll<ChapterConfig>().Length + 1, Ui.Find(Main, "Content").transform.childCount);
			Assert.Equal("港口", Text(Tile(1), "MapName"));
			Assert.False(Key(Tile(0), "Mask").activeSelf);
			Assert.True(Key(Tile(1), "Mask").activeSelf);

			Ui.Press(Key(Tile(0), "MapImage"));
			Assert.True(Ui.On(Main, "LevelContent"));
			Assert.Equal("城郊-3", Text(Level(2), "MapNameText"));
			Assert.True(Key(Level(0), "Task1Star2").activeSelf);
			Assert.False(Key(Level(1), "Task1Star2").activeSelf);
			Assert.True(Key(Level(2), "Boss").activeSelf);

			// 103 is behind 102: its mask tips and switches nothing.
			Assert.True(Key(Level(2), "MaskCommon").activeSelf);
			Ui.Press(Key(Level(2), "MaskCommonButton"));
			Assert.Equal("需要通关前一关卡", UITipView.LastTip);
			Assert.Equal(101, G.MissionMgr.CurMissionId);

			Ui.Press(Key(Level(1), "Bg"));
			Assert.Equal(102, G.MissionMgr.CurMissionId);
			Assert.False(Ui.On(Main, "LevelContent"));

			// The loaded level pressed again switches nothing and closes the list, moved to it.
			Ui.Press(Key(Tile(0), "MapImage"));
			Assert.Equal(LevelSelectItem._moveY, Ui.Find(Main, "LvContent").transform.localPosition.y);
			Ui.Press(Key(Level(1), "Bg"));
			Assert.False(Ui.On(Main, "LevelContent"));

			// Second chapter: two levels, the third item hidden.
			G.ChapterUnlockMgr.LastUnlocked = 1;
			Ui.Press(Key(Tile(1), "MapImage"));
			Assert.Equal("港口-2", Text(Level(1), "MapNameText"));
			Assert.False(Level(2).gameObject.activeSelf);
			Ui.Press(Key(Level(0), "Bg"));
			Assert.Equal(201, G.MissionMgr.CurMissionId);
			Assert.False(Ui.On(Main, "LevelContent"));
			Ui.Press(Key(Tile(1), "MapImage"));
			Ui.Press(Key(Level(0), "Bg"));
			Assert.False(Ui.On(Main, "LevelContent"));

			// A one-mission chapter switches at once, with no level list.
			G.ChapterUnlockMgr.LastUnlocked = 2;
			Ui.Press(Key(Tile(2), "MapImage"));
			Assert.Equal(301, G.MissionMgr.CurMissionId);
			Assert.False(Ui.On(Main, "LevelContent"));
		}

		[Fact]
		public void LockedTilesTipAndChangeNothing()
		{
			Ui.Start();

			// Tile 1 answers with the mission lock tip view rather than the plain tip, and its
			// condition names the level it needs.
			Ui.Press(Key(Tile(1), "LockButton"));
			Assert.Equal("0/3", UIMissionLockTipView.LastTip);
			Assert.Equal("解锁等级 2", Text(Tile(1), "Condition"));

			Ui.Press(Key(Tile(2), "LockButton"));
			Assert.Equal("等级不足", UITipView.LastTip);

			// At level 4 the level check passes and the previous-chapter rule refuses instead, so
			// the level is checked first.
			G.AccountMgr.Level = 4;
			Ui.Press(Key(Tile(2), "LockButton"));
			Assert.Equal("需要完成前一章节", UITipView.LastTip);

			Ui.Press(Key(Tile(3), "LockButton"));
			Assert.Equal("敬请期待", UITipView.LastTip);
			Assert.False(Key(Tile(3), "ConditionObj").activeSelf);

			Assert.Equal(101, G.MissionMgr.CurMissionId);
			Assert.False(Ui.On(Main, "LevelContent"));
			Assert.False(Key(Tile(1), "ChooseBox").activeSelf);
		}

		[Fact]
		public void StartButtonStartsTheMission()
		{
			Ui.Start();

			// Starting hides both main views, enters battle and plays the configured sound of
			// mission 101, the current mission after Ui.Start.
			Ui.Press(Main, "StartButton");

			Assert.False(Main.IsShow || Top.IsShow);
			Assert.True(G.MissionMgr.InBattle);
			Assert.Equal(GameState.Battle, G.GameState);
			Assert.Equal(ConfigUtility.TryGet<MissionConfig>(101).SoundId, G.Sound.CurrentMusic);
		}

		[Fact]
		public void LanguageChangeRelocalisesTileNames()
		{
			Ui.Start();
			try
			{
				G.MultiLanguageMgr.ChangeLanguage(Language.EN);
				Assert.Equal("Suburbs", Text(Tile(0), "MapName"));
			}
			finally
			{
				// The language is reset through GameSetttingMgr in finally, so the tests that
				// follow in this serial run see the Chinese texts again even if the assertion
				// fails.
				GameSetttingMgr.Language = Language.ZH_CN;
			}
		}

		[Fact]
		public void TopBarShowsPlayerDataWhileInMain()
		{
			Ui.Start();
			G.ItemManager.AddItem(101, 2500000);
			G.ItemManager.AddItem(102, 1500);
			G.AccountMgr.Level = 2;
			// Half the level's maximum exp should fill the bar to 0.5, compared to three decimal
			// places.
			G.AccountMgr.Exp = G.AccountMgr.GetLevelMaxExp() / 2f;
			G.RedPointMgr.AddRedPoint(ERedPointType.Teammate, 1);
			Example.Host.Tick(1);

			Assert.Equal("2", Ui.Text(Top, "LevelText"));
			Assert.Equal(0.5f, Ui.Find(Top, "Exp").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
			// 2,500,000 money reads 2M, not 2.5M, while 1500 gold is printed in full.
			Assert.Equal("2M", Ui.Text(Top, "MoneySum"));
			Assert.Equal("1500", Ui.Text(Top, "GoldSum"));
			Assert.True(Ui.On(Top, "teamerRedPoint"));
			Assert.False(Ui.On(Top, "characterRedPoint"));

			// Gold is now 1500 + 3,000,000,000 = 3,000,001,500, which reads 3B.
			G.ItemManager.AddItem(102, 3000000000);
			Example.Host.Tick(1);
			Assert.Equal("3B", Ui.Text(Top, "GoldSum"));

			G.GameState = GameState.Battle;
			G.ItemManager.AddItem(101, 1);
			Example.Host.Tick(1);
			Assert.Equal("2M", Ui.Text(Top, "MoneySum"));
			Assert.Equal("3B", Ui.Text(Top, "GoldSum"));
		}

		[Fact]
		public void TopBarTabsOpenTheirViewsAndTheLastOneReopens()
		{
			Ui.Start();

			// Tab 1 opens the teammates view over the main one, highlights itself and shows the
			// plain button of tab 2, the main tab.
			Ui.Press(Top, "CommonButton1");
			Assert.True(Ui.View<UITeammatesView>().IsShow);
			Assert.False(Main.IsShow);
			Assert.True(Ui.On(Top, "ClickedButton1") && Ui.On(Top, "Name1"));
			Assert.True(Ui.On(Top, "CommonButton2"));

			Ui.Press(Top, "CommonButton3");
			Assert.Equal("敬请期待", UITipView.LastTip);
			Assert.True(Ui.On(Top, "ClickedButton1"));

			Ui.Press(Top, "CommonButton0");
			Assert.True(Ui.View<UICharactersView>().IsShow);
			Assert.False(Ui.View<UITeammatesView>().IsShow);

			Ui.Press(Top, "GoldAddButton");
			Assert.True(Ui.View<UIStoreView>().IsShow);
			Assert.True(Ui.On(Top, "ClickedButton4"));

			Ui.Press(Top, "CommonButton2");
			Assert.True(Main.IsShow);
			Assert.False(Ui.View<UIStoreView>().IsShow);

			// MoneyAddButton makes the store the last view; OpenLastView reopens it even after
			// every view is closed.
			Ui.Press(Top, "MoneyAddButton");
			Ui.Mgr.OnCloseAllView();
			Top.OpenLastView();
			Assert.True(Ui.View<UIStoreView>().IsShow);
		}

		[Fact]
		public void NewChapterPopupShowsChapterAndGoesToItsFirstMission()
		{
			Ui.Start();

			// The popup's argument is a chapter id: chapter 1's name shows, and GotoBtn moves to
			// 201, its first mission.
			G.Hotfix.ShowHotfixView(HotfixUIType.UINewChapterUnlockView, new object[] { 1 });
			var view = Ui.Latest<UINewChapterUnlockView>();
			Assert.Equal("港口", Ui.Text(view, "ChapterNameText"));

			Ui.Press(view, "GotoBtn");
			Assert.False(view.IsShow);
			Assert.Equal(201, G.MissionMgr.CurMissionId);
		}

		[Fact]
		public void CantUnlockPopupShowsNextChapterConditionOrComingSoon()
		{
			Ui.Start();
			G.ChallengeDataMgr.GMSetMissionChallengeData(101);

			// Given chapter 0, the popup names the next chapter, 1, and shows 3/3 as its
			// condition.
			G.Hotfix.ShowHotfixView(HotfixUIType.UIChapterCantUnlockView, new object[] { 0 });
			var view = Ui.Latest<UIChapterCantUnlockView>();
			Assert.Equal("港口", Ui.Text(view, "ChapterNameText"));
			Assert.Equal("3/3", Ui.Text(view, "conditiontext"));
			Assert.True(Ui.On(view, "GotoBtton"));
			// Goto: the chapter's mission with the fewest challenges done.
			Ui.Press(view, "GotoBtton");
			Assert.False(view.IsShow);
			// 101 has challenge data while 102 and 103 have none; of that tie the popup goes to
			// 102.
			Assert.Equal(102, G.MissionMgr.CurMissionId);

			// Chapter 2's next one is shown as coming soon, as tile 3 is, with no goto button.
			G.Hotfix.ShowHotfixView(HotfixUIType.UIChapterCantUnlockView, new object[] { 2 });
			view = Ui.Latest<UIChapterCantUnlockView>();
			Assert.Equal("沙漠", Ui.Text(view, "ChapterNameText"));
			Assert.True(Ui.On(view, "ComeSoon"));
			Assert.False(Ui.On(view, "GotoBtton"));
			Ui.Press(view, "CloseBtn");
			Assert.False(view.IsShow);
		}

		[Fact]
		public void CultureJumpButtonsOpenTheirViews()
		{
			Ui.Start();

			G.Hotfix.ShowViewData(HotfixUIType.UICultureJumpView);
			var jump = Ui.Latest<UICultureJumpView>();
			// Each jump button closes the jump view, opens its target and moves the top bar's
			// highlight to that tab, turning off tab 2's.
			Ui.Press(jump, "UpgradeTeammatesButton");
			Assert.False(jump.IsShow);
			Assert.True(Ui.View<UITeammatesView>().IsShow);
			Assert.True(Ui.On(Top, "ClickedButton1"));
			Assert.False(Ui.On(Top, "ClickedButton2"));

			G.Hotfix.ShowViewData(HotfixUIType.UICultureJumpView);
			Ui.Press(Ui.Latest<UICultureJumpView>(), "GoStoreButton");
			Assert.True(Ui.View<UIStoreView>().IsShow);
			Assert.True(Ui.On(Top, "ClickedButton4"));

			G.Hotfix.ShowViewData(HotfixUIType.UICultureJumpView);
			Ui.Press(Ui.Latest<UICultureJumpView>(), "UpgradeCharaterButton");
			Assert.True(Ui.View<UICharactersView>().IsShow);
			Assert.True(Ui.On(Top, "ClickedButton0"));
		}

		[Fact]
		public void CultureJumpTrialGunEquipsOnlyAfterTheAd()
		{
			Ui.Start();

			G.Hotfix.ShowViewData(HotfixUIType.UICultureJumpView);
			var jump = Ui.Latest<UICultureJumpView>();
			Assert.True(Ui.On(jump, "TryGunObj"));
			// Offered is the gun level config the jump view advertises; the same instance must be
			// equipped after the ad.
			GunLevelConfig offered = G.AdTryGunMgr.Offered;
			Assert.Equal(ConfigUtility.TryGet<GunBodyConfig>(offered.GunTid).Name, Ui.Text(jump, "GunName"));

			// Pressing only requests the TryGun ad; nothing is equipped until the host's
			// AdCallBack runs.
			Ui.Press(jump, "TryGunObj");
			Assert.Equal("TryGun", AdMgr.Requests.Last().Id);
			Assert.Null(G.AdTryGunMgr.GetEquipGunLevelConfig());

			G.Hotfix.AdCallBack();
			Assert.Same(offered, G.AdTryGunMgr.GetEquipGunLevelConfig());
		}

		[Fact]
		public void BattleScreensShowAndAct()
		{
			Ui.Start();
			var mgr = Ui.Mgr;

			mgr.OnShowView<UIOperationChoiceView>();
			var choice = Ui.View<UIOperationChoiceView>();
			// Each choice sets ETHotfix.Game.IsAutoShoot and hides the choice view, which is shown
			// again for the second press.
			Ui.Press(choice, "AutomaticBtn");
			Assert.True(ETHotfix.Game.IsAutoShoot);
			Assert.False(choice.GameObject.activeSelf);
			mgr.OnShowView<UIOperationChoiceView>();
			Ui.Press(choice, "HandBtn");
			Assert.False(ETHotfix.Game.IsAutoShoot);

			mgr.OnShowView<UIExitTaskView>();
			Ui.Press(Ui.View<UIExitTaskView>(), "NoBtn");
			Assert.False(Ui.View<UIExitTaskView>().IsShow);
			Assert.Null(Ui.View<UIFailerView>());
			mgr.OnShowView<UIExitTaskView>();
			Ui.Press(Ui.View<UIExitTaskView>(), "YesBtn");
			Assert.Equal("第二章 拯救研究所", Ui.Text(Ui.View<UIFailerView>(), "SectionText"));
			// Shown again, each view lists its eight evaluation and twelve section rewards once.
			mgr.OnShowView<UIFailerView>();
			Assert.Equal((1 + 8, 1 + 12), Rewards(Ui.View<UIFailerView>()));

			mgr.OnShowView<UIVictoryView>();
			var win = Ui.View<UIVictoryView>();
			Assert.Equal("Lv 1", Ui.Text(win, "LvText"));
			Assert.True(Ui.On(win, "StartShow1") && Ui.On(win, "StartHide2"));
			Assert.Equal("任务二    2/3", Ui.Text(win, "TaskText2"));
			Assert.True(Ui.On(win, "ImageShow1") && Ui.On(win, "ImageHide2"));
			Assert.Equal("X11", Ui.Text(win, "Item1Count1"));
			Assert.Equal(1 + 8, Rewards(win).Item1);
			Assert.Equal(0.3f, Ui.Find(win, "ExpImage2").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
			mgr.OnShowView<UIVictoryView>();
			Assert.Equal((1 + 8, 1 + 12), Rewards(win));

			mgr.OnShowView<UIStartView>();
			// Showing the start view plays music 1 and leaves no UIStartView component and no
			// StartView object under the mid layer root behind.
			Assert.Equal(1, G.Sound.CurrentMusic);
			Assert.Empty(ComponentFactory.GetComponents(typeof(UIStartView)));
			Assert.Null(mgr.GetUiRootByUILayer(UILayer.Mid).Find("StartView"));
		}

		[Fact]
		public void GuideSlotIsTheCurrentGuidesSlot()
		{
			Ui.Start();
			Assert.Null(G.Hotfix.GuideSlotViewData());

			G.GuideMgr.ShowGuideId(1);

			Assert.Same(Ui.Find(Main, "StartButton").transform, G.Hotfix.GuideSlotViewData());

			// A slot that the view lacks gives none.
			G.GuideMgr.CurGuide = new GuideData { Config = new GuideConfig { FrameUIPath = "ETHotfix.UIMainInterfaceView", FrameSlot = "NoSlot" } };
			Assert.Null(G.Hotfix.GuideSlotViewData());
		}
	}
}
