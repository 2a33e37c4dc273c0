// Stand-in for the host's teammate data (no engine, no battle here): owned teammates, their levels, two team slots and injury recovery.
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class TeamerData
	{
		public int Tid;
		public int Level = 1;
		public int SelectIndex = -1;
		// Unbiased time in seconds when the injury ends; 0 or past means not injured.
		public long RecoverTime;
	}

	public class Teamer
	{
		public BuffManager BuffManager { get; } = new BuffManager();
	}

	public class TeamerBattleData
	{
		public TeamerData Data;
		public Teamer Teamer = new Teamer();
	}

	public class TeamerMgr
	{
		public const int SlotCount = 2;
		public readonly Dictionary<int, TeamerData> Teamers = new Dictionary<int, TeamerData>();
		public readonly TeamerData[] Slots = new TeamerData[SlotCount];
		public readonly List<TeamerBattleData> BattleDatas = new List<TeamerBattleData>();
		public bool Created = true;

		public bool GetCreateed() => this.Created;
		public TeamerBattleData[] GetBattleDatas() => this.BattleDatas.ToArray();
		public int[] GetTeamerTids() => Rows.All<TeamerLevelConfig>().Select(c => c.TeamerID).Distinct().ToArray();
		public TeamerData GetTeamerDataByTid(int tid) => this.Teamers.TryGetValue(tid, out TeamerData d) ? d : null;
		public TeamerData GetTeamerByIndex(int index) => index >= 0 && index < SlotCount ? this.Slots[index] : null;
		public TeamerLevelConfig GetTeamerConfig(int tid, int level) => Rows.All<TeamerLevelConfig>().FirstOrDefault(c => c.TeamerID == tid && c.Level == level);
		public TeamSkillConfig GetSkillLevelConfig(int skillId, int level) => TeamSkillMgr.Row(skillId, level);

		// The account level whose teammate reward (RewardType 1) is this teammate's item; 0 when none.
		public int GetTeammateUnlock(int tid) => (int)(Rows.All<AccountUpgradeConfig>()
				.FirstOrDefault(a => a.RewardType == 1 && (a.LevelRewardIDs ?? Array.Empty<int>()).Any(i => Rows.Get<ItemConfig>(i)?.SubType == tid))?.Id ?? 0);

		public void OnAddTeamer(int tid)
		{
			if (this.Teamers.ContainsKey(tid) || this.GetTeamerConfig(tid, 1) == null)
			{
				return;
			}
			this.Teamers[tid] = new TeamerData { Tid = tid };
			Game.RedPointMgr.AddRedPoint(ERedPointType.Teammate, tid);
		}

		public void OpenAllTeamer()
		{
			foreach (int tid in this.GetTeamerTids())
			{
				this.OnAddTeamer(tid);
			}
		}

		// 0 done, -1 not owned, -2 injured, -3 slot taken or out of range.
		public int OnSelectTeamer(int index, int tid)
		{
			TeamerData data = this.GetTeamerDataByTid(tid);
			if (data == null)
			{
				return -1;
			}
			if (data.RecoverTime > TimeHelper.UnbiasedTimeNowSeconds())
			{
				return -2;
			}
			if (index < 0 || index >= SlotCount || this.Slots[index] != null)
			{
				return -3;
			}
			this.OnUnSelectTeamer(data.SelectIndex);
			this.Slots[index] = data;
			data.SelectIndex = index;
			return 0;
		}

		public void OnUnSelectTeamer(int index)
		{
			TeamerData data = this.GetTeamerByIndex(index);
			if (data != null)
			{
				data.SelectIndex = -1;
				this.Slots[index] = null;
			}
		}

		// 0 done, -1 not owned, -2 top level, -3 not enough of the cost item (the ad-money offer shows, while teammate ads are left).
		public int OnLevelUp(int tid)
		{
			TeamerData data = this.GetTeamerDataByTid(tid);
			if (data == null)
			{
				return -1;
			}
			TeamerLevelConfig cur = this.GetTeamerConfig(tid, data.Level);
			if (cur == null || this.GetTeamerConfig(tid, data.Level + 1) == null)
			{
				return -2;
			}
			if (!Game.ItemManager.UseItemByCount(cur.itemId, cur.Count, "teamer level up"))
			{
				Game.AdvertisingRewardMgr.TryShowAdvertisingMoneyView(cur.itemId, AdvertisingRewardType.Teammate);
				return -3;
			}
			data.Level++;
			return 0;
		}

		// Ends an injury; with useGold it first spends gold (item 102) for the seconds left at CommonConfig.TeamerRecover each, rounded up. 0 done, -1 not injured, -2 gold short.
		public int TryClearTeamerRecoverTime(int tid, bool isAd, bool useGold, string reason)
		{
			TeamerData data = this.GetTeamerDataByTid(tid);
			long left = data == null ? 0 : data.RecoverTime - TimeHelper.UnbiasedTimeNowSeconds();
			if (left < 0 || data == null || data.RecoverTime <= 0)
			{
				return -1;
			}
			int cost = useGold ? (int)Math.Ceiling(left * Game.CommonConfig.TeamerRecover) : 0;
			if (!Game.ItemManager.UseItemByCount(ItemManager.GoldId, cost, reason))
			{
				return -2;
			}
			data.RecoverTime = 0;
			return 0;
		}
	}
}
