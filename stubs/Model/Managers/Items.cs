// Stand-in for the host's item store, box drops, charge (billing) and ad-reward counters (no engine, no store, no ads here).
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class ItemManager
	{
		public const int MoneyId = 101, GoldId = 102;
		public readonly Dictionary<int, long> Counts = new Dictionary<int, long>();

		public ulong Money => (ulong)this.Count(MoneyId);
		public ulong GoldBar => (ulong)this.Count(GoldId);

		public long Count(int id) => this.Counts.TryGetValue(id, out long n) ? n : 0;
		public int GetItemCountById(int id) => (int)Math.Min(int.MaxValue, this.Count(id));
		public bool HasEnoughItemCount(int id, long count) => this.Count(id) >= count;

		// A gun body or teammate item gives the gun or the teammate, gun parts go to their gun type (SubType); any other item is counted.
		public void AddItem(int id, long count, bool show = false, string reason = "", int extra = 0)
		{
			ItemConfig config = Rows.Get<ItemConfig>(id);
			if (config?.Type == (int)EItemType.GunParts)
			{
				Game.GunCultivateMgr.OnAddGunPart((ShowGunType)config.SubType, (int)count, reason);
				return;
			}
			if (config?.Type == (int)EItemType.GunBody)
			{
				Game.GunCultivateMgr.OnAddGun(config.SubType, (eGunQuality)config.Quality);
				return;
			}
			if (config?.Type == (int)EItemType.Teamer)
			{
				Game.TeamerMgr.OnAddTeamer(config.SubType);
				return;
			}
			this.Change(id, count);
		}

		public bool UseItemByCount(int id, long count, string reason = "", int a = 0, int b = 0)
		{
			if (count < 0 || !this.HasEnoughItemCount(id, count))
			{
				return false;
			}
			if (count > 0)
			{
				this.Change(id, -count);
			}
			return true;
		}

		private void Change(int id, long delta)
		{
			this.Counts[id] = this.Count(id) + delta;
			if (id == MoneyId)
			{
				Game.Hotfix.GameEventCenterSend?.Invoke("update_money", null);
			}
			else if (id == GoldId)
			{
				Game.Hotfix.GameEventCenterSend?.Invoke("update_gold", null);
			}
		}
	}

	// A BoxDropConfig row holds groups Group_0..Group_14 of entries {itemId, count, weight}; Levels[i] is the account level from which Group_i applies.
	public class BoxDropMgr
	{
		public Random Random = new Random(1);

		public int[] GetBoxDropById(int id, bool isFirst = false)
		{
			BoxDropConfig config = Rows.Get<BoxDropConfig>(id);
			if (config == null)
			{
				return Array.Empty<int>();
			}
			int group = 0;
			int level = Game.AccountMgr.GetLevel();
			for (int i = 0; config.Levels != null && i < config.Levels.Length; i++)
			{
				if (level >= config.Levels[i])
				{
					group = i;
				}
			}
			int[][] entries = typeof(BoxDropConfig).GetField("Group_" + group)?.GetValue(config) as int[][];
			entries = entries?.Where(e => e != null && e.Length >= 2).ToArray();
			if (entries == null || entries.Length == 0)
			{
				return Array.Empty<int>();
			}
			int pick = Rows.Draw(this.Random, entries.Select(e => e.Length > 2 ? e[2] : 1).ToList());
			int[] entry = entries[Math.Max(0, pick)];
			return new[] { entry[0], entry[1] };
		}
	}

	// Billing stand-in: answers unpaid. OnBuy gives nothing and never calls back unless a test has set Paid.
	public class ChargeMgr
	{
		public bool Paid;
		public Random Random = new Random(1);
		public readonly Dictionary<int, int> Bought = new Dictionary<int, int>();
		public readonly List<int> Requests = new List<int>();
		public List<ChargeConfig> Daily;
		public long DailyStart;

		private static IEnumerable<int> DailyIds => Rows.All<DailySelectedConfig>().SelectMany(d => d.ChargeId ?? Array.Empty<int>());

		public List<ChargeConfig> GetGoldAllConfig()
		{
			var daily = new HashSet<int>(DailyIds);
			return Rows.All<ChargeConfig>().Where(c => !daily.Contains((int)c.Id)).OrderBy(c => c.ShowPriority).ToList();
		}

		public List<ChargeConfig> GetDailyConfigList()
		{
			this.CheckRefresh();
			return this.Daily;
		}

		// Picks the day's deals again when none are picked or their cycle is over.
		public void CheckRefresh()
		{
			if (this.Daily != null && !this.Daily.Any(c => this.HaveCdTime((int)c.Id) && this.GetNextCdTime((int)c.Id) <= 0))
			{
				return;
			}
			int level = Game.AccountMgr.GetLevel();
			DailySelectedConfig row = Rows.All<DailySelectedConfig>().FirstOrDefault(d => d.LevelRange == null || d.LevelRange.Length < 2 || (level >= d.LevelRange[0] && level <= d.LevelRange[1]));
			var ids = (row?.ChargeId ?? Array.Empty<int>()).ToList();
			var weights = ids.Select((id, i) => row.RandomWeight != null && i < row.RandomWeight.Length ? row.RandomWeight[i] : 1).ToList();
			int count = Rows.Common?.ChargeDailyCount ?? ids.Count;
			this.Daily = new List<ChargeConfig>();
			while (this.Daily.Count < count)
			{
				int i = Rows.Draw(this.Random, weights);
				if (i < 0)
				{
					break;
				}
				weights[i] = 0;
				ChargeConfig config = Rows.Get<ChargeConfig>(ids[i]);
				if (config != null)
				{
					this.Daily.Add(config);
					this.Bought.Remove(ids[i]);
				}
			}
			this.DailyStart = TimeHelper.UnbiasedTimeNowSeconds();
		}

		public int GetRemainCount(int id) => (Rows.Get<ChargeConfig>(id)?.MaxBuyCount ?? 0) - this.BoughtCount(id);
		public bool HaveCdTime(int id) => (Rows.Get<ChargeConfig>(id)?.CycleTime ?? 0) > 0;
		public long GetNextCdTime(int id) => Math.Max(0, this.DailyStart + (Rows.Get<ChargeConfig>(id)?.CycleTime ?? 0) - TimeHelper.UnbiasedTimeNowSeconds());
		public bool IsCanFirstBuy(int id) => (Rows.Get<ChargeConfig>(id)?.FirstItem ?? 0) > 0 && this.BoughtCount(id) == 0;
		private int BoughtCount(int id) => this.Bought.TryGetValue(id, out int n) ? n : 0;

		public void OnBuy(int id, Action onSuccess)
		{
			this.Requests.Add(id);
			ChargeConfig config = Rows.Get<ChargeConfig>(id);
			if (!this.Paid || config == null)
			{
				return;
			}
			var rewards = new List<object>();
			for (int i = 0; config.ItemIds != null && i < config.ItemIds.Length; i++)
			{
				int n = config.ItemNum != null && i < config.ItemNum.Length ? config.ItemNum[i] : 1;
				Game.ItemManager.AddItem(config.ItemIds[i], n, false, config.Name);
				rewards.Add(config.ItemIds[i]);
				rewards.Add(n);
			}
			if (this.IsCanFirstBuy(id))
			{
				Game.ItemManager.AddItem(config.FirstItem, config.FirstItemNum, false, config.Name);
				rewards.Add(config.FirstItem);
				rewards.Add(config.FirstItemNum);
			}
			this.Bought[id] = this.BoughtCount(id) + 1;
			Game.Hotfix.ShowHotfixView?.Invoke(HotfixUIType.UIChargeRewardItemView, rewards.ToArray());
			onSuccess?.Invoke();
		}
	}

	// Remaining ads of each kind for today, from the CommonConfig counts; a new day starts them again.
	public class AdvertisingRewardMgr
	{
		public readonly Dictionary<AdvertisingRewardType, int> Used = new Dictionary<AdvertisingRewardType, int>();
		public int Day = -1;

		public int GetRewardCountByType(AdvertisingRewardType type)
		{
			if (this.Day != Rows.Today)
			{
				this.Day = Rows.Today;
				if (this.Used.Count > 0)
				{
					this.Used.Clear();
					Changed();
				}
			}
			ETHotfix.CommonConfig c = Rows.Common;
			int max = type == AdvertisingRewardType.eBox ? c?.AdvertisingBoxCount ?? 0 : type == AdvertisingRewardType.eMoney ? c?.AdvertisingMoneyCount ?? 0 : c?.AdTeamerResCount ?? 0;
			return max - (this.Used.TryGetValue(type, out int n) ? n : 0);
		}

		public bool CheckEnoughCount(AdvertisingRewardType type) => this.GetRewardCountByType(type) > 0;

		public void TryShowAdvertisingBoxView()
		{
			if (this.Take(AdvertisingRewardType.eBox))
			{
				Game.Hotfix.ShowViewData?.Invoke(HotfixUIType.UIAdvertisingBandView);
			}
		}

		public void TryShowAdvertisingMoneyView(int itemId, AdvertisingRewardType type = AdvertisingRewardType.eMoney)
		{
			if (this.Take(type))
			{
				Game.Hotfix.ShowHotfixView?.Invoke(HotfixUIType.UIAdvertisingMoneyView, new object[] { itemId });
			}
		}

		private bool Take(AdvertisingRewardType type)
		{
			if (!this.CheckEnoughCount(type))
			{
				return false;
			}
			this.Used[type] = (this.Used.TryGetValue(type, out int n) ? n : 0) + 1;
			Changed();
			return true;
		}

		// The host tells the script layer when its ad counts change.
		private static void Changed() => Game.Hotfix.GameEventCenterSend?.Invoke("update_admoneycount", null);
	}
}
