// Stand-in for the host's player-data managers on Game (no engine, no save file here): plain in-memory state, settable so a test can start afresh.
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public static partial class Game
	{
		public static ItemManager ItemManager { get; set; } = new ItemManager();
		public static TeamerMgr TeamerMgr { get; set; } = new TeamerMgr();
		public static CharacterDataMgr CharacterDataMgr { get; set; } = new CharacterDataMgr();
		public static CreatureData CreatureData { get; set; } = new CreatureData();
		public static AccountMgr AccountMgr { get; set; } = new AccountMgr();
		public static GunCultivateMgr GunCultivateMgr { get; set; } = new GunCultivateMgr();
		public static TeamSkillMgr TeamSkillMgr { get; set; } = new TeamSkillMgr();
		public static RedPointMgr RedPointMgr { get; set; } = new RedPointMgr();
		public static ChapterUnlockMgr ChapterUnlockMgr { get; set; } = new ChapterUnlockMgr();
		public static ChallengeDataMgr ChallengeDataMgr { get; set; } = new ChallengeDataMgr();
		public static ChargeMgr ChargeMgr { get; set; } = new ChargeMgr();
		public static AchievementDataMgr AchievementDataMgr { get; set; } = new AchievementDataMgr();
		public static SignInMgr SignInMgr { get; set; } = new SignInMgr();
		public static AdTryGunMgr AdTryGunMgr { get; set; } = new AdTryGunMgr();
		public static AdvertisingRewardMgr AdvertisingRewardMgr { get; set; } = new AdvertisingRewardMgr();
		public static BoxDropMgr BoxDropMgr { get; set; } = new BoxDropMgr();
		public static GuideMgr GuideMgr { get; set; } = new GuideMgr();
		public static MultiLanguageMgr MultiLanguageMgr { get; set; } = new MultiLanguageMgr();
		public static CommonConfig CommonConfig { get; set; } = new CommonConfig();

		// Player data as at a first start.
		static partial void ResetManagers()
		{
			ItemManager = new ItemManager();
			TeamerMgr = new TeamerMgr();
			CharacterDataMgr = new CharacterDataMgr();
			CreatureData = new CreatureData();
			AccountMgr = new AccountMgr();
			GunCultivateMgr = new GunCultivateMgr();
			TeamSkillMgr = new TeamSkillMgr();
			RedPointMgr = new RedPointMgr();
			ChapterUnlockMgr = new ChapterUnlockMgr();
			ChallengeDataMgr = new ChallengeDataMgr();
			ChargeMgr = new ChargeMgr();
			AchievementDataMgr = new AchievementDataMgr();
			SignInMgr = new SignInMgr();
			AdTryGunMgr = new AdTryGunMgr();
			AdvertisingRewardMgr = new AdvertisingRewardMgr();
			BoxDropMgr = new BoxDropMgr();
			GuideMgr = new GuideMgr();
			MultiLanguageMgr = new MultiLanguageMgr();
			CommonConfig = new CommonConfig();
			GameSetttingMgr.Reset();
		}

		// A new player's data, made at a first start once the config tables have loaded: the InitConfig row with the highest Id
		// gives its money, gold, items and the gun, owned and equipped.
		public static void CreatePlayer()
		{
			InitConfig init = Rows.All<InitConfig>().OrderBy(c => c.Id).Last();
			ItemManager.AddItem(ItemManager.MoneyId, init.Money);
			ItemManager.AddItem(ItemManager.GoldId, init.Gold);
			for (int i = 0; i < init.ItemIds.Length; i++)
			{
				ItemManager.AddItem(init.ItemIds[i], init.ItemCounts[i]);
			}
			GunLevelConfig gun = GunCultivateMgr.GetPrimaryGunLevelConfigs().First(c => c.GunTid == init.GunId);
			GunCultivateMgr.Guns.Add(new GunCultivateData { GunTid = gun.GunTid, Quality = gun.Quality });
			CharacterDataMgr.SetGunId(gun.GunTid);
		}
	}

	// Rows of the script layer's own config tables, as the managers read them.
	internal static class Rows
	{
		public static T Get<T>(long id) where T : class => ConfigUtility.TryGet<T>((int)id);
		public static IEnumerable<T> All<T>() => (ConfigUtility.GetAll<T>() ?? Array.Empty<IConfig>()).OfType<T>();
		public static ETHotfix.CommonConfig Common => Get<ETHotfix.CommonConfig>(1);
		public static int Today => (int)(DateTimeOffset.FromUnixTimeMilliseconds(TimeHelper.UnbiasedTimeNow()).LocalDateTime.Date - DateTime.UnixEpoch.Date).TotalDays;

		// Index i drawn with weight w[i]; -1 when no weight is positive.
		public static int Draw(Random random, IList<int> w)
		{
			int total = w?.Where(x => x > 0).Sum() ?? 0;
			if (total <= 0)
			{
				return -1;
			}
			int r = random.Next(total);
			for (int i = 0; i < w.Count; i++)
			{
				if (w[i] > 0 && (r -= w[i]) < 0)
				{
					return i;
				}
			}
			return -1;
		}
	}

	// Host values read from the script layer's CommonConfig row 1 until a test sets them.
	public class CommonConfig
	{
		private float? teamerRecover, storeDiscount;
		private int? advertisingBoxId;

		public float TeamerRecover { get => this.teamerRecover ?? Rows.Common?.TeamerRecover ?? 0; set => this.teamerRecover = value; }
		public float StoreDiscount { get => this.storeDiscount ?? Rows.Common?.StoreDiscount ?? 1; set => this.storeDiscount = value; }
		public int AdvertisingBoxId { get => this.advertisingBoxId ?? Rows.Common?.AdvertisingBoxId ?? 0; set => this.advertisingBoxId = value; }
	}

	public static class GameSetttingMgr
	{
		public enum EnumQuality
		{
			Low,
			Centre,
			High,
		}

		public static float MusicVolume = 1;
		public static float SoundVolume = 1;
		public static Language Language;
		public static EnumQuality QualitySetting = EnumQuality.High;
		public static bool LimitLowQuality;

		public static void Reset()
		{
			MusicVolume = SoundVolume = 1;
			Language = Language.ZH_CN;
			QualitySetting = EnumQuality.High;
			LimitLowQuality = false;
		}
	}

	public class MultiLanguageMgr
	{
		public void ChangeLanguage(Language language)
		{
			GameSetttingMgr.Language = language;
			Game.Hotfix.GameEventCenterSend?.Invoke("changeLanguage", language);
		}
	}

	public class GuideData
	{
		public GuideConfig Config;
	}

	// Shows no guide: it only remembers the step asked for, so GuideSlotViewData can find its slot.
	public class GuideMgr
	{
		public GuideData CurGuide;

		public GuideData GetCurGuide() => this.CurGuide;

		public void ShowGuideId(int id)
		{
			GuideConfig config = Rows.Get<GuideConfig>(id);
			if (config != null)
			{
				this.CurGuide = new GuideData { Config = config };
			}
		}
	}
}
