/*
 * Drives the character screen, its upgrade popup, team skills, the weapons library and super
 * weapons through the Ui helper. It checks the texts, sprites and toggles they show against the
 * shared ETModel.Game managers, reached through the static shortcuts. Small helpers read several
 * texts, a sprite name or the ordered card names in one call. The character screen opens from the
 * top view's CommonButton0 and the library from its ChangeGunButton. OpenLibrary does both after
 * Ui.Start and after adding parts and items, so the cards are built with those counts.
 */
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
		private static CharacterDataMgr Hero => ETModel.Game.CharacterDataMgr;
		private static TeamSkillMgr Skills => ETModel.Game.TeamSkillMgr;

		/// <summary>
		/// Reads the Text of each key in the given order, so expected arrays line up with the key
		/// list.
		/// </summary>
		private static string[] Texts(GameObject parent, params string[] keys) => keys.Select(k => Ui.Find(parent, k).GetComponent<Text>().text).ToArray();

		private static string[] Texts(UIViewBase view, params string[] keys) => Texts(view.GameObject, keys);

		private static string Sprite(GameObject parent, string key) => Ui.Find(parent, key).GetComponent<Image>().sprite.name;

		/// <summary>
		/// Child names under Content in their current order, so comparing them checks sorting as
		/// well as filtering.
		/// </summary>
		private static string[] Cards(UIViewBase lib) => Ui.Children(lib, "Content").Select(r => r.name).ToArray();

		private static UICharactersView OpenCharacters()
		{
			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton0");
			return Ui.View<UICharactersView>();
		}

		/// <summary>
		/// Calls Ui.Start itself, so tests using it don't start again. The tests expect item 503 to
		/// add the blue gun 3.
		/// </summary>
		private static UIWeaponsLibraryView OpenLibrary(int rifleParts, params int[] gunBodies)
		{
			Ui.Start();
			Guns.OnAddGunPart(ShowGunType.Rifle, rifleParts);
			foreach (int id in gunBodies)
			{
				Items.AddItem(id, 1);
			}
			Ui.Press(OpenCharacters(), "ChangeGunButton");
			return Ui.View<UIWeaponsLibraryView>();
		}

		/// <summary>
		/// Cards are named GunItem plus the gun id.
		/// </summary>
		private static GameObject Card(UIWeaponsLibraryView lib, int gunId) => Ui.Find(lib, "GunItem" + gunId);

		[Fact]
		public void CharactersViewShowsDressedModelStatsGunAndSkillRows()
		{
			Ui.Start();
			UICharactersView view = OpenCharacters();
			Assert.True(view.IsShow);
			// The first child under Model carries the CommonSlotBind slots; at level 1 it wears
			// Cap and holds Gun1.
			CommonSlotBind model = Ui.Find(view, "Model").transform.GetChild(0).GetComponent<CommonSlotBind>();
			Assert.Equal("Cap", model.bodyTop.transform.GetChild(0).name);
			Assert.Equal("Gun1", model.MainGunR.transform.GetChild(0).name);
			// Boots and a bag, when an outfit has them, sit on their slots and turn and scale with the model.
			UICharacterModelMgr.GetInstance().CreateFashionModel(new FashionData(1, 1) { FashionBootsId = 1, FashionOtherId = 1 }, model.gameObject, 15);
			Transform boots = model.bodyFoot.transform.GetChild(0), bag = model.bodyBack.transform.GetChild(0);
			Assert.Equal(("Bag", Quaternion.identity, Vector3.one, Vector3.one), (bag.name, boots.localRotation, boots.localScale, bag.localScale));
			Assert.Equal(new[] { "1", "100", "10", "5%", "5", "1", "5%" }, Texts(view, "LvText", "HpText", "AttackText", "CritText", "DefenseText", "HealText", "PhysiqueText"));
			Assert.Equal(new[] { "100", "制式步枪", "30", "10", "5", "30" }, Texts(view, "UpgradeCostText", "GunName", "GunAttackText", "RangeText", "FireRateText", "ClipCountText"));
			Assert.Equal(new[] { "item_101", "gun_1" }, new[] { "ProUpgradeImage", "GunImage" }.Select(k => Sprite(view.GameObject, k)));
			Assert.Equal(0.15f, Ui.Find(view, "GunAttackPro").GetComponent<Slider>().value, 3);
			GameObject[] rows = Ui.Children(view, "Content");
			// Only the first team skill row is open, and row 2 unlocks at character level 2.
			Assert.Equal(new[] { false, true, true }, rows.Select(r => Ui.On(r, "Mask")));
			Assert.Equal("主角等级2解锁", Texts(rows[1], "Unlock")[0]);
			// Building the view must log no error.
			Assert.Empty(ETModel.Log.Errors);

			Ui.Press(view, "TipsButton");
			Assert.True(Ui.On(view, "TipsCloseButton"));
			Assert.Equal("生命：该角色可连续承受至多100点伤害", Texts(view, "TipsHpText")[0]);
			Ui.Press(view, "TipsCloseButton");
			Assert.False(Ui.On(view, "TipsCloseButton"));
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow || view.GameObject.activeSelf);
		}

		[Fact]
		public void UpgradeRevealsBonusThenSkillIntroThenGreenStats()
		{
			Ui.Start();
			// Item 101 is money: 50 is short of the 100 the upgrade costs.
			Items.AddItem(101, 50);
			UICharactersView view = OpenCharacters();
			Assert.True(Ui.On(view, "AdMoney"));
			// With the money advert used twice, a failed upgrade must open the money advert popup,
			// hide AdMoney and raise update_admoneycount exactly once.
			ETModel.Game.AdvertisingRewardMgr.Used[AdvertisingRewardType.Money] = 2;
			int sent = 0;
			ETHotfix.Game.Scene.GetComponent<GameEventCenter>().AddListener("update_admoneycount", _ => sent++);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("道具不足", UITipView.LastTip);
			Assert.True(Ui.Latest<UIAdvertisingMoneyView>().IsShow);
			Assert.False(Ui.On(view, "AdMoney"));
			Assert.Equal(1, sent);
			Assert.Equal((1, 50UL), (Hero.GetCharacterLevel(), Items.Money));

			// 150 money pays the 100 upgrade, leaving 50 at level 2.
			Items.AddItem(101, 100);
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal((2, 50UL), (Hero.GetCharacterLevel(), Items.Money));
			UICharactersUpgradeView up = Ui.Latest<UICharactersUpgradeView>();
			Assert.True(up.IsShow);
			Assert.Equal(new[] { "1", "2", "100", "5%" }, Texts(up, "LvLeftText", "LvRightText", "HpText", "PhysiqueText"));
			Assert.False(Ui.On(up, "AniEndShow"));
			// AniEndShow stays hidden until 230 ticks have passed, and the first bonus revealed is
			// LevelDataType[1].
			Example.Host.Tick(230);
			Assert.True(Ui.On(up, "AniEndShow"));
			Assert.Equal(Hero.GetPropertyName((EAttributeType)Hero.LevelDataType[1]), Texts(up, "ObtainText")[0]);
			// Level 2 draws two bonuses: the second spin reveals the other one.
			Example.Host.Tick(340);
			Assert.Equal(Hero.GetPropertyName((EAttributeType)Hero.LevelDataType[0]), Texts(up, "ObtainText")[0]);

			// GoButton closes the popup and opens the intro of the skill that level 2 unlocks.
			// Closing the intro returns to the character view with raised stats in green and skill
			// row 2 open.
			Ui.Press(up, "GoButton");
			Assert.False(up.IsShow);
			UISkillsIntroduceView intro = Ui.View<UISkillsIntroduceView>();
			Assert.Equal(new[] { "坚守", "小队防御提升5 %" }, Texts(intro, "SkillNameText", "SkillIntroText"));
			Ui.Press(intro, "Bg");
			Assert.True(view.IsShow && !intro.IsShow);
			Assert.Equal(new[] { "2", "120", "200" }, Texts(view, "LvText", "HpText", "UpgradeCostText"));
			Assert.Equal(Color.green, Ui.Find(view, "HpText").GetComponent<Text>().color);
			Assert.False(Ui.On(Ui.Children(view, "Content")[1], "Mask"));
		}

		[Fact]
		public void UpgradeNeedsAccountLevelAndStopsAtTheTop()
		{
			Ui.Start();
			// With 300 money, the first upgrade costs 100, leaving 200. The second needs account
			// level 2 and is refused without spending. Once that is set, it costs the remaining
			// 200 and reaches level 3, the top, which shows Max and refuses more.
			Items.AddItem(101, 300);
			UICharactersView view = OpenCharacters();
			Ui.Press(view, "ProUpgradeButton");
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("需要账号等级达到2", UITipView.LastTip);
			Assert.Equal(2, Hero.GetCharacterLevel());
			ETModel.Game.AccountMgr.Level = 2;
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal((3, 0UL), (Hero.GetCharacterLevel(), Items.Money));
			Assert.True(Ui.On(view, "Max"));
			Ui.Press(view, "ProUpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);
		}

		[Fact]
		public void TeamSkillsUpgradeOrTipAndShowTheirDescription()
		{
			Ui.Start();
			// One item 201 pays skill 1's first upgrade, after which the cost shows 2. Its next
			// level needs character level 2 and then enough items. Adding 3 pays 2 for skill 1 to
			// level 3 and 1 for skill 2 to level 2, leaving 0.
			Items.AddItem(201, 1);
			UICharactersView view = OpenCharacters();
			GameObject skill = Ui.Children(view, "Content")[0];
			Ui.Press(skill, "SkillUpgradeButton");
			Assert.Equal(2, Skills.GetLevel(1));
			Assert.Equal(new[] { "2", "2" }, Texts(skill, "LvText", "UpgradeCostText"));
			Ui.Press(skill, "SkillUpgradeButton");
			Assert.Equal("需要主角等级达到2", UITipView.LastTip);
			Hero.Level = 2;
			Ui.Press(skill, "SkillUpgradeButton");
			Assert.Equal("道具不足", UITipView.LastTip);
			Assert.Equal(2, Skills.GetLevel(1));
			Items.AddItem(201, 3);
			Ui.Press(skill, "SkillUpgradeButton");
			Ui.Press(Ui.Children(view, "Content")[1], "SkillUpgradeButton");
			Assert.Equal((3, 2, 0L), (Skills.GetLevel(1), Skills.GetLevel(2), Items.Count(201)));
			// Level 3 is skill 1's top, so Max shows and the upgrade buttons hide.
			Assert.True(Ui.On(skill, "Max") && !Ui.On(skill, "ButtonContent"));
			Assert.Equal("2", Texts(Ui.Children(view, "Content")[1], "LvText")[0]);
			Ui.Press(skill, "SkillUpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);

			// The description shows the pressed skill's current level, and its percentage grows
			// with that level.
			Ui.Press(skill, "SkillImage");
			Assert.Equal(new[] { "集火", "小队攻击力提升15 %", "3" }, Texts(Ui.View<UITeamSkillDesView>(), "NameText", "DesText", "LVText"));
			Ui.Press(Ui.Children(view, "Content")[1], "SkillImage");
			Assert.Equal(new[] { "坚守", "小队防御提升10 %", "2" }, Texts(Ui.View<UITeamSkillDesView>(), "NameText", "DesText", "LVText"));
		}

		[Fact]
		public void LibraryListsTabsFiltersEquipsAndUpgrades()
		{
			// The rifle tab lists the equipped gun 1 first, with 15 of the 10 parts it needs.
			UIWeaponsLibraryView lib = OpenLibrary(15, 503, 502);
			Assert.False(Ui.View<UICharactersView>().IsShow);
			Assert.True(Ui.On(lib, "RifleBg"));
			Assert.Equal(new[] { "GunItem1", "GunItem3" }, Cards(lib));
			Assert.Equal(new[] { "制式步枪", "等级：1", "30", "15/10" }, Texts(Card(lib, 1), "GunName", "GunLv", "GunAttackText", "UpgradeText"));
			Assert.True(Ui.On(Card(lib, 1), "Equiped") && Ui.On(Card(lib, 1), "DisresolveButton"));
			Assert.False(Ui.On(Card(lib, 1), "Mask") || Ui.On(Card(lib, 3), "Equiped") || Ui.On(Card(lib, 3), "Mask"));
			Assert.Equal("bg1_blue", Sprite(Card(lib, 3), "TitleBg"));

			// Equipping gun 3 updates both the hero and the equip data and moves its card first.
			// Its upgrade uses 10 of the 15 parts, leaving 5 of the 20 needed next, and raises
			// attack to 52.
			Ui.Press(Card(lib, 3), "EquipButton");
			Assert.Equal((3, 3), (Hero.GetGunId(), ETModel.Game.CreatureData.EquipData.MainGunId));
			Assert.Equal(new[] { "GunItem3", "GunItem1" }, Cards(lib));
			Assert.True(Ui.On(Card(lib, 3), "Equiped"));
			Ui.Press(Card(lib, 3), "UpgradeButton");
			Assert.Equal(2, Guns.Find(3, eGunQuality.Blue).Level);
			Assert.Equal(new[] { "等级：2", "5/20", "52" }, Texts(Card(lib, 3), "GunLv", "UpgradeText", "GunAttackText"));
			Assert.True(Ui.On(Card(lib, 3), "GetButton"));

			// The submachine tab lists guns 2 and 4, with 4 masked. Purple leaves only 4, orange
			// leaves nothing and shows Tiptext, and OrangeOpen clears that filter.
			Ui.Press(lib, "SubmachineButton");
			Assert.True(Ui.On(lib, "SubmachineBg") && !Ui.On(lib, "RifleBg"));
			Assert.Equal(new[] { "GunItem2", "GunItem4" }, Cards(lib));
			Assert.True(Ui.On(Card(lib, 4), "Mask"));
			Ui.Press(lib, "Purple");
			Assert.True(Ui.On(lib, "PurpleOpen"));
			Assert.Equal(new[] { "GunItem4" }, Cards(lib));
			Ui.Press(lib, "Orange");
			Assert.True(Cards(lib).Length == 0 && Ui.On(lib, "Tiptext"));
			Ui.Press(lib, "OrangeOpen");
			Assert.False(Ui.On(lib, "OrangeOpen") || Ui.On(lib, "Tiptext"));

			// Closing returns to the character view, now showing gun 3 with only its Gun3 instance
			// active in the right hand.
			Ui.Press(lib, "CloseButton");
			UICharactersView view = Ui.View<UICharactersView>();
			Assert.True(view.IsShow && !lib.IsShow);
			Assert.Equal(new[] { "精准步枪", "52" }, Texts(view, "GunName", "GunAttackText"));
			Transform hand = Ui.Find(view, "Model").transform.GetChild(0).GetComponent<CommonSlotBind>().MainGunR.transform;
			Assert.Equal(new[] { "Gun3" }, hand.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		}

		[Fact]
		public void LibraryUpgradeTipsResolveDialogAndGet()
		{
			UIWeaponsLibraryView lib = OpenLibrary(10, 503);
			// The starting gun only tips that it can't be resolved.
			Ui.Press(Card(lib, 1), "DisresolveButton");
			Assert.Equal("该武器无法分解", UITipView.LastTip);
			// 10 parts pay gun 1's first upgrade exactly, so the second fails until 20 more
			// arrive. That takes it to level 3, its top, where Max replaces Bottom.
			Ui.Press(Card(lib, 1), "UpgradeButton");
			Ui.Press(Card(lib, 1), "UpgradeButton");
			Assert.Equal("物品不足", UITipView.LastTip);
			Guns.OnAddGunPart(ShowGunType.Rifle, 20);
			Ui.Press(Card(lib, 1), "UpgradeButton");
			Assert.Equal(3, Guns.Find(1, eGunQuality.White).Level);
			Assert.True(Ui.On(Card(lib, 1), "Max") && !Ui.On(Card(lib, 1), "Bottom"));
			Ui.Press(Card(lib, 1), "UpgradeButton");
			Assert.Equal("已经达到最高等级", UITipView.LastTip);

			// Resolving gun 3 offers 5 parts. No keeps it, and Yes is refused while it is
			// equipped. After gun 1 is equipped again, Yes removes gun 3, and its 5 parts are all
			// that remain, since the upgrades used all 30.
			Ui.Press(Card(lib, 3), "ResolveButton");
			UIGunResolveDialogView dialog = Ui.View<UIGunResolveDialogView>();
			Assert.Equal("X 5", Texts(dialog, "CountText")[0]);
			Ui.Press(dialog, "NoButton");
			Assert.False(dialog.IsShow);
			Assert.NotNull(Guns.Find(3, eGunQuality.Blue));
			Ui.Press(Card(lib, 3), "EquipButton");
			Ui.Press(Card(lib, 3), "ResolveButton");
			Ui.Press(dialog, "YesButton");
			Assert.Equal("装备中，无法分解", UITipView.LastTip);
			Ui.Press(Card(lib, 1), "EquipButton");
			Ui.Press(Card(lib, 3), "ResolveButton");
			Ui.Press(dialog, "YesButton");
			Assert.Null(Guns.Find(3, eGunQuality.Blue));
			Assert.Equal(5, Guns.GetGunPartCount(ShowGunType.Rifle));
			Assert.True(Ui.On(Card(lib, 3), "Mask"));

			// GetButton on gun 2's card leaves the library for the store.
			Ui.Press(lib, "SubmachineButton");
			Ui.Press(Card(lib, 2), "GetButton");
			Assert.True(Ui.View<UIStoreView>().IsShow && !lib.IsShow);
		}

		[Fact]
		public void CultureJumpRewardGoAndDealDetailShowGuns()
		{
			Ui.Start();
			// The culture-jump button opens the library on the rifle tab. Going from a reward of
			// item 504 switches it to the submachine tab, with the now-owned gun 4 ahead of gun 2.
			ETModel.Game.Hotfix.ShowViewData(HotfixUIType.UICultureJumpView);
			Ui.Press(Ui.Latest<UICultureJumpView>(), "UpgradeWeaponButton");
			UIWeaponsLibraryView lib = Ui.View<UIWeaponsLibraryView>();
			Assert.True(lib.IsShow && Ui.On(lib, "RifleBg"));
			Items.AddItem(504, 1);
			ETModel.Game.Hotfix.ShowHotfixView(HotfixUIType.UICommonRewardItemView, new object[] { 504, 1 });
			Ui.Press(Ui.View<UICommonRewardItemView>(), "GoButton");
			Assert.True(lib.IsShow && Ui.On(lib, "SubmachineBg"));
			Assert.Equal(new[] { "GunItem4", "GunItem2" }, Cards(lib));

			Ui.Press(Ui.View<UIMainInterfaceTopView>(), "CommonButton4");
			// The deal's detail button opens the gun display with gun 3's figures; pressing its
			// background closes it.
			Ui.Press(Ui.Deal("精准步枪特惠"), "DetailButton");
			UIGunDisplayView display = Ui.View<UIGunDisplayView>();
			Assert.True(display.IsShow);
			Assert.Equal(new[] { "精准步枪", "45", "14", "4", "25" }, Texts(display, "GunName", "GunAttackText", "RangeText", "FireRateText", "ClipCountText"));
			Ui.Press(display, "Bg");
			Assert.False(display.IsShow);
		}

		[Fact]
		public void SuperWeaponsFillBoxSlotsAndExplain()
		{
			Ui.Start();
			Ui.Mgr.OnShowView<UISuperWeaponView>();
			UISuperWeaponView view = Ui.View<UISuperWeaponView>();
			GameObject[] items = Ui.Children(view, "Content");
			// Only items[3] is masked and cannot be picked.
			Assert.Equal(new[] { false, false, false, true }, items.Select(i => Ui.On(i, "Mask")));
			Assert.Equal("super_2", Sprite(items[1], "IconImgae"));
			Ui.Press(items[1], "ExplainButton");
			Assert.Equal("发射导弹攻击单个目标", UITipView.LastTip);

			// Picking items[1], items[0] and the masked items[3] fills slots 0 and 1 in press
			// order, so slot 0 shows super_2.
			Ui.Press(items[1], "IconBg");
			Ui.Press(items[0], "IconBg");
			Ui.Press(items[3], "IconBg");
			Transform[] slots = Enumerable.Range(0, 3).Select(i => Ui.Find(view, "BoxItem" + i).transform).ToArray();
			Assert.Equal(new[] { 1, 1, 0 }, slots.Select(t => t.childCount));
			GameObject box = slots[0].GetChild(0).gameObject;
			Assert.True(box.activeSelf && Sprite(box, "IconImgae") == "super_2");
			// Closing a box hides it but keeps it in slot 0, and the next pick, items[2], reuses
			// that box with super_3.
			Ui.Press(box, "CloseButton");
			Assert.False(box.activeSelf);
			Ui.Press(items[2], "IconBg");
			Assert.True(box.activeSelf && Sprite(box, "IconImgae") == "super_3");
			Ui.Press(view, "CloseButton");
			Assert.False(view.IsShow);
		}
	}
}
