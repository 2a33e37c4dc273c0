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

		// Chapter tile i: the clones after the template under Content.
		private static ReferenceCollector Tile(int i) => Ui.Find(Main, "Content").transform.GetChild(i + 1).GetComponent<ReferenceCollector>();

		// Level item i: the clones after the template in the level list.
		private static ReferenceCollector Level(int i) => Tile(0).Get<GameObject>("LvContent").transform.GetChild(i + 1).GetComponent<ReferenceCollector>();

		private static GameObject Key(ReferenceCollector rc, string key) => rc.Get<GameObject>(key);

		private static string Text(ReferenceCollector rc, string key) => Key(rc, key).GetComponent<UnityEngine.UI.Text>().text;

		private static T Resident<T>() where T : UIViewBase => (T)ComponentFactory.GetComponents(typeof(T)).Last();

		[Fact]
		public void MainInterfaceShowsTilesLevelListsAndSwitchesMission()
		{
			Ui.Start();
			G.ChallengeDataMgr.GMSetMissionChallengeData(101);
			G.ChapterUnlockMgr.PassMission(101);

			Assert.True(Main.IsShow && Top.IsShow);
			Assert.Equal(ConfigUtility.GetAll<ChapterConfig>().Length, Ui.Find(Main, "Content").transform.childCount - 1);
			Assert.Equal("城郊", Text(Tile(0), "MapName"));
			Assert.Equal("港口", Text(Tile(1), "MapName"));
			Assert.False(Key(Tile(0), "Mask").activeSelf);
			Assert.True(Key(Tile(1), "Mask").activeSelf);

			Ui.Press(Key(Tile(0), "MapImage"));
			Assert.True(Ui.Find(Main, "LevelContent").activeSelf);
			Assert.Equal("城郊-1", Text(Level(0), "MapNameText"));
			Assert.Equal("城郊-3", Text(Level(2), "MapNameText"));
			Assert.True(Key(Level(0), "Task1Star2").activeSelf);
			Assert.False(Key(Level(1), "Task1Star2").activeSelf);
			Assert.True(Key(Level(2), "Boss").activeSelf);
			Assert.False(Key(Level(0), "Boss").activeSelf);

			// 103 is behind 102: its mask tips and switches nothing.
			Assert.True(Key(Level(2), "MaskCommon").activeSelf);
			Ui.Press(Key(Level(2), "MaskCommonButton"));
			Assert.Equal("需要通关前一关卡", UITipView.LastTip);
			Assert.Equal(101, G.MissionMgr.CurMissionId);

			Ui.Press(Key(Level(1), "Bg"));
			Assert.Equal(102, G.MissionMgr.CurMissionId);

			// Second chapter: two levels, the third item hidden.
			G.ChapterUnlockMgr.LastUnlocked = 1;
			Ui.Press(Key(Tile(1), "MapImage"));
			Assert.Equal("港口-2", Text(Level(1), "MapNameText"));
			Assert.True(Key(Level(1), "Boss").activeSelf);
			Assert.False(Level(2).gameObject.activeSelf);
			Ui.Press(Key(Level(0), "Bg"));
			Assert.Equal(201, G.MissionMgr.CurMissionId);
		}

		[Fact]
		public void OneMissionChapterSwitchesAtOnce()
		{
			Ui.Start();
			G.ChapterUnlockMgr.LastUnlocked = 2;

			Ui.Press(Key(Tile(2), "MapImage"));

			Assert.Equal(301, G.MissionMgr.CurMissionId);
			Assert.False(Ui.Find(Main, "LevelContent").activeSelf);
			Assert.True(Main.IsShow);
		}

		[Fact]
		public void LockedTilesTipAndChangeNothing()
		{
			Ui.Start();

			Ui.Press(Key(Tile(1), "LockButton"));
			Assert.Equal("0/3", UIMissionLockTipView.LastTip);
			Assert.Equal("解锁等级 2", Text(Tile(1), "Condition"));

			Ui.Press(Key(Tile(2), "LockButton"));
			Assert.Equal("等级不足", UITipView.LastTip);

			G.AccountMgr.Level = 4;
			Ui.Press(Key(Tile(2), "LockButton"));
			Assert.Equal("需要完成前一章节", UITipView.LastTip);

			Ui.Press(Key(Tile(3), "LockButton"));
			Assert.Equal("敬请期待", UITipView.LastTip);
			Assert.False(Key(Tile(3), "ConditionObj").activeSelf);

			Assert.Equal(101, G.MissionMgr.CurMissionId);
			Assert.False(Ui.Find(Main, "LevelContent").activeSelf);
			Assert.False(Key(Tile(1), "ChooseBox").activeSelf);
		}

		[Fact]
		public void StartButtonStartsTheMission()
		{
			Ui.Start();

			Ui.Press(Main, "StartButton");

			Assert.False(Main.IsShow);
			Assert.False(Top.IsShow);
			Assert.Equal(GameState.Battle, G.GameState);
			Assert.True(G.MissionMgr.InBattle);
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
				Assert.Equal("Harbor", Text(Tile(1), "MapName"));
			}
			finally
			{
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
			G.AccountMgr.Exp = G.AccountMgr.GetLevelMaxExp() / 2f;
			G.RedPointMgr.AddRedPoint(ERedPointType.Teammate, 1);
			Example.Host.Tick(1);

			Assert.Equal("2", Ui.Text(Top, "LevelText"));
			Assert.Equal(0.5f, Ui.Find(Top, "Exp").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
			Assert.Equal("2M", Ui.Text(Top, "MoneySum"));
			Assert.Equal("1500", Ui.Text(Top, "GoldSum"));
			Assert.True(Ui.Find(Top, "teamerRedPoint").activeSelf);
			Assert.False(Ui.Find(Top, "storeRedPoint").activeSelf);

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
		public void GuideSlotIsTheCurrentGuidesSlot()
		{
			Ui.Start();
			Assert.Null(G.Hotfix.GuideSlotViewData());

			G.GuideMgr.ShowGuideId(1);

			Assert.Same(Ui.Find(Main, "StartButton").transform, G.Hotfix.GuideSlotViewData());
		}
	}
}
