using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class CharactersTests
	{
		private static ItemManager Items => ETModel.Game.ItemManager;
		private static GunCultivateMgr Guns => ETModel.Game.GunCultivateMgr;

		private static GameObject Key(GameObject parent, string key) => parent.GetComponent<ReferenceCollector>().Get<GameObject>(key);

		private static string Text(GameObject parent, string key) => Key(parent, key).GetComponent<Text>().text;

		private static void Press(GameObject parent, string key) => Ui.Press(Key(parent, key));

		private static string Sprite(UIViewBase view, string key) => Ui.Find(view, key).GetComponent<Image>().sprite.name;

		private static GameObject[] Rows(UIViewBase view) => Ui.Find(view, "Content").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

		private static T Last<T>() where T : UIViewBase => (T)ComponentFactory.GetComponents(typeof(T)).Last();

		private static UICharactersView OpenCharacters()
		{
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton0");
			return Ui.View<UICharactersView>();
		}

		private static UIWeaponsLibraryView OpenLibrary()
		{
			Ui.Press(OpenCharacters(), "ChangeGunButton");
			return Ui.View<UIWeaponsLibraryView>();
		}

		private static GameObject Card(UIWeaponsLibraryView lib, int gunId) => Ui.Find(lib, "GunItem" + gunId);

		[Fact]
		public void CharactersViewShowsDressedModelStatsGunAndSkillRows()
		{
			Ui.Start();
			UICharactersView view = OpenCharacters();
			Assert.True(view.IsShow);
			CommonSlotBind model = Ui.Find(view, "Model").transform.GetChild(0).GetComponent<CommonSlotBind>();
			Assert.Equal("Cap", model.bodyTop.transform.GetChild(0).name);
			Assert.True(model.MainGunR.transform.GetChild(0).gameObject.activeSelf);
			Assert.Equal("Gun1", model.MainGunR.transform.GetChild(0).name);
			string[] stats = { "LvText", "HpText", "AttackText", "CritText", "DefenseText", "HealText", "PhysiqueText" };
			Assert.Equal(new[] { "1", "100", "10", "5%", "5", "1", "5%" }, stats.Select(k => Ui.Text(view, k)));
			Assert.Equal("100", Ui.Text(view, "UpgradeCostText"));
			Assert.Equal("item_101", Sprite(view, "ProUpgradeImage"));
			Assert.Equal("制式步枪", Ui.Text(view, "GunName"));
			Assert.Equal("gun_1", Sprite(view, "GunImage"));
			Assert.Equal(new[] { "30", "10", "5", "30" }, new[] { "GunAttackText", "RangeText", "FireRateText", "ClipCountText" }.Select(k => Ui.Text(view, k)));
			Assert.Equal(0.15f, Ui.Find(view, "GunAttackPro").GetComponent<Slider>().value, 3);
			GameObject[] rows = Rows(view);
			Assert.Equal(3, rows.Length);
			Assert.Equal(new[] { false, true, true }, rows.Select(r => Key(r, "Mask").activeSelf));
			Assert.Equal("主角等级2解锁", Text(rows[1], "Unlock"));

			Ui.Press(view, "TipsButton");
			Assert.True(Ui.Find(view, "TipsCloseButton").activeSelf);
			Assert.Equal("生命：该角色可连续承受至多100点伤害", Ui.Text(view, "TipsHpText"));
			Assert.Equal("体质：进入关卡时5%概率增加30%生命上限，持续60秒", Ui.Text(view, "TipsPhysiqueText"));
			Ui.Press(view, "TipsCloseButton");
			Assert.False(Ui.Find(view, "TipsCloseButton").activeSelf);
			Assert.Equal(0f, Ui.Find(view, "TipsCanvasGroup").GetComponent<CanvasGroup>().alpha);
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow || view.GameObject.activeSelf);
		}

		[Fact]
		public void UpgradeRevealsBonusThenSkillIntroThenGreenStats()
		{
			Ui.Start();
			Items.AddItem(101, 50);
			UICharactersView view = OpenCharacters();
			Assert.True(Ui.Find(view, "AdMoney").activeSelf);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("道具不足", UITipView.LastTip);
			Assert.True(Last<UIAdvertisingMoneyView>().IsShow);
			Assert.Equal(1, ETModel.Game.CharacterDataMgr.GetCharacterLevel());
			Assert.Equal(50UL, Items.Money);

			Items.AddItem(101, 100);
			Assert.False(Ui.Find(view, "AdMoney").activeSelf);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal(2, ETModel.Game.CharacterDataMgr.GetCharacterLevel());
			Assert.Equal(50UL, Items.Money);
			UICharactersUpgradeView up = Last<UICharactersUpgradeView>();
			Assert.True(up.IsShow);
			Assert.Equal(new[] { "1", "2", "100" }, new[] { "LvLeftText", "LvRightText", "HpText" }.Select(k => Ui.Text(up, k)));
			Assert.False(Ui.Find(up, "AniEndShow").activeSelf);
			Example.Host.Tick(200);
			Assert.True(Ui.Find(up, "AniEndShow").activeSelf);
			int bonus = ETModel.Game.CharacterDataMgr.LevelDataType[0];
			Assert.Equal(ETModel.Game.CharacterDataMgr.GetPropertyName((EAttributeType)bonus), Ui.Text(up, "ObtainText"));

			Ui.Press(up, "GoButton");
			Assert.False(up.IsShow);
			UISkillsIntroduceView intro = Ui.View<UISkillsIntroduceView>();
			Assert.Equal("坚守", Ui.Text(intro, "SkillNameText"));
			Assert.Equal("小队防御提升5 %", Ui.Text(intro, "SkillIntroText"));
			Ui.Press(intro, "Bg");
			Assert.False(intro.IsShow);
			Assert.True(view.IsShow);
			Assert.Equal(new[] { "2", "120" }, new[] { "LvText", "HpText" }.Select(k => Ui.Text(view, k)));
			Assert.Equal(Color.green, Ui.Find(view, "HpText").GetComponent<Text>().color);
			Assert.Equal("200", Ui.Text(view, "UpgradeCostText"));
			Assert.False(Key(Rows(view)[1], "Mask").activeSelf);
		}

		[Fact]
		public void UpgradeNeedsAccountLevelAndStopsAtTheTop()
		{
			Ui.Start();
			Items.AddItem(101, 300);
			UICharactersView view = OpenCharacters();
			Ui.Press(view, "ProUpgradeButton");
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("需要账号等级达到2", UITipView.LastTip);
			Assert.Equal(2, ETModel.Game.CharacterDataMgr.GetCharacterLevel());
			ETModel.Game.AccountMgr.Level = 2;
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal(3, ETModel.Game.CharacterDataMgr.GetCharacterLevel());
			Assert.Equal(0UL, Items.Money);
			Assert.True(Ui.Find(view, "Max").activeSelf);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);
		}

		[Fact]
		public void TeamSkillUpgradesOrTipsAndShowsItsDescription()
		{
			Ui.Start();
			Items.AddItem(201, 1);
			UICharactersView view = OpenCharacters();
			GameObject skill = Rows(view)[0];
			Assert.Equal("1", Text(skill, "UpgradeCostText"));
			Press(skill, "SkillUpgradeButton");
			Assert.Equal(2, ETModel.Game.TeamSkillMgr.GetLevel(1));
			Assert.Equal(new[] { "2", "2" }, new[] { "LvText", "UpgradeCostText" }.Select(k => Text(skill, k)));
			Press(skill, "SkillUpgradeButton");
			Assert.Equal("需要主角等级达到2", UITipView.LastTip);
			ETModel.Game.CharacterDataMgr.Level = 2;
			Press(skill, "SkillUpgradeButton");
			Assert.Equal("道具不足", UITipView.LastTip);
			Assert.Equal(2, ETModel.Game.TeamSkillMgr.GetLevel(1));
			Items.AddItem(201, 2);
			Press(skill, "SkillUpgradeButton");
			Assert.Equal(3, ETModel.Game.TeamSkillMgr.GetLevel(1));
			Assert.Equal(0L, Items.Count(201));
			Assert.True(Key(skill, "Max").activeSelf && !Key(skill, "ButtonContent").activeSelf);
			Press(skill, "SkillUpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);

			Press(skill, "SkillImage");
			UITeamSkillDesView des = Ui.View<UITeamSkillDesView>();
			Assert.Equal(new[] { "集火", "小队攻击力提升15 %", "3" }, new[] { "NameText", "DesText", "LVText" }.Select(k => Ui.Text(des, k)));
		}

		[Fact]
		public void LibraryListsTabsFiltersEquipsAndUpgrades()
		{
			Ui.Start();
			Items.AddItem(501, 1);
			Items.AddItem(503, 1);
			Items.AddItem(502, 1);
			Guns.OnAddGunPart(ShowGunType.Rifle, 15);
			UIWeaponsLibraryView lib = OpenLibrary();
			Assert.False(Ui.View<UICharactersView>().IsShow);
			Assert.True(Ui.Find(lib, "RifleBg").activeSelf);
			Assert.Equal(new[] { "GunItem1", "GunItem3" }, Rows(lib).Select(r => r.name));
			GameObject card1 = Card(lib, 1), card3 = Card(lib, 3);
			Assert.Equal(new[] { "制式步枪", "等级：1", "30", "15/10" }, new[] { "GunName", "GunLv", "GunAttackText", "UpgradeText" }.Select(k => Text(card1, k)));
			Assert.True(Key(card1, "Equiped").activeSelf && Key(card1, "DisresolveButton").activeSelf);
			Assert.False(Key(card3, "Equiped").activeSelf || Key(card3, "Mask").activeSelf);
			Assert.Equal("bg1_blue", Key(card3, "TitleBg").GetComponent<Image>().sprite.name);

			Press(card3, "EquipButton");
			Assert.Equal(3, ETModel.Game.CharacterDataMgr.GetGunId());
			Assert.Equal(3, ETModel.Game.CreatureData.EquipData.MainGunId);
			Assert.Equal(new[] { "GunItem3", "GunItem1" }, Rows(lib).Select(r => r.name));
			Assert.True(Key(card3, "Equiped").activeSelf);
			Press(card3, "UpgradeButton");
			Assert.Equal(2, Guns.Find(3, eGunQuality.Blue).Level);
			Assert.Equal(new[] { "等级：2", "5/20", "52" }, new[] { "GunLv", "UpgradeText", "GunAttackText" }.Select(k => Text(card3, k)));
			Assert.True(Key(card3, "GetButton").activeSelf);

			Ui.Press(lib, "SubmachineButton");
			Assert.True(Ui.Find(lib, "SubmachineBg").activeSelf && !Ui.Find(lib, "RifleBg").activeSelf);
			Assert.Equal(new[] { "GunItem2", "GunItem4" }, Rows(lib).Select(r => r.name));
			Assert.True(Key(Card(lib, 4), "Mask").activeSelf);
			Ui.Press(lib, "Purple");
			Assert.True(Ui.Find(lib, "PurpleOpen").activeSelf);
			Assert.Equal(new[] { "GunItem4" }, Rows(lib).Select(r => r.name));
			Ui.Press(lib, "Orange");
			Assert.Empty(Rows(lib));
			Assert.True(Ui.Find(lib, "Tiptext").activeSelf);
			Ui.Press(lib, "OrangeOpen");
			Assert.False(Ui.Find(lib, "OrangeOpen").activeSelf || Ui.Find(lib, "Tiptext").activeSelf);
			Assert.Equal(2, Rows(lib).Length);

			Ui.Press(lib, "CloseButton");
			UICharactersView view = Ui.View<UICharactersView>();
			Assert.True(view.IsShow && !lib.IsShow);
			Assert.Equal(new[] { "精准步枪", "52" }, new[] { "GunName", "GunAttackText" }.Select(k => Ui.Text(view, k)));
			Transform hand = Ui.Find(view, "Model").transform.GetChild(0).GetComponent<CommonSlotBind>().MainGunR.transform;
			Assert.Equal(new[] { "Gun3" }, hand.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		}

		[Fact]
		public void LibraryUpgradeTipsResolveDialogAndGet()
		{
			Ui.Start();
			Items.AddItem(501, 1);
			Items.AddItem(503, 1);
			Guns.OnAddGunPart(ShowGunType.Rifle, 10);
			UIWeaponsLibraryView lib = OpenLibrary();
			GameObject card1 = Card(lib, 1), card3 = Card(lib, 3);
			Press(card1, "DisresolveButton");
			Assert.Equal("该武器无法分解", UITipView.LastTip);
			Press(card1, "UpgradeButton");
			Press(card1, "UpgradeButton");
			Assert.Equal("物品不足", UITipView.LastTip);
			Guns.OnAddGunPart(ShowGunType.Rifle, 20);
			Press(card1, "UpgradeButton");
			Assert.Equal(3, Guns.Find(1, eGunQuality.White).Level);
			Assert.True(Key(card1, "Max").activeSelf && !Key(card1, "Bottom").activeSelf);
			Press(card1, "UpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);

			Press(card3, "ResolveButton");
			UIGunResolveDialogView dialog = Ui.View<UIGunResolveDialogView>();
			Assert.Equal("X 5", Ui.Text(dialog, "CountText"));
			Assert.Equal("guntype_rifle", Sprite(dialog, "PartsTypeImage"));
			Ui.Press(dialog, "NoButton");
			Assert.False(dialog.IsShow);
			Assert.NotNull(Guns.Find(3, eGunQuality.Blue));
			Press(card3, "EquipButton");
			Press(card3, "ResolveButton");
			Ui.Press(dialog, "YesButton");
			Assert.Equal("装备中，无法分解", UITipView.LastTip);
			Press(card1, "EquipButton");
			Press(card3, "ResolveButton");
			Ui.Press(dialog, "YesButton");
			Assert.Null(Guns.Find(3, eGunQuality.Blue));
			Assert.Equal(5, Guns.GetGunPartCount(ShowGunType.Rifle));
			Assert.True(Key(card3, "Mask").activeSelf);

			Ui.Press(lib, "SubmachineButton");
			Press(Card(lib, 2), "GetButton");
			Assert.False(lib.IsShow);
			Assert.True(Ui.View<UIStoreView>().IsShow);
		}

		[Fact]
		public void RewardGoAndDailyDealDetailShowTheGun()
		{
			Ui.Start();
			ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UICommonRewardItemView, new object[] { 504, 1 });
			Ui.Press(Ui.View<UICommonRewardItemView>(), "GoButton");
			UIWeaponsLibraryView lib = Ui.View<UIWeaponsLibraryView>();
			Assert.True(lib.IsShow && Ui.Find(lib, "SubmachineBg").activeSelf);
			Assert.Equal(new[] { "GunItem4", "GunItem2" }, Rows(lib).Select(r => r.name));

			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton4");
			GameObject deal = Ui.Find(Ui.View<UIStoreView>(), "DailyContent").transform.Cast<Transform>().Select(t => t.gameObject).Single(g => Text(g, "NameText") == "精准步枪特惠");
			Press(deal, "DetailButton");
			UIGunDisplayView display = Ui.View<UIGunDisplayView>();
			Assert.True(display.IsShow);
			Assert.Equal("精准步枪", Ui.Text(display, "GunName"));
			Assert.Equal("gun_3", Sprite(display, "GunImage"));
			Assert.Equal(new[] { "45", "14", "4", "25" }, new[] { "GunAttackText", "RangeText", "FireRateText", "ClipCountText" }.Select(k => Ui.Text(display, k)));
			Assert.Equal(0.5f, Ui.Find(display, "RangePro").GetComponent<Slider>().value, 3);
			Ui.Press(display, "Bg");
			Assert.False(display.IsShow);
		}

		[Fact]
		public void SuperWeaponsFillBoxSlotsAndExplain()
		{
			Ui.Start();
			Ui.Mgr.OnShowView<UISuperWeaponView>();
			UISuperWeaponView view = Ui.View<UISuperWeaponView>();
			GameObject[] items = Rows(view);
			Assert.Equal(4, items.Length);
			Assert.Equal(new[] { false, false, false, true }, items.Select(i => Key(i, "Mask").activeSelf));
			Assert.Equal("super_2", Key(items[1], "IconImgae").GetComponent<Image>().sprite.name);
			Press(items[1], "ExplainButton");
			Assert.Equal("发射导弹攻击单个目标", UITipView.LastTip);

			Press(items[1], "IconBg");
			Press(items[0], "IconBg");
			Transform[] slots = Enumerable.Range(0, 3).Select(i => Ui.Find(view, "BoxItem" + i).transform).ToArray();
			Assert.Equal(new[] { 1, 1, 0 }, slots.Select(t => t.childCount));
			GameObject box = slots[0].GetChild(0).gameObject;
			Assert.True(box.activeSelf);
			Assert.Equal("super_2", Key(box, "IconImgae").GetComponent<Image>().sprite.name);
			Press(box, "CloseButton");
			Assert.False(box.activeSelf);
			Press(items[2], "IconBg");
			Assert.True(box.activeSelf);
			Assert.Equal("super_3", Key(box, "IconImgae").GetComponent<Image>().sprite.name);
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
		}
	}
}
