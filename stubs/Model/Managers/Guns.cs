// Stand-in for the host's gun data (no engine here): owned guns by id and quality, their levels, gun parts per gun type, and the ad trial gun.
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class GunCultivateData
	{
		public int GunTid;
		public int Quality;
		public int Level = 1;
	}

	public class GunCultivateMgr
	{
		public readonly List<GunCultivateData> Guns = new List<GunCultivateData>();
		public readonly Dictionary<ShowGunType, int> Parts = new Dictionary<ShowGunType, int>();

		public GunCultivateData[] GetGunCultivateDatas() => this.Guns.ToArray();
		public GunCultivateData Find(int tid, eGunQuality quality) => this.Guns.FirstOrDefault(g => g.GunTid == tid && g.Quality == (int)quality);
		public GunLevelConfig GetGunConfig(int tid, int quality, int level) => Rows.All<GunLevelConfig>().FirstOrDefault(c => c.GunTid == tid && c.Quality == quality && c.Level == level);
		public int GetGunPartCount(ShowGunType type) => this.Parts.TryGetValue(type, out int n) ? n : 0;
		public static ShowGunType TypeOf(int tid) => (ShowGunType)(Rows.Get<GunBattleConfig>(tid)?.ShowGunType ?? 0);

		// Level 1 row of each gun at its lowest quality.
		public GunLevelConfig[] GetPrimaryGunLevelConfigs() => Rows.All<GunLevelConfig>().Where(c => c.Level == 1)
			.GroupBy(c => c.GunTid).Select(g => g.OrderBy(c => c.Quality).First()).ToArray();

		public bool GunIsMaxLevel(int tid, eGunQuality quality)
		{
			GunCultivateData gun = this.Find(tid, quality);
			return this.GetGunConfig(tid, (int)quality, (gun?.Level ?? 1) + 1) == null;
		}

		public bool GunIsMaxOneLevel(int tid, eGunQuality quality) => this.GetGunConfig(tid, (int)quality, 2) == null;

		public void OnAddGun(int tid, eGunQuality quality)
		{
			if (this.Find(tid, quality) != null || this.GetGunConfig(tid, (int)quality, 1) == null)
			{
				return;
			}
			this.Guns.Add(new GunCultivateData { GunTid = tid, Quality = (int)quality });
			Game.RedPointMgr.AddRedPoint(ERedPointType.GunStore, tid);
		}

		public void OnOpenAll()
		{
			foreach (GunLevelConfig c in this.GetPrimaryGunLevelConfigs())
			{
				this.OnAddGun(c.GunTid, (eGunQuality)c.Quality);
			}
		}

		public void OnAddGunPart(ShowGunType type, int count, string reason = "") => this.Parts[type] = this.GetGunPartCount(type) + count;

		public void OnEquipGun(int tid, eGunQuality quality)
		{
			if (this.Find(tid, quality) != null)
			{
				Game.CharacterDataMgr.SetGunId(tid);
			}
		}

		// 0 done (the gun is gone and its ResolveCount parts added), -1 not owned, -2 equipped.
		public int OnResolve(int tid, eGunQuality quality)
		{
			GunCultivateData gun = this.Find(tid, quality);
			if (gun == null)
			{
				return -1;
			}
			if (Game.CharacterDataMgr.GetGunId() == tid)
			{
				return -2;
			}
			this.Guns.Remove(gun);
			this.OnAddGunPart(TypeOf(tid), this.GetGunConfig(tid, gun.Quality, gun.Level)?.ResolveCount ?? 0);
			return 0;
		}

		// 0 done, -1 top level, -2 parts short, -3 not owned; the cost is the current row's Count in parts of the gun's type.
		public int OnGunLevelUp(int tid, eGunQuality quality)
		{
			GunCultivateData gun = this.Find(tid, quality);
			if (gun == null)
			{
				return -3;
			}
			GunLevelConfig cur = this.GetGunConfig(tid, gun.Quality, gun.Level);
			if (cur == null || this.GetGunConfig(tid, gun.Quality, gun.Level + 1) == null)
			{
				return -1;
			}
			ShowGunType type = TypeOf(tid);
			if (this.GetGunPartCount(type) < cur.Count)
			{
				return -2;
			}
			this.Parts[type] -= cur.Count;
			gun.Level++;
			return 0;
		}

		public bool CanLevelUp(GunCultivateData gun)
		{
			GunLevelConfig cur = this.GetGunConfig(gun.GunTid, gun.Quality, gun.Level);
			return cur != null && this.GetGunConfig(gun.GunTid, gun.Quality, gun.Level + 1) != null && this.GetGunPartCount(TypeOf(gun.GunTid)) >= cur.Count;
		}
	}

	// The ad trial gun: a random unowned gun is offered (CommonConfig.TryGunCount times), and equipped once the ad is watched.
	public class AdTryGunMgr
	{
		public Random Random = new Random(1);
		public GunLevelConfig Offered, Equipped;
		public int Tried;

		public GunLevelConfig GetEquipGunLevelConfig() => this.Equipped;
		public bool CheckCanTryGun() => this.Equipped == null && this.Tried < (Rows.Common?.TryGunCount ?? 0);
		public void ClearTryGunConfig() => this.Offered = null;

		public GunLevelConfig GetRandomConfig()
		{
			if (this.Offered == null)
			{
				GunLevelConfig[] free = Game.GunCultivateMgr.GetPrimaryGunLevelConfigs().Where(c => !Game.GunCultivateMgr.Guns.Any(g => g.GunTid == c.GunTid)).ToArray();
				this.Offered = free.Length == 0 ? null : free[this.Random.Next(free.Length)];
			}
			return this.Offered;
		}

		public void EquipTryGun()
		{
			if (this.Offered != null)
			{
				this.Equipped = this.Offered;
				this.Offered = null;
				this.Tried++;
			}
		}
	}
}
