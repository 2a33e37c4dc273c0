// Stand-in for the host's account, sign-in and achievement data (no engine, no server here): level and exp by the AccountUpgradeConfig rows, sign-in days, achievement states.
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	// Account bonus multipliers; 1 is no bonus.
	public class AddNData
	{
		public float MoneyAddN = 1, CritAddN = 1, ExpAddN = 1, AttackAddN = 1, HpAddN = 1, DefendAddN = 1;
	}

	public class AccountMgr
	{
		public int Level = 1;
		public float Exp;
		public AddNData AddNData = new AddNData();

		public int GetLevel() => this.Level;
		public float GetExp() => this.Exp;
		public AddNData GetAddNData() => this.AddNData;
		public AccountUpgradeConfig GetConfig() => Rows.Get<AccountUpgradeConfig>(this.Level);
		public int GetLevelMaxExp() => this.GetConfig()?.Exp ?? 0;
		public float GetExpPercent() => this.GetLevelMaxExp() > 0 ? Math.Min(1f, this.Exp / this.GetLevelMaxExp()) : 0;

		// Row L's Exp takes level L to L + 1, while row L + 1 exists; each level reached gives its row's rewards, and the host then shows the level-up view.
		public void AddExp(float exp)
		{
			this.Exp += exp;
			bool up = false;
			for (AccountUpgradeConfig cur = this.GetConfig(); cur != null && cur.Exp > 0 && this.Exp >= cur.Exp && Rows.Get<AccountUpgradeConfig>(this.Level + 1) != null; cur = this.GetConfig())
			{
				this.Exp -= cur.Exp;
				this.Level++;
				up = true;
				AccountUpgradeConfig next = this.GetConfig();
				for (int i = 0; next.LevelRewardIDs != null && i < next.LevelRewardIDs.Length; i++)
				{
					Game.ItemManager.AddItem(next.LevelRewardIDs[i], next.Counts != null && i < next.Counts.Length ? next.Counts[i] : 1, false, "account level up");
				}
			}
			if (up)
			{
				Game.Hotfix.ShowViewData?.Invoke(HotfixUIType.UIAccountUpgradeView);
			}
		}
	}

	// Sign-in days follow the SigninConfig rows' NextId chain from the first row; one day can be claimed per calendar day.
	public class SignInMgr
	{
		public int CurTid, GroupStart;
		public int LastDay = -1;

		public int GetCurSinginTid()
		{
			if (this.CurTid == 0)
			{
				this.CurTid = this.GroupStart = (int)(Rows.All<SigninConfig>().FirstOrDefault()?.Id ?? 0);
			}
			return this.CurTid;
		}

		public int[] GetSigninConfigsGroup()
		{
			int cur = this.GetCurSinginTid();
			List<int> group = this.Chain(this.GroupStart);
			if (!group.Contains(cur))
			{
				this.GroupStart = cur;
				group = this.Chain(cur);
			}
			return group.ToArray();
		}

		public bool CheckSignin() => this.GetCurSinginTid() != 0 && this.LastDay != Rows.Today;

		// 0 done (the day's rewards given), -1 already signed in today or no days.
		public int OnSignin()
		{
			if (!this.CheckSignin())
			{
				return -1;
			}
			SigninConfig config = Rows.Get<SigninConfig>(this.CurTid);
			for (int i = 0; config?.RewardIDs != null && i < config.RewardIDs.Length; i++)
			{
				Game.ItemManager.AddItem(config.RewardIDs[i], config.Counts != null && i < config.Counts.Length ? config.Counts[i] : 1, false, "sign in");
			}
			this.LastDay = Rows.Today;
			this.CurTid = config != null && config.NextId != 0 && Rows.Get<SigninConfig>(config.NextId) != null ? config.NextId : this.GroupStart;
			return 0;
		}

		private List<int> Chain(int start)
		{
			var list = new List<int>();
			for (SigninConfig c = Rows.Get<SigninConfig>(start); c != null && !list.Contains((int)c.Id); c = c.NextId == 0 ? null : Rows.Get<SigninConfig>(c.NextId))
			{
				list.Add((int)c.Id);
			}
			return list;
		}
	}

	public class AchievementStateData
	{
		public int Tid;
		public int State;
	}

	public class AchievementBase
	{
	}

	// Achievements reached (AchiFinished) and claimed (AchiGet); the host's battle tracking adds to Done.
	public class AchievementDataMgr
	{
		public readonly List<AchievementStateData> Done = new List<AchievementStateData>();

		public List<AchievementStateData> GetDoneAchievements() => this.Done;
		public bool CheckAchievemetnDone(int id) => this.Done.Any(d => d.Tid == id);

		public string GetAchievementDes(int id, bool isFinish)
		{
			AchievementConfig config = Rows.Get<AchievementConfig>(id);
			return config == null ? "" : string.Format(G.R(config.AchiDes ?? ""), config.Count);
		}

		// Gives the row's rewards once, when reached and not yet claimed.
		public void GetAchievementReward(int id)
		{
			AchievementStateData data = this.Done.FirstOrDefault(d => d.Tid == id && d.State == (int)AchievementState.AchiFinished);
			AchievementConfig config = Rows.Get<AchievementConfig>(id);
			if (data == null || config == null)
			{
				return;
			}
			data.State = (int)AchievementState.AchiGet;
			for (int i = 0; config.RewardTypeId != null && i < config.RewardTypeId.Length; i++)
			{
				Game.ItemManager.AddItem(config.RewardTypeId[i], config.RewardCount != null && i < config.RewardCount.Length ? config.RewardCount[i] : 1, false, "achievement");
			}
		}
	}
}
