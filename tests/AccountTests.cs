/*
 * Drives the account, level-up, achievement, sign-in, settings and GM screens through the Ui
 * helper, after Ui.Start. Each test sets manager data directly or presses named children, then
 * checks both the shown texts and toggles and the managers' state. Tips are read back from
 * UITipView.LastTip after each press. Views and child objects fetched once are still used after
 * later steps, so the tests expect them to be reused rather than rebuilt.
 */
using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AccountTests
	{
		/// <summary>
		/// Writes the number into the Text under the key. The GM button pressed next is expected to
		/// read its amount from that text, so Type must come before the matching Press.
		/// </summary>
		private static void Type(UIViewBase view, string key, string number) => Ui.Find(view, key).GetComponent<Text>().text = number;

		[Fact]
		public void AccountViewShowsLevelBonusesAndNextLevelsRewards()
		{
			Ui.Start();
			// 40 exp at level 1, whose upgrade needs 100, should show 40 and 100 and fill Exp to
			// 40 / 100 = 0.4.
			ETModel.Game.AccountMgr.AddExp(40);
			// Bonus factors show as percentages, 1.2 as 120% and 1.5 as 150%; factors left unset
			// must leave their texts empty.
			ETModel.Game.AccountMgr.AddNData.MoneyAddN = 1.2f;
			ETModel.Game.AccountMgr.AddNData.HpAddN = 1.5f;
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "AccountButton");
			UIAccountView view = Ui.View<UIAccountView>();

			Assert.Equal(new[] { "1", "40", "100" }, new[] { "LevelText", "CurExpText", "UpgradeExpText" }.Select(k => Ui.Text(view, k)));
			Assert.Equal(0.4f, Ui.Find(view, "Exp").GetComponent<Image>().fillAmount, 3);
			Assert.Equal(new[] { "120%", "", "", "", "150%", "" }, new[] { "GoldText", "CritText", "ExpText", "AttackText", "HpText", "ASText" }.Select(k => Ui.Text(view, k)));
			// Rows start at level 2, one per level, so rows[1] is level 3 and rows[3] is level 5.
			// The level-2 row lists the same 200 and 20 rewards that the level-up popup shows.
			GameObject[] rows = Ui.Children(view, "Content").Take(5).ToArray();
			Assert.Equal(new[] { "2", "3", "4", "5", "6" }, rows.Select(r => Ui.Text(r, "LvText")));
			Assert.Equal(new[] { "200", "20" }, Ui.Find(rows[0], "IconTrans").transform.Cast<Transform>().Select(t => Ui.Text(t.gameObject, "SumText")));
			Assert.Equal(3, Ui.Find(rows[2], "IconTrans").transform.childCount);
			Assert.Equal(new[] { "突击手", "轻型冲锋枪" }, new[] { Ui.Text(rows[1], "FriendsText"), Ui.Text(rows[1], "WeaponNameText") });
			Assert.Equal("狙击手", Ui.Text(rows[4], "FriendsText"));
			// Level 5 is the row that unlocks a gun, so its gun background shows in place of the
			// icon one.
			Assert.True(Ui.On(rows[3], "GunBg") && !Ui.On(rows[3], "IconBg"));

			// The details button on the level-3 teammate row puts that teammate's description in
			// the last tip.
			Ui.Press(Ui.Find(rows[1], "DetailsButton"));
			Assert.Equal("冲在最前面的突击手，擅长近距离作战", UITipView.LastTip);

			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
			Assert.True(Ui.View<UIMainInterfaceView>().IsShow);
		}

		[Fact]
		public void LevelUpPopupShowsRewardsTeammateOrGunAndGoesOn()
		{
			Ui.Start();
			// Exactly 100 exp takes level 1 to 2, and the later grants of 200, 300 and 400 each
			// add one level. So the test expects level n to need n × 100 exp.
			ETModel.Game.AccountMgr.AddExp(100);
			UIAccountUpgradeView popup = Ui.Latest<UIAccountUpgradeView>();
			Assert.True(popup.IsShow);
			Assert.Equal("2", Ui.Text(popup, "LvText"));
			Assert.Equal(new[] { "200", "20" }, Ui.Children(popup, "RewardsArea").Select(c => Ui.Text(c, "ItemText")));
			Assert.Equal(new[] { "港口" }, Ui.Children(popup, "UnlocksArea").Select(c => Ui.Text(c, "Name")));
			// A level with no teammate or gun keeps GoButton hidden. Pressing the background
			// closes the popup and is expected to bring up the advert box.
			Assert.False(Ui.On(popup, "GoButton"));
			Ui.Press(popup, "Bg");
			Assert.False(popup.IsShow);
			Assert.True(Ui.Latest<UIAdvertisingBoxView>().IsShow);

			ETModel.Game.AccountMgr.AddExp(200);
			popup = Ui.Latest<UIAccountUpgradeView>();
			Assert.Equal(new[] { "3", "突击手" }, new[] { Ui.Text(popup, "LvText"), Ui.Text(popup, "TeammateNameText") });
			// The teammate that level 3 unlocks shows as exactly one instance under Model.
			Assert.True(Ui.On(popup, "Model") && Ui.Find(popup, "Model").transform.childCount == 1);
			Ui.Press(popup, "GoButton");
			Assert.True(Ui.View<UITeammatesView>().IsShow);

			ETModel.Game.AccountMgr.AddExp(300);
			// Level 4 unlocks two chapters, and GotoBtn on the first must make mission 301
			// current.
			GameObject[] unlocks = Ui.Children(Ui.Latest<UIAccountUpgradeView>(), "UnlocksArea");
			Assert.Equal(new[] { "要塞", "沙漠" }, unlocks.Select(c => Ui.Text(c, "Name")));
			Ui.Press(unlocks[0], "GotoBtn");
			Assert.Equal(301, ETModel.Game.MissionMgr.CurMissionId);

			ETModel.Game.AccountMgr.AddExp(400);
			popup = Ui.Latest<UIAccountUpgradeView>();
			// Level 5 unlocks a gun, so GoButton closes the popup and opens the weapons library
			// rather than the teammates view.
			Assert.Equal(new[] { "5", "轻型冲锋枪" }, new[] { Ui.Text(popup, "LvText"), Ui.Text(popup, "GunNameText") });
			Assert.Equal(1, Ui.Find(popup, "Gun").transform.childCount);
			Ui.Press(popup, "GoButton");
			Assert.False(popup.IsShow);
			Assert.True(Ui.View<UIWeaponsLibraryView>().IsShow);
		}

		/// <summary>
		/// Missions 101 to 103 are passed before a level is gained. Closing the popup then opens
		/// the new-chapter view when all 3 challenges of mission 101 are done, and the
		/// cannot-unlock view when none are. In both cases no advert box may exist.
		/// </summary>
		[Theory]
		[InlineData(3, true)]
		[InlineData(0, false)]
		public void ClosingLevelUpPopupOpensChapterUnlockBeforeAdvert(int stars, bool unlocks)
		{
			Ui.Start();
			foreach (int mission in new[] { 101, 102, 103 })
			{
				ETModel.Game.ChapterUnlockMgr.PassMission(mission);
			}
			// Enumerable.Range(1, 0) is empty, so stars = 0 records nothing, while stars = 3 adds
			// ids 1, 2 and 3.
			ETModel.Game.ChallengeDataMgr.GetMissionChallengeData(101).DoneChallengeIds.AddRange(Enumerable.Range(1, stars));
			ETModel.Game.AccountMgr.AddExp(100);
			Ui.Press(Ui.Latest<UIAccountUpgradeView>(), "Bg");

			// Counted through ComponentFactory rather than Ui.Latest, so an extra instance fails
			// as well as a missing one.
			Assert.Equal(unlocks, ComponentFactory.GetComponents(typeof(UINewChapterUnlockView)).Length == 1);
			Assert.Equal(!unlocks, ComponentFactory.GetComponents(typeof(UIChapterCantUnlockView)).Length == 1);
			Assert.Empty(ComponentFactory.GetComponents(typeof(UIAdvertisingBoxView)));
			UIViewBase popup = unlocks ? Ui.Latest<UINewChapterUnlockView>() : Ui.Latest<UIChapterCantUnlockView>();
			Assert.True(popup.IsShow);
			Assert.Equal("港口", Ui.Text(popup, "ChapterNameText"));
		}

		[Fact]
		public void AchievementsClaimDoneOnesAndRefuseOthers()
		{
			Ui.Start();
			// Only achievement 1 is marked finished, and its row is expected first while row 2 is
			// still in progress.
			ETModel.Game.AchievementDataMgr.Done.Add(new AchievementStateData { Tid = 1, State = (int)AchievementState.AchiFinished });
			Ui.Press(Ui.View<UIMainInterfaceView>(), "AchievementButton");
			UIAchievementView view = Ui.View<UIAchievementView>();
			GameObject[] rows = Ui.Children(view, "Content");
			Assert.Equal(7, rows.Length);
			Assert.True(Ui.On(rows[0], "AchiFinished") && Ui.On(rows[1], "AchiIn"));
			// Each row's first cell under IconContent holds the claim button; achievement 1 pays
			// 10 and achievement 2 pays 200.
			GameObject[] cells = rows.Select(r => Ui.Find(r, "IconContent").transform.GetChild(0).gameObject).ToArray();
			Assert.Equal(new[] { "10", "200" }, cells.Take(2).Select(c => Ui.Text(c, "SumText")));

			// Claiming the unfinished one only tips and leaves money at 0.
			Ui.Press(Ui.Find(cells[1], "ReceiveButton"));
			Assert.Equal("成就尚未达成", UITipView.LastTip);
			Assert.Equal(0UL, ETModel.Game.ItemManager.Money);

			// Claiming the finished one adds its 10 gold bars, opens the reward view and switches
			// the row to claimed with the hook shown.
			Ui.Press(Ui.Find(cells[0], "ReceiveButton"));
			Assert.Equal(10UL, ETModel.Game.ItemManager.GoldBar);
			Assert.True(Ui.View<UICommonRewardItemView>().IsShow);
			Assert.True(Ui.On(rows[0], "AchiGet") && Ui.On(rows[0], "Hook"));
		}

		[Fact]
		public void AchievementToastClosesItselfAfterTwoSeconds()
		{
			Ui.Start();
			Ui.Mgr.OnShowView<UIAchivView>();
			UIAchivView toast = Ui.View<UIAchivView>();
			// The toast must still show after 100 ticks and be gone after 130, so its close falls
			// between the two.
			Example.Host.Tick(100);
			Assert.True(toast.IsShow);
			Example.Host.Tick(30);
			Assert.False(toast.IsShow);
		}

		[Fact]
		public void SignInGivesTodaysRewardOncePerDay()
		{
			Ui.Start();
			Ui.Press(Ui.View<UIMainInterfaceView>(), "SignInButton");
			UISignInView view = Ui.View<UISignInView>();
			// Seven days, the last showing a model in place of a count. On the first visit only
			// day 1 is selectable.
			GameObject[] days = Ui.Children(view, "Grid");
			Assert.Equal(new[] { "100", "10", "10", "200", "20", "3", "1" }, days.Select(d => Ui.Text(d, "counttext")));
			Assert.True(Ui.On(days[0], "Select") && !Ui.On(days[1], "Select"));
			Assert.True(!Ui.On(days[6], "count") && Ui.Find(days[6], "Model").transform.childCount == 1);

			// Day 1 pays 100, and money starts at 0. Afterwards no day is selectable: a claimed
			// day tips that it was already taken, and a later day tips to come back tomorrow.
			Ui.Press(Ui.Find(days[0], "Select"));
			Assert.Equal(100UL, ETModel.Game.ItemManager.Money);
			Assert.True(Ui.View<UICommonRewardItemView>().IsShow);
			Assert.True(Ui.On(days[0], "Rewarded"));
			Assert.DoesNotContain(days, d => Ui.On(d, "Select"));
			Ui.Press(Ui.Find(days[0], "Rewarded"));
			Assert.Equal("您已领过了", UITipView.LastTip);
			Ui.Press(Ui.Find(days[1], "bottom"));
			Assert.Equal("请明天再来", UITipView.LastTip);

			// 24 × 3600 × 1000 = 86,400,000 ms moves the clock on one day. The days array taken
			// before closing is still used after reopening.
			TimeHelper.Offset += 24 * 3600 * 1000;
			Ui.Press(view, "CloseButton");
			Ui.Press(Ui.View<UIMainInterfaceView>(), "SignInButton");
			Ui.Press(Ui.Find(days[1], "Select"));
			// Day 2 pays 10 gold bars, and only it becomes claimed.
			Assert.Equal(10UL, ETModel.Game.ItemManager.GoldBar);
			Assert.True(Ui.On(days[1], "Rewarded") && !Ui.On(days[2], "Rewarded"));
		}

		[Fact]
		public void SettingsSwitchSoundQualityAndLanguage()
		{
			Ui.Start();
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "SettingButton");
			// Its anchoredPosition is only the local x and y, with z kept. This stub keeps no
			// anchors at all. Unity measures anchoredPosition from the anchor reference point, so
			// the two match only when that point sits at the parent's origin.
			UISettingView view = Ui.View<UISettingView>();
			// Each sound setting is an open/close button pair. Pressing open sets the volume to 0
			// and shows close; pressing close restores 1.
			Ui.Press(view, "MusicOpenButton");
			Ui.Press(view, "SoundOpenButton");
			Assert.Equal(0f, GameSetttingMgr.MusicVolume + GameSetttingMgr.SoundVolume);
			Assert.True(Ui.On(view, "MusicCloseButton") && !Ui.On(view, "MusicOpenButton"));
			Ui.Press(view, "MusicCloseButton");
			Assert.Equal(1f, GameSetttingMgr.MusicVolume);
			Assert.True(Ui.On(view, "MusicOpenButton"));

			// Only one quality button lights at a time: QualityButton1 for low, QualityButton2 for
			// centre.
			Ui.Press(view, "LowOpenButton");
			Assert.Equal(GameSetttingMgr.EnumQuality.Low, GameSetttingMgr.QualitySetting);
			Assert.True(Ui.On(view, "QualityButton1") && !Ui.On(view, "QualityButton3"));
			Ui.Press(view, "CentreOpenButton");
			Assert.True(Ui.On(view, "QualityButton2") && !Ui.On(view, "QualityButton1"));

			// The language list opens in BottomDrop. Picking an entry sets the language, updates
			// LanText and closes the list; entry 2 is English, and entry 1 is the one checked
			// later.
			Ui.Press(view, "ChooseLanButton");
			Assert.True(Ui.On(view, "BottomDrop"));
			GameObject[] lans = Ui.Children(view, "Content");
			Ui.Press(Ui.Find(lans[2], "ChooseLanButton"));
			Assert.Equal(Language.EN, GameSetttingMgr.Language);
			Assert.Equal("English", Ui.Text(view, "LanText"));
			Assert.False(Ui.On(view, "BottomDrop"));
			Ui.Press(Ui.Find(lans[1], "ChooseLanButton"));

			// The same view object is shown again through ShowViewData. The chosen language must
			// also reach other views, here the level-3 teammate name on the account view.
			Ui.Press(view, "Bg");
			Assert.False(view.IsShow);
			Assert.True(Ui.View<UIMainInterfaceView>().IsShow);
			ETModel.Game.Hotfix.ShowViewData(HotfixUIType.UISettingView);
			Assert.True(view.IsShow);
			Assert.Equal("中文繁体", Ui.Text(view, "LanText"));
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "AccountButton");
			Assert.Equal("突擊手", Ui.Text(Ui.Children(Ui.View<UIAccountView>(), "Content")[1], "FriendsText"));
		}

		[Fact]
		public void GmButtonsAddWhatTheyNameWithTheTypedNumber()
		{
			Ui.Start();
			Ui.Press(Ui.View<UIMainInterfaceView>(), "GMBtn");
			UIGMView gm = Ui.View<UIGMView>();
			// Adding 2 levels to level 1 gives level 3 with exp reset to 0. The expected 700 and
			// 50 are the typed 500 and 30 plus the level-2 rewards of 200 and 20.
			Type(gm, "MoneyOutPut", "500");
			Ui.Press(gm, "AddMoneyBtn");
			Type(gm, "GoldOutPut", "30");
			Ui.Press(gm, "AddGoldBtn");
			Type(gm, "LevelOutPut", "2");
			Ui.Press(gm, "AddLevelBtn");
			Assert.Equal(3, ETModel.Game.AccountMgr.GetLevel());
			Assert.Equal(0f, ETModel.Game.AccountMgr.GetExp());
			Assert.Equal(700UL, ETModel.Game.ItemManager.Money);
			Assert.Equal(50UL, ETModel.Game.ItemManager.GoldBar);

			// Opening up to mission 102 passes 101 and 102 with all their stars, 3 each, for 6.
			// Opening all then passes 7 missions.
			Type(gm, "MissionOutPut", "102");
			Ui.Press(gm, "OpenMissionBtn");
			Assert.Equal(new[] { 101, 102 }, ETModel.Game.ChapterUnlockMgr.Passed.OrderBy(i => i));
			Assert.Equal(6, ETModel.Game.ChallengeDataMgr.GetStarCount());
			Ui.Press(gm, "OpenAllMissionBtn");
			Assert.Equal(7, ETModel.Game.ChapterUnlockMgr.Passed.Count);

			Type(gm, "TeamerOutPut", "2");
			Ui.Press(gm, "OpenTeamerBtn");
			Assert.NotNull(ETModel.Game.TeamerMgr.GetTeamerDataByTid(2));

			// Gun 1 is owned from the start, so gun 3 follows it.
			Type(gm, "GunOutPut", "3");
			Ui.Press(gm, "OpenGunBtn");
			Assert.Equal(new[] { 1, 3 }, ETModel.Game.GunCultivateMgr.Guns.Select(g => g.GunTid));

			// delectBtn must clear stored keys, checked with a key saved just before.
			LocalStorage.SaveInt("k", 1);
			Ui.Press(gm, "delectBtn");
			Assert.False(LocalStorage.Contains("k"));
			Ui.Press(gm, "CloseBtn");
			Assert.False(gm.IsShow);
		}

		/// <summary>
		/// Only part types 1 to 5 are accepted. Type 2 adds the 5 typed parts; type 6 adds none to
		/// any of the five types and tips an input error. In the valid case the tip must stay null,
		/// so no tip may appear there.
		/// </summary>
		[Theory]
		[InlineData("2", 5)]
		[InlineData("6", 0)]
		public void GmGunPartsNeedATypeFromOneToFive(string type, int added)
		{
			Ui.Start();
			Ui.Press(Ui.View<UIMainInterfaceView>(), "GMBtn");
			UIGMView gm = Ui.View<UIGMView>();
			Type(gm, "GunTypeOutPut", type);
			Type(gm, "GunTypeCountOutPut", "5");
			Ui.Press(gm, "OpenGunPartBtn");
			Assert.Equal(added, Enumerable.Range(1, 5).Sum(t => ETModel.Game.GunCultivateMgr.GetGunPartCount((ShowGunType)t)));
			Assert.Equal(added == 0 ? "输入类型错误" : null, UITipView.LastTip);
		}
	}
}
