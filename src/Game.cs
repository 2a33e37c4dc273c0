using System;

namespace ETHotfix
{
	/// <summary>
	/// The script layer's globals: its scene and event system, its own state, and the host's
	/// managers under the names the views use.
	/// </summary>
	public static class Game
	{
		private static Scene scene;
		private static EventSystem eventSystem;
		private static StoreDataMgr storeDataMgr;

		public static Scene Scene
		{
			get
			{
				return scene ?? (scene = new Scene());
			}
		}

		public static EventSystem EventSystem
		{
			get
			{
				return eventSystem ?? (eventSystem = new EventSystem());
			}
		}

		/// <summary>
		/// Created on first use, which comes after the config tables are loaded.
		/// </summary>
		public static StoreDataMgr StoreDataMgr
		{
			get
			{
				return storeDataMgr ?? (storeDataMgr = new StoreDataMgr());
			}
		}

		public static Action OnAdCallBack;

		public static bool IsFirstBattle;

		public static bool IsAutoShoot;

		public static ETModel.Hotfix Hotfix => ETModel.Game.Hotfix;
		public static ETModel.SoundComponent Sound => ETModel.Game.Sound;
		public static ETModel.CharacterDataMgr CharacterDataMgr => ETModel.Game.CharacterDataMgr;
		public static ETModel.AccountMgr AccountMgr => ETModel.Game.AccountMgr;
		public static ETModel.TeamerMgr TeamerMgr => ETModel.Game.TeamerMgr;
		public static ETModel.TeamSkillMgr TeamSkillMgr => ETModel.Game.TeamSkillMgr;
		public static ETModel.CreatureData CreatureData => ETModel.Game.CreatureData;
		public static ETModel.ChargeMgr ChargeMgr => ETModel.Game.ChargeMgr;
		public static ETModel.AchievementDataMgr AchievementDataMgr => ETModel.Game.AchievementDataMgr;
		public static ETModel.RedPointMgr RedPointMgr => ETModel.Game.RedPointMgr;
		public static ETModel.SignInMgr SignInMgr => ETModel.Game.SignInMgr;
		public static ETModel.ItemManager ItemManager => ETModel.Game.ItemManager;
		public static ETModel.GunCultivateMgr GunCultivateMgr => ETModel.Game.GunCultivateMgr;
		public static ETModel.AdTryGunMgr AdTryGunMgr => ETModel.Game.AdTryGunMgr;
		public static ETModel.GuideMgr GuideMgr => ETModel.Game.GuideMgr;
		public static ETModel.ChapterUnlockMgr ChapterUnlockMgr => ETModel.Game.ChapterUnlockMgr;
		public static ETModel.AdvertisingRewardMgr AdvertisingRewardMgr => ETModel.Game.AdvertisingRewardMgr;

		/// <summary>
		/// Disposes the scene and forgets the script layer's state; the next use starts afresh.
		/// </summary>
		public static void Close()
		{
			scene?.Dispose();
			scene = null;
			eventSystem = null;
			storeDataMgr = null;
			OnAdCallBack = null;
		}
	}
}
