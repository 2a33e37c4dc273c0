using System;
using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
	public class AccountTests
	{
		private readonly ITestOutputHelper o;
		public AccountTests(ITestOutputHelper o) { this.o = o; }

		private static GameObject Key(GameObject parent, string key) => parent.GetComponent<ReferenceCollector>().Get<GameObject>(key);
		private static string Text(GameObject parent, string key) => Key(parent, key).GetComponent<Text>().text;
		private static T Last<T>() where T : UIViewBase => (T)ComponentFactory.GetComponents(typeof(T)).Last();
		void Errs() { foreach (string e in ETModel.Log.Errors) o.WriteLine("ERR " + e); o.WriteLine("tip " + UITipView.LastTip); }
		void Try(string n, Action a) { o.WriteLine("== " + n); try { a(); } catch (Exception e) { o.WriteLine("EXC " + e); } Errs(); }

		[Fact]
		public void Explore()
		{
			Try("upgrade2", () => {
				Ui.Start();
				ETModel.Game.AccountMgr.AddExp(100);
				var v = Last<UIAccountUpgradeView>();
				o.WriteLine(v.IsShow + " lv " + Ui.Text(v, "LvText") + " cells " + string.Join(",", Ui.Find(v, "RewardsArea").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => Text(t.gameObject, "ItemText"))) + " unlocks " + string.Join(",", Ui.Find(v, "UnlocksArea").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => Text(t.gameObject, "Name"))) + " go " + Ui.Find(v, "GoButton").activeSelf);
				Ui.Press(v, "Bg");
				o.WriteLine("after " + v.IsShow + " adbox " + ComponentFactory.GetComponents(typeof(UIAdvertisingBoxView)).Length);
			});
			Try("upgrade3", () => {
				Ui.Start();
				ETModel.Game.AccountMgr.AddExp(300);
				var v = Last<UIAccountUpgradeView>();
				o.WriteLine(v.IsShow + " lv " + Ui.Text(v, "LvText") + " name " + Ui.Text(v, "TeammateNameText") + " model " + Ui.Find(v, "Model").transform.childCount + " " + Ui.Find(v, "Model").activeSelf + " go " + Ui.Find(v, "GoButton").activeSelf);
				Ui.Press(v, "GoButton");
				o.WriteLine("after " + v.IsShow + " team " + Ui.View<UITeammatesView>()?.IsShow);
			});
			Try("upgrade5", () => {
				Ui.Start();
				ETModel.Game.AccountMgr.AddExp(1000);
				var v = Last<UIAccountUpgradeView>();
				o.WriteLine(v.IsShow + " lv " + Ui.Text(v, "LvText") + " gun " + Ui.Text(v, "GunNameText") + " model " + Ui.Find(v, "Gun").transform.childCount + " go " + Ui.Find(v, "GoButton").activeSelf);
				Ui.Press(v, "GoButton");
				o.WriteLine("after " + v.IsShow + " lib " + Ui.View<UIWeaponsLibraryView>()?.IsShow + " guns " + ETModel.Game.GunCultivateMgr.Guns.Count);
			});
			Try("achievements", () => {
				Ui.Start();
				ETModel.Game.AchievementDataMgr.Done.Add(new AchievementStateData { Tid = 3, State = (int)AchievementState.AchiFinished });
				Ui.Press(Ui.View<UIMainInterfaceView>(), "AchievementButton");
				var v = Ui.View<UIAchievementView>();
				foreach (Transform row in Ui.Find(v, "Content").transform) if (row.gameObject.activeSelf)
					o.WriteLine(Text(row.gameObject, "AchiDesText") + " in " + Key(row.gameObject, "AchiIn").activeSelf + " fin " + Key(row.gameObject, "AchiFinished").activeSelf + " get " + Key(row.gameObject, "AchiGet").activeSelf + " cells " + string.Join(",", Key(row.gameObject, "IconContent").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => Text(t.gameObject, "SumText"))));
				var first = Key(Ui.Find(v, "Content").transform.GetChild(0).gameObject, "IconContent").transform.GetChild(0).gameObject;
				Ui.Press(Key(first, "ReceiveButton"));
				o.WriteLine("gold " + ETModel.Game.ItemManager.GoldBar + " reward " + Ui.View<UICommonRewardItemView>()?.IsShow);
				foreach (Transform row in Ui.Find(v, "Content").transform) if (row.gameObject.activeSelf)
					o.WriteLine(Text(row.gameObject, "AchiDesText") + " in " + Key(row.gameObject, "AchiIn").activeSelf + " fin " + Key(row.gameObject, "AchiFinished").activeSelf + " get " + Key(row.gameObject, "AchiGet").activeSelf);
				var second = Key(Ui.Find(v, "Content").transform.GetChild(1).gameObject, "IconContent").transform.GetChild(0).gameObject;
				Ui.Press(Key(second, "ReceiveButton"));
			});
			Try("achiv", () => {
				Ui.Start();
				Ui.Mgr.OnShowView<UIAchivView>();
				var v = Ui.View<UIAchivView>();
				o.WriteLine("achiv " + v.IsShow);
				Example.Host.Tick(130);
				o.WriteLine("achiv " + v.IsShow);
			});
			Try("signin", () => {
				Ui.Start();
				Ui.Press(Ui.View<UIMainInterfaceView>(), "SignInButton");
				var v = Ui.View<UISignInView>();
				foreach (Transform d in Ui.Find(v, "Grid").transform)
					o.WriteLine(d.name + " " + Text(d.gameObject, "counttext") + " count " + Key(d.gameObject, "count").activeSelf + " rec " + Key(d.gameObject, "Rewarded").activeSelf + " sel " + Key(d.gameObject, "Select").activeSelf + " model " + Key(d.gameObject, "Model").transform.childCount);
				Ui.Press(Key(Ui.Find(v, "Grid").transform.GetChild(0).gameObject, "Select"));
				o.WriteLine("money " + ETModel.Game.ItemManager.Money + " reward " + Ui.View<UICommonRewardItemView>()?.IsShow);
				foreach (Transform d in Ui.Find(v, "Grid").transform)
					o.WriteLine(d.name + " rec " + Key(d.gameObject, "Rewarded").activeSelf + " sel " + Key(d.gameObject, "Select").activeSelf);
				Ui.Press(Key(Ui.Find(v, "Grid").transform.GetChild(0).gameObject, "Rewarded"));
				Ui.Press(Key(Ui.Find(v, "Grid").transform.GetChild(2).gameObject, "bottom"));
			});
			Try("setting", () => {
				Ui.Start();
				Ui.Press(Ui.View<UIMainInterfaceTopView>(), "SettingButton");
				var v = Ui.View<UISettingView>();
				o.WriteLine("set " + v.IsShow + " " + Ui.Text(v, "LanText"));
				Ui.Press(v, "MusicOpenButton");
				Ui.Press(v, "SoundOpenButton");
				Ui.Press(v, "LowOpenButton");
				o.WriteLine(GameSetttingMgr.MusicVolume + " " + GameSetttingMgr.SoundVolume + " " + GameSetttingMgr.QualitySetting + " q1 " + Ui.Find(v, "QualityButton1").activeSelf + " q3 " + Ui.Find(v, "QualityButton3").activeSelf + " mclose " + Ui.Find(v, "MusicCloseButton").activeSelf);
				Ui.Press(v, "ChooseLanButton");
				o.WriteLine("drop " + Ui.Find(v, "BottomDrop").activeSelf + " rows " + string.Join(",", Ui.Find(v, "Content").transform.Cast<Transform>().Select(t => Text(t.gameObject, "LanText"))));
				Ui.Press(Key(Ui.Find(v, "Content").transform.GetChild(2).gameObject, "ChooseLanButton"));
				o.WriteLine(GameSetttingMgr.Language + " " + Ui.Text(v, "LanText") + " " + "港口".R() + " " + G.R("成就尚未达成"));
				Ui.Press(v, "Bg");
				o.WriteLine("closed " + v.IsShow + " main " + Ui.View<UIMainInterfaceView>().IsShow);
			});
			Try("gm", () => {
				Ui.Start();
				Ui.Press(Ui.View<UIMainInterfaceView>(), "GMBtn");
				var v = Ui.View<UIGMView>();
				Ui.Find(v, "MoneyOutPut").GetComponent<Text>().text = "500";
				Ui.Press(v, "AddMoneyBtn");
				Ui.Find(v, "LevelOutPut").GetComponent<Text>().text = "2";
				Ui.Press(v, "AddLevelBtn");
				o.WriteLine("money " + ETModel.Game.ItemManager.Money + " lvl " + ETModel.Game.AccountMgr.GetLevel() + " exp " + ETModel.Game.AccountMgr.GetExp());
				Ui.Find(v, "GunTypeOutPut").GetComponent<Text>().text = "7";
				Ui.Find(v, "GunTypeCountOutPut").GetComponent<Text>().text = "5";
				Ui.Press(v, "OpenGunPartBtn");
				Ui.Press(v, "InvincbleBtn");
				o.WriteLine("buffs " + string.Join(",", ETModel.Game.MasterPlayer.BuffManager.Buffs));
				Ui.Press(v, "CloseBtn");
				o.WriteLine("gm " + v.IsShow);
			});
		}
	}
}
