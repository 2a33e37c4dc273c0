/*
 * Covers the teammate list opened from the top bar's tab 1, the detail view, and the cost redraws
 * tied to them. Open adds the given teammates and money (item 101) before pressing the tab, Card
 * picks a card by its position, and Injure marks a teammate hurt by moving its RecoverTime past
 * now. RecoverTime 0 means healthy and SelectIndex -1 means out of the team.
 */
using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class TeammatesTests
	{
		private static TeamerMgr Teamers => ETModel.Game.TeamerMgr;

		// Starts, gives the teammates and money, and opens the list from the top bar's tab 1.
		private static UITeammatesView Open(long money, params int[] tids)
		{
			Ui.Start();
			foreach (int tid in tids)
			{
				Teamers.OnAddTeamer(tid);
			}
			ETModel.Game.ItemManager.AddItem(101, money);
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton1");
			return Ui.View<UITeammatesView>();
		}

		/// <summary>
		/// Content keeps a card for every teammate, owned or not, in tid order: card 1 is tid 2,
		/// which most of these tests never add.
		/// </summary>
		private static GameObject Card(UITeammatesView view, int i) => Ui.Find(view, "Content").transform.GetChild(i).gameObject;

		private static void Injure(int tid, long seconds) => Teamers.GetTeamerDataByTid(tid).RecoverTime = TimeHelper.UnbiasedTimeNowSeconds() + seconds;

		[Fact]
		public void TabOneShowsOneCardPerTeammateAndCloseClearsTheRedDot()
		{
			UITeammatesView view = Open(0, 1, 3);
			Injure(3, 30);
			// Injure writes the data directly, so a tick is run before the cards show it.
			Example.Host.Tick(1);

			Assert.True(view.IsShow);
			Assert.Equal(3, Ui.Find(view, "Content").transform.childCount);
			GameObject c1 = Card(view, 0), c2 = Card(view, 1), c3 = Card(view, 2);
			Assert.Equal(new[] { "1", "突击手", "100" }, new[] { Ui.Text(c1, "TmLvText"), Ui.Text(c1, "TmNameText"), Ui.Text(c1, "UpgradeCostText") });
			Assert.Equal("head_3", Ui.Find(c1, "TmIconImage").GetComponent<Image>().sprite.name);
			Assert.False(Ui.On(c1, "Mask"));
			Assert.Equal("狙击手", Ui.Text(c2, "TmNameText"));
			Assert.True(Ui.On(c2, "Mask"));
			Assert.Equal("6级解锁", Ui.Text(c2, "UnlockDesText"));
			Assert.False(Ui.On(c2, "TmUpgradeButton"));
			Assert.True(Ui.On(c3, "Injured"));
			// Thirty seconds of injury may read 29s or 30s depending on how much time has passed.
			Assert.Matches("^(29|30)s$", Ui.Text(c3, "CureTimeText"));
			Assert.Single(Ui.Children(view, "TmTrans2"));
			// The teammates red point stays on while the list is open and is cleared by closing
			// it.
			Assert.True(ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Teammates));

			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
			Assert.False(view.GameObject.activeSelf);
			Assert.False(ETModel.Game.RedPointMgr.CheckRedPoint(ERedPointType.Teammates));
		}

		[Fact]
		public void IconFillsFreeSlotsMaskAndCloseTakeOut()
		{
			UITeammatesView view = Open(0, 1, 2, 3);
			Injure(2, 30);
			GameObject c1 = Card(view, 0), c2 = Card(view, 1), c3 = Card(view, 2);

			Ui.Press(c2, "TmIcon");
			Assert.Equal("队友在负伤状态", UITipView.LastTip);
			// An injured teammate is refused with a tip and keeps SelectIndex -1.
			Assert.Equal(-1, Teamers.GetTeamerDataByTid(2).SelectIndex);

			Ui.Press(c1, "TmIcon");
			Ui.Press(c3, "TmIcon");
			// Slots fill in press order; the two slots are drawn at TmTrans1 and TmTrans3, and
			// TmClose3Button clears Slots[1].
			Assert.Equal(new[] { 1, 3 }, Teamers.Slots.Select(d => d.Tid));
			Assert.True(Ui.On(c1, "InTeamMask") && Ui.On(c3, "InTeamMask"));
			Assert.Single(Ui.Children(view, "TmTrans1"));
			Assert.Single(Ui.Children(view, "TmTrans3"));
			Assert.True(Ui.On(view, "Shadow1") && Ui.On(view, "Shadow3"));

			Teamers.GetTeamerDataByTid(2).RecoverTime = 0;
			Ui.Press(c2, "TmIcon");
			// Healed by RecoverTime 0, tid 2 is now refused only because both slots are taken.
			Assert.Equal("队伍已满员，请下阵队员后再试", UITipView.LastTip);

			Ui.Press(c1, "InTeamMask");
			// Taking a teammate out leaves its slot null; the other slot keeps its place.
			Assert.Null(Teamers.Slots[0]);
			Assert.False(Ui.On(c1, "InTeamMask"));
			Assert.Empty(Ui.Children(view, "TmTrans1"));

			Ui.Press(view, "TmClose3Button");
			Assert.Null(Teamers.Slots[1]);
			Assert.Equal(-1, Teamers.GetTeamerDataByTid(3).SelectIndex);
			Assert.Empty(Ui.Children(view, "TmTrans3"));
		}

		[Fact]
		public void UpgradeRaisesLevelAndFloatsStatTipsUntilItemsRunShort()
		{
			UITeammatesView view = Open(350, 1, 3);
			GameObject c1 = Card(view, 0), c3 = Card(view, 2);

			Ui.Press(c1, "TmUpgradeButton");
			// Money 350 pays 100 for level 2, leaving 250; the next level costs 200.
			Assert.Equal(2, Teamers.GetTeamerDataByTid(1).Level);
			Assert.Equal("2", Ui.Text(c1, "TmLvText"));
			Assert.Equal("200", Ui.Text(c1, "UpgradeCostText"));
			Assert.Equal(250ul, ETModel.Game.ItemManager.Money);
			string[] tips = Ui.Find(view, "TipsRoot").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
			Assert.Contains("攻击+2", tips);
			Assert.Contains("生命+15", tips);
			Assert.Contains("暴击+1%", tips);
			RectTransform tip = (RectTransform)Ui.Find(view, "TipsRoot").transform.GetChild(0);
			float y = tip.anchoredPosition.y;
			Example.Host.Tick(5);
			Assert.True(tip.anchoredPosition.y > y);

			Ui.Press(c1, "TmUpgradeButton");
			Assert.Equal(3, Teamers.GetTeamerDataByTid(1).Level);
			// 350 - 100 - 200 = 50 is left at level 3, the top level, where the button only tips.
			Assert.True(Ui.On(c1, "Max"));
			Ui.Press(c1, "TmUpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);

			Ui.Press(c3, "TmUpgradeButton");
			// Tid 3's first upgrade costs more than the 50 left, so it tips and nothing changes.
			Assert.Equal("物品不足", UITipView.LastTip);
			Assert.Equal(1, Teamers.GetTeamerDataByTid(3).Level);
			Assert.Equal("1", Ui.Text(c3, "TmLvText"));
			Assert.Equal(50ul, ETModel.Game.ItemManager.Money);

			Ui.Press(Card(view, 1), "TmUpgradeButton");
			// Card 1's teammate is not owned, so its upgrade finds no data.
			Assert.Equal("没有找到该队友数据", UITipView.LastTip);
		}

		[Fact]
		public void InjuredCardHealsWithGoldOnlyWhenEnough()
		{
			UITeammatesView view = Open(0, 1, 3);
			Injure(1, 50);
			Example.Host.Tick(1);
			GameObject c1 = Card(view, 0);
			GameObject choose = Ui.Find(c1, "Choose");

			Ui.Press(c1, "InjuredBtn");
			Assert.True(choose.activeSelf);
			// With no gold the five-gold heal cost is wrapped in a colour tag, and Yes only tips
			// and closes the dialog.
			Assert.Contains("<color=#ff3b3b>5</color>", Ui.Text(choose, "ContentText"));
			Ui.Press(choose, "YesBtn");
			Assert.Equal("黄金不足", UITipView.LastTip);
			Assert.True(Teamers.GetTeamerDataByTid(1).RecoverTime > 0);
			Assert.False(choose.activeSelf);

			ETModel.Game.ItemManager.AddItem(102, 8);
			Ui.Press(c1, "InjuredBtn");
			// With 8 gold the cost text is plain; No closes without spending.
			Assert.Equal("需要花费5黄金", Ui.Text(choose, "ContentText"));
			Ui.Press(choose, "NoBtn");
			Assert.False(choose.activeSelf);
			Assert.Equal(8ul, ETModel.Game.ItemManager.GoldBar);

			Ui.Press(c1, "InjuredBtn");
			Ui.Press(choose, "YesBtn");
			// Yes spends 5 of 8 gold and sets RecoverTime to 0; after a tick the card drops
			// Injured and shows its upgrade button again.
			Assert.Equal(3ul, ETModel.Game.ItemManager.GoldBar);
			Assert.Equal(0, Teamers.GetTeamerDataByTid(1).RecoverTime);
			Example.Host.Tick(1);
			Assert.False(Ui.On(c1, "Injured"));
			Assert.True(Ui.On(c1, "TmUpgradeButton"));
		}

		[Fact]
		public void DetailsShowStatsUpgradeAndReturnToTheList()
		{
			UITeammatesView list = Open(100, 1, 3);
			Ui.Press(Card(list, 0), "TmDetailsButton");
			UITeammatesDescView view = Ui.View<UITeammatesDescView>();
			Assert.False(list.IsShow);
			Assert.True(view.IsShow);
			Assert.Single(Ui.Children(view, "Model"));
			string[] stats = { "LvText", "HpText", "AttackText", "DefenseText", "HealText", "UpgradeCostText" };
			// Level 1 stats; the crit text is 0.05 formatted as a whole percentage and the gun bar
			// reads 24 out of 200.
			Assert.Equal(new[] { "1", "80", "8", "4", "1", "100" }, stats.Select(k => Ui.Text(view, k)));
			Assert.Equal($"{0.05f:P0}", Ui.Text(view, "CritText"));
			Assert.Equal("轻型冲锋枪", Ui.Text(view, "GunName"));
			Assert.Equal(24 / 200f, Ui.Find(view, "GunAttackPro").GetComponent<Slider>().value);
			Assert.Equal("火力支援", Ui.Text(view, "NameText"));

			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal(2, Teamers.GetTeamerDataByTid(1).Level);
			// The 100 money pays level 2; raised stats are drawn green, and level 3's 200 cost
			// cannot be paid.
			Assert.Equal(new[] { "2", "95", "10", "5", "1.5", "200" }, stats.Select(k => Ui.Text(view, k)));
			Assert.Equal(Color.green, Ui.Find(view, "HpText").GetComponent<Text>().color);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("物品不足", UITipView.LastTip);
			Assert.Equal(2, Teamers.GetTeamerDataByTid(1).Level);

			Ui.Press(view, "TipsButton");
			Assert.Equal(1f, Ui.Find(view, "TipsCanvasGroup").GetComponent<CanvasGroup>().alpha);
			Assert.Equal("生命：该角色可连续承受至多95点伤害", Ui.Text(view, "TipsHpText"));
			Ui.Press(view, "TipsCloseButton");
			Assert.Equal(0f, Ui.Find(view, "TipsCanvasGroup").GetComponent<CanvasGroup>().alpha);

			Ui.Press(view, "ChangeGunButton");
			Assert.True(Ui.View<UIWeaponsLibraryView>().IsShow);
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
			Assert.True(list.IsShow);
			Assert.Equal("2", Ui.Text(Card(list, 0), "TmLvText"));
		}

		[Fact]
		public void DailyDealDetailOnlyDescribes()
		{
			Ui.Start();
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "GoldAddButton");
			Ui.Press(Ui.Deal("医疗兵特惠"), "DetailButton");
			UITeammatesDescView view = Ui.View<UITeammatesDescView>();
			// Opened from a daily deal the details only describe: no upgrade button, and closing
			// does not open the teammate list.
			Assert.True(view.IsDescOnly);
			Assert.Equal(new[] { "1", "90", "战地治疗" }, new[] { "LvText", "HpText", "NameText" }.Select(k => Ui.Text(view, k)));
			Assert.False(Ui.On(view, "ProUpgradeButton"));
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
			Assert.Null(Ui.View<UITeammatesView>());

			ETModel.Game.TeamerMgr.OnAddTeamer(3);
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton1");
			Ui.Press(Card(Ui.View<UITeammatesView>(), 2), "TmDetailsButton");
			// The same view instance opened from an owned card leaves describe-only mode.
			Assert.False(view.IsDescOnly);
			Assert.True(Ui.On(view, "ProUpgradeButton"));
		}

		[Fact]
		public void CurrencyEventsRedrawTheCosts()
		{
			UITeammatesView view = Open(0, 1, 3);
			GameObject c1 = Card(view, 0);
			Text cost = Ui.Find(c1, "UpgradeCostText").GetComponent<Text>();
			Assert.Equal(GameColor.WarnColor, cost.color);
			Assert.True(Ui.On(c1, "AdMoney"));
			// The day's last teammate ad: the host says once that its count changed, and the card's ad icon goes.
			ETModel.Game.AdvertisingRewardMgr.Used[AdvertisingRewardType.Teammate] = 2;
			int sent = 0;
			ETHotfix.Game.Scene.GetComponent<GameEventCenter>().AddListener("update_admoneycount", _ => sent++);
			// With no money the upgrade press opens the money ad view read below.
			Ui.Press(c1, "TmUpgradeButton");
			Assert.False(Ui.On(c1, "AdMoney"));
			Ui.Press(Ui.Latest<UIAdvertisingMoneyView>(), "PlayBtn");
			ETModel.Game.Hotfix.AdCallBack();
			Assert.Equal(1, sent);
			// The ad's money covers the upgrade, so the cost turns normal and the upgrade red
			// point shows.
			Assert.Equal(GameColor.TextColor, cost.color);
			Assert.True(Ui.On(c1, "UpgradeRedPoint"));

			Injure(3, 100);
			// One gold added redraws the cards without a tick: tid 3's heal for 100 seconds costs
			// 10 (50 seconds cost 5 above), more than the single gold, while its upgrade cost is
			// covered.
			ETModel.Game.ItemManager.AddItem(102, 1);
			Assert.True(Ui.On(Card(view, 2), "Injured"));
			Assert.Equal("10", Ui.Text(Card(view, 2), "InjuredCostText"));
			Assert.Equal(GameColor.WarnColor, Ui.Find(Card(view, 2), "InjuredCostText").GetComponent<Text>().color);
			Assert.Equal(GameColor.TextColor, Ui.Find(Card(view, 2), "UpgradeCostText").GetComponent<Text>().color);
		}
	}
}
