/*
 * Exercises the store opened from the top bar's gold button: box rows that spend gold and draw a
 * random item, money rows, ad rows with cooldowns, paid gold packs and daily deals, and the reward
 * popups the host can open. Item 102 is gold, read back as GoldBar, and 101 is money. Random draws
 * are checked by snapshotting holdings with Held before a purchase and asking Gained for the
 * single item that rose, and Wait runs the clock past the opening effect before the reward popup
 * is read.
 */
using System.Collections.Generic;
using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		private static ItemManager Items => ETModel.Game.ItemManager;

		/// <summary>
		/// Gold is added before the store opens, so its rows are coloured against that amount from
		/// the start.
		/// </summary>
		private static UIStoreView OpenStore(int gold)
		{
			Ui.Start();
			Items.AddItem(102, gold);
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "GoldAddButton");
			return Ui.View<UIStoreView>();
		}

		// Lets the engine clock run past the box opening effect.
		private static void Wait()
		{
			UnityEngine.Time.time += 3;
			Example.Host.Tick(60);
		}

		// A tap on the popup's background reaches its close handler.
		private static bool BgTappable(UIViewBase popup) => Ui.Find(popup, "Bg").GetComponent<Button>().interactable;

		private static string[] Cells(GameObject parent) => Ui.Children(parent).Select(c => Ui.Text(c, "ItemText")).ToArray();

		// What the player holds of each item: gun parts by their gun type, gun bodies by copies owned.
		private static Dictionary<ItemConfig, long> Held() => ConfigUtility.GetAll<ItemConfig>().Cast<ItemConfig>().ToDictionary(c => c, c =>
			c.Type == (int)EItemType.GunParts ? ETModel.Game.GunCultivateMgr.GetGunPartCount((ShowGunType)c.SubType)
			: c.Type == (int)EItemType.GunBody ? ETModel.Game.GunCultivateMgr.GetGunCultivateDatas().Count(g => g.GunTid == c.SubType)
			: Items.Count((int)c.Id));

		// The one item that rose since before, as a reward popup names it and counts it (a gun body shows its model, no count).
		private static (string, string) Gained(Dictionary<ItemConfig, long> before) => Held().Where(h => h.Value > before[h.Key])
			.Select(h => (h.Key.Name.R(), h.Key.Type == (int)EItemType.GunBody ? "" : (h.Value - before[h.Key]).ToString())).Single();

		[Fact]
		public void StoreOpensFromTopBarWithSevenRowsRefreshedByGold()
		{
			UIStoreView store = OpenStore(0);
			Assert.True(store.IsShow);
			string[] rows = { "GoldItem1", "BoxItem1", "BoxItem2", "BoxItem3", "BillItem1", "BillItem2", "BillItem3" };
			Assert.Equal(new[] { "广告黄金", "免费宝箱", "黄金宝箱", "顶级宝箱", "少量钞票", "一堆钞票", "大量钞票" }, rows.Select(r => Ui.Text(Ui.Find(store, r), "NameText")));
			// Box rows show their remaining uses and the three money rows show -1.
			Assert.Equal(new[] { "5", "3", "5", "3", "-1", "-1", "-1" }, rows.Select(r => Ui.Text(Ui.Find(store, r), "RemainTimeText")));
			Assert.Equal(new[] { "20", "0", "50", "150", "10", "18", "32" }, rows.Select(r => Ui.Text(Ui.Find(store, r), "GoldCostText")));
			Assert.Equal("随机获得钞票或枪械零件", Ui.Text(Ui.Find(store, "BoxItem2"), "IntroduceText"));
			Assert.Equal("300", Ui.Text(Ui.Find(store, "BillItem1"), "MoneyCount"));
			Text cost = Ui.Find(Ui.Find(store, "BoxItem2"), "GoldCostText").GetComponent<Text>();
			Assert.Equal(GameColor.WarnColor, cost.color);

			// No tick runs here: the gold change alone recolours the 50-gold cost from warning to
			// normal.
			Items.AddItem(102, 100);
			Assert.Equal(GameColor.TextColor, cost.color);

			Ui.Press(store, "CloseButton");
			Assert.False(store.IsShow);
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton4");
			Assert.True(store.IsShow);
		}

		[Fact]
		public void GoldBoxesSpendGoldDrawAndTryAgainAtDiscount()
		{
			UIStoreView store = OpenStore(500);
			GameObject row = Ui.Find(store, "BoxItem2");
			Dictionary<ItemConfig, long> held = Held();
			Ui.Press(row, "GoldButton");
			// 500 - 50 = 450 gold, and BoxItem2's uses go from 5 to 4; the effect plays its normal
			// variant.
			Assert.Equal(450UL, Items.GoldBar);
			Assert.Equal("4", Ui.Text(row, "RemainTimeText"));
			UIBoxOpenEffectView effect = Ui.View<UIBoxOpenEffectView>();
			Assert.True(effect.IsShow && Ui.On(effect, "normal"));

			Wait();
			Assert.False(effect.IsShow);
			UIStoreRewardItemView reward = Ui.Latest<UIStoreRewardItemView>();
			Assert.True(reward.IsShow && Ui.On(reward, "TryAgain") && BgTappable(reward));
			// Gained throws unless exactly one holding rose, so the popup must show the single
			// drawn item by name and count.
			Assert.Equal(Gained(held), (Ui.Text(reward, "Title"), Ui.Text(reward, "SlotName")));
			// The popup offers another draw of the same box: uses left 4, full price 50,
			// discounted 40.
			Assert.Equal(new[] { "4", "50", "40" }, new[] { "StoreCount", "SrcCost", "DiscountCost" }.Select(k => Ui.Text(reward, k)));

			Ui.Press(reward, "TryAgeinBtn");
			// Trying again charges the discounted 40: 450 - 40 = 410, uses drop to 3, and a new
			// reward popup instance follows the next effect.
			Assert.Equal(410UL, Items.GoldBar);
			Assert.Equal("3", Ui.Text(row, "RemainTimeText"));
			Assert.False(reward.IsShow);
			Wait();
			Assert.NotSame(reward, Ui.Latest<UIStoreRewardItemView>());

			Ui.Press(Ui.Find(store, "BoxItem3"), "GoldButton");
			// BoxItem3 costs 150: 410 - 150 = 260, its uses go from 3 to 2, and the same effect
			// view now shows its special variant.
			Assert.Equal(260UL, Items.GoldBar);
			Assert.Equal("2", Ui.Text(Ui.Find(store, "BoxItem3"), "RemainTimeText"));
			Assert.True(Ui.On(effect, "special"));
		}

		[Fact]
		public void BoxWithTooLittleGoldOrNoUsesLeftShowsTipAndSpendsNothing()
		{
			UIStoreView store = OpenStore(40);
			// 40 gold is short of the 50 price: only a tip, no charge, no use spent and no effect
			// view made.
			Ui.Press(Ui.Find(store, "BoxItem2"), "GoldButton");
			Assert.Equal("黄金不足", UITipView.LastTip);
			Assert.Equal(40UL, Items.GoldBar);
			Assert.Equal("5", Ui.Text(Ui.Find(store, "BoxItem2"), "RemainTimeText"));
			Assert.Null(Ui.View<UIBoxOpenEffectView>());

			Items.AddItem(102, 960);
			GameObject top = Ui.Find(store, "BoxItem3");
			// With 1000 gold, BoxItem3's three uses cost 3 × 150 = 450, leaving 550; the fourth
			// press only tips.
			for (int i = 0; i < 4; i++)
			{
				Ui.Press(top, "GoldButton");
			}
			Assert.Equal("次数已用完，请明天再来", UITipView.LastTip);
			Assert.Equal(550UL, Items.GoldBar);
			Assert.Equal("0", Ui.Text(top, "RemainTimeText"));

			Wait();
			// The tip is cleared so the next assertion proves the try-again press set it itself,
			// also without charging.
			UITipView.LastTip = null;
			Ui.Press(Ui.Latest<UIStoreRewardItemView>(), "TryAgeinBtn");
			Assert.Equal("次数已用完，请明天再来", UITipView.LastTip);
			Assert.Equal(550UL, Items.GoldBar);
		}

		[Fact]
		public void MoneyRowsTradeGoldForMinutesOfIncome()
		{
			UIStoreView store = OpenStore(60);
			// BillItem1 costs 10 of the 60 gold and gives 300 money.
			Ui.Press(Ui.Find(store, "BillItem1"), "GoldButton");
			Assert.Equal((50UL, 300UL), (Items.GoldBar, Items.Money));
			UICommonRewardItemView popup = Ui.View<UICommonRewardItemView>();
			Assert.True(popup.IsShow);
			Assert.Equal("钞票", Ui.Text(popup, "Title"));
			Assert.Equal(new[] { "300" }, Cells(Ui.Find(popup, "Rewards")));
			Example.Host.Tick(20);
			Assert.True(BgTappable(popup));

			Ui.Press(Ui.Find(store, "BillItem3"), "GoldButton");
			// BillItem3 costs 32: 50 - 32 = 18 gold, and 300 + 1200 = 1500 money; the open popup
			// is refilled with the new amount.
			Assert.Equal((18UL, 1500UL), (Items.GoldBar, Items.Money));
			Assert.Equal(new[] { "1200" }, Cells(Ui.Find(popup, "Rewards")));
		}

		[Fact]
		public void AdRowsGiveOnAdCallBackThenCoolDown()
		{
			UIStoreView store = OpenStore(0);
			Assert.True(ETModel.Game.Hotfix.CanBuyFreeBox());
			GameObject adGold = Ui.Find(store, "GoldItem1");
			// The ad row only requests an ad; gold arrives when the host calls AdCallBack, 20
			// after a tick, with one use spent and a countdown in ADText.
			Ui.Press(adGold, "ADButton");
			Assert.Equal("StoreBuyGold", AdMgr.Requests.Last().Id);
			Assert.Equal(0UL, Items.GoldBar);
			ETModel.Game.Hotfix.AdCallBack();
			Example.Host.Tick(1);
			Assert.Equal(20UL, Items.GoldBar);
			Assert.Equal("4", Ui.Text(adGold, "RemainTimeText"));
			Assert.StartsWith("00:0", Ui.Text(adGold, "ADText"));
			Assert.Equal(new[] { "20" }, Cells(Ui.Find(Ui.View<UIAdRewardItemView>(), "Rewards")));

			// During the cooldown the press requests no ad, so the callback gives nothing and
			// Requests keeps its single entry.
			Ui.Press(adGold, "ADButton");
			ETModel.Game.Hotfix.AdCallBack();
			Assert.Single(AdMgr.Requests);
			Assert.Equal(20UL, Items.GoldBar);
			Assert.True(ETModel.Game.Hotfix.CanBuyFreeBox());

			GameObject freeBox = Ui.Find(store, "BoxItem1");
			Dictionary<ItemConfig, long> held = Held();
			// The free box follows the same pattern: request, callback, uses from 3 to 2, a
			// countdown, and CanBuyFreeBox false until it ends.
			Ui.Press(freeBox, "ADButton");
			Assert.Equal("StoreOpenADBox", AdMgr.Requests.Last().Id);
			ETModel.Game.Hotfix.AdCallBack();
			Example.Host.Tick(1);
			Assert.Equal("2", Ui.Text(freeBox, "RemainTimeText"));
			Assert.StartsWith("00:0", Ui.Text(freeBox, "ADText"));
			Assert.False(ETModel.Game.Hotfix.CanBuyFreeBox());
			Wait();
			UIAdRewardItemView shown = Ui.View<UIAdRewardItemView>();
			Assert.Equal(Gained(held), (Ui.Text(shown, "Title"), Cells(Ui.Find(shown, "Rewards")).Single()));

			// Pushing TimeHelper's offset forward ends the countdown: ADText leaves the countdown
			// and a free box can be bought again.
			TimeHelper.Offset += 301000;
			Example.Host.Tick(1);
			Assert.Equal("免费领取", Ui.Text(freeBox, "ADText"));
			Assert.True(ETModel.Game.Hotfix.CanBuyFreeBox());
		}

		[Fact]
		public void GoldPacksAndDailyDealsShowAndBuyGoesUnpaid()
		{
			UIStoreView store = OpenStore(0);
			GameObject[] packs = Ui.Find(store, "ChargeGold").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			Assert.All(packs, p => Assert.True(p.activeSelf && Ui.On(p, "first")));
			Assert.Equal(new[] { "一袋黄金", "一箱黄金", "一车黄金" }, packs.Select(p => Ui.Text(p, "NameText")));
			Assert.Equal(new[] { "$0.99", "$4.99", "$9.99" }, packs.Select(p => Ui.Text(p, "CostText")));
			Assert.Equal(new[] { "60", "330", "700" }, packs.Select(p => Ui.Text(p, "goldCount")));
			// Buying only records a charge request, here id 2 for the middle pack; with ChargeMgr
			// unpaid, no gold and no reward popup follow.
			Ui.Press(packs[1], "GoldButton");
			Assert.Equal(new[] { 2 }, ETModel.Game.ChargeMgr.Requests);
			Assert.Equal(0UL, Items.GoldBar);
			Assert.Null(Ui.View<UIChargeRewardItemView>());

			Assert.Equal(3, Ui.Find(store, "DailyContent").transform.childCount);
			GameObject gun = Ui.Deal("精准步枪特惠");
			Assert.Equal(new[] { "$1.99", "$4.99", "1" }, new[] { "GoldCostText", "GoldCostTextLast", "RemainTimeText" }.Select(k => Ui.Text(gun, k)));
			Assert.Equal(new[] { "50", "10" }, new[] { "Item1", "Item2" }.Select(k => Ui.Text(Ui.Find(gun, k), "ItemText")));
			Assert.False(Ui.On(gun, "Item3"));
			Assert.Equal(1, Ui.Find(gun, "slot").transform.childCount);
			// The deal too only adds charge request 11, spending no gold and no use.
			Ui.Press(gun, "GoldButton");
			Assert.Equal(new[] { 2, 11 }, ETModel.Game.ChargeMgr.Requests);
			Assert.Equal(0UL, Items.GoldBar);
			Assert.Equal("1", Ui.Text(gun, "RemainTimeText"));
			Assert.Equal("500", Ui.Text(Ui.Find(Ui.Deal("医疗兵特惠"), "Item2"), "ItemText"));

			// Once Paid is set, the pack showing 60 gold adds 120 while its first marker is on,
			// and the marker then goes off.
			ETModel.Game.ChargeMgr.Paid = true;
			Ui.Press(packs[0], "GoldButton");
			Assert.Equal(120UL, Items.GoldBar);
			Assert.False(Ui.On(packs[0], "first"));
		}

		[Fact]
		public void HostRewardPopupsShowEveryPairAndGunModel()
		{
			Ui.Start();
			// Arguments are flat pairs of item id and count: 102 × 20, 101 × 300, 502 × 1. Counted
			// items become cells, 502 shows as a model in Slot, and the title names the first
			// item.
			ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UICommonRewardItemView, new object[] { 102, 20, 101, 300, 502, 1 });
			UICommonRewardItemView common = Ui.View<UICommonRewardItemView>();
			Assert.Equal("黄金", Ui.Text(common, "Title"));
			Assert.Equal(new[] { "20", "300" }, Cells(Ui.Find(common, "Rewards")));
			Assert.Equal(1, Ui.Find(common, "Slot").transform.childCount);
			Ui.Press(common, "GoButton");
			Assert.False(common.IsShow);
			Assert.True(Ui.View<UIWeaponsLibraryView>().IsShow);

			ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UIADRewardItemView, new object[] { 504, 1 });
			UIAdRewardItemView ad = Ui.View<UIAdRewardItemView>();
			Assert.Equal("重型冲锋枪", Ui.Text(ad, "Title"));
			Assert.Equal(1, Ui.Find(ad, "Slot").transform.childCount);
			Assert.True(Ui.On(ad, "GoButton"));
			Ui.Press(ad, "Bg");
			Assert.False(ad.IsShow);

			// In the charge popup the first pair fills ItemSlot and the remaining pairs fill
			// Rewards.
			ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UIChargeRewardItemView, new object[] { 102, 60, 113, 10, 111, 5 });
			UIChargeRewardItemView charge = Ui.View<UIChargeRewardItemView>();
			Assert.Equal("黄金", Ui.Text(charge, "Title"));
			Assert.Equal(new[] { "60" }, Cells(Ui.Find(charge, "ItemSlot")));
			Assert.Equal(new[] { "10", "5" }, Cells(Ui.Find(charge, "Rewards")));
			Ui.Press(charge, "Bg");
			Assert.False(charge.IsShow);
		}

		[Fact]
		public void AdvertViewsGiveTheirRewardOnAdCallBack()
		{
			Ui.Start();
			ETModel.Game.Hotfix.ShowViewData(HotfixUIType.UIAdvertisingBandView);
			UIAdvertisingBoxView box = Ui.Latest<UIAdvertisingBoxView>();
			Assert.Equal("观看广告免费开启宝箱", Ui.Text(box, "name"));
			Assert.Equal("今天剩余次数：3", Ui.Text(box, "ResidueCount"));
			Dictionary<ItemConfig, long> held = Held();
			Ui.Press(box, "PlayBtn");
			Assert.Equal("WelfareBox", AdMgr.Requests.Last().Id);
			// The callback closes the box view and starts the opening effect; the drawn item then
			// appears in the ad reward popup.
			ETModel.Game.Hotfix.AdCallBack();
			Assert.False(box.IsShow);
			Assert.True(Ui.View<UIBoxOpenEffectView>().IsShow);
			Wait();
			UIAdRewardItemView shown = Ui.View<UIAdRewardItemView>();
			Assert.Equal(Gained(held), (Ui.Text(shown, "Title"), Cells(Ui.Find(shown, "Rewards")).Single()));

			// Money ads give 100 of item 101 and 5 of item 102, each only on the callback.
			foreach ((int id, int count) in new[] { (101, 100), (102, 5) })
			{
				long before = Items.Count(id);
				ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UIAdvertisingMoneyView, new object[] { id });
				UIAdvertisingMoneyView money = Ui.Latest<UIAdvertisingMoneyView>();
				Assert.Equal(count.ToString(), Ui.Text(money, "count"));
				Ui.Press(money, "PlayBtn");
				Assert.Equal(before, Items.Count(id));
				ETModel.Game.Hotfix.AdCallBack();
				Assert.Equal(before + count, Items.Count(id));
				Assert.Equal(new[] { count.ToString() }, Cells(Ui.Find(Ui.View<UICommonRewardItemView>(), "Rewards")));
			}
		}
	}
}
