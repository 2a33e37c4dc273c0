// Stand-in for the host's chapter and challenge progress (no engine, no server here): passed missions, unlocked chapters, done challenges (stars).
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class ChapterUnlockMgr
	{
		public readonly HashSet<int> Passed = new HashSet<int>();
		public int? LastUnlocked, SelectedChapter, SelectedMission;
		public int LastPassMissionId;

		// The mission last switched to, until set.
		public int CurSelectedMission { get => this.SelectedMission ?? Game.MissionMgr.CurMissionId; set => this.SelectedMission = value; }
		public int CurSelectedChapter { get => this.SelectedChapter ?? Rows.Get<MissionConfig>(this.CurSelectedMission)?.chapterId ?? this.Last; set => this.SelectedChapter = value; }

		// The highest unlocked chapter; chapter ids run on from the first row's.
		public int Last => this.LastUnlocked ?? (int)(Rows.All<ChapterConfig>().Select(c => c.Id).DefaultIfEmpty(0).Min());

		public bool ChapterIsUnlock(int chapterId) => chapterId <= this.Last && Rows.Get<ChapterConfig>(chapterId) != null;
		public bool CheckMissionPass(int missionId) => this.Passed.Contains(missionId);
		public bool CheckPassChapterMissions(int chapterId) => (Rows.Get<ChapterConfig>(chapterId)?.MissionIds ?? Array.Empty<int>()).All(this.Passed.Contains);
		public bool CheckIsNearLockChapterId(int chapterId) => chapterId == this.Last + 1;
		public void SetLastPassMissionId(int missionId) => this.LastPassMissionId = missionId;

		// Open to play: passed, or the first of its chapter, or the one after a passed mission of its chapter.
		public bool IsPassedMission(int missionId)
		{
			int[] ids = Rows.Get<ChapterConfig>(Rows.Get<MissionConfig>(missionId)?.chapterId ?? -1)?.MissionIds ?? Array.Empty<int>();
			int i = Array.IndexOf(ids, missionId);
			return this.Passed.Contains(missionId) || i == 0 || (i > 0 && this.Passed.Contains(ids[i - 1]));
		}

		public bool CanEnterMission(int missionId) => this.ChapterIsUnlock(Rows.Get<MissionConfig>(missionId)?.chapterId ?? -1) && this.IsPassedMission(missionId);

		public void PassMission(int missionId)
		{
			this.Passed.Add(missionId);
			this.LastPassMissionId = missionId;
		}

		// The next chapter can open: it is open in config, the last one's missions are all passed, and the account level and stars reach its needs.
		public bool CheckNewUnLock()
		{
			ChapterConfig next = Rows.Get<ChapterConfig>(this.Last + 1);
			return next != null && next.IsOpen == 1 && this.CheckPassChapterMissions(this.Last) && Game.AccountMgr.GetLevel() >= next.UnlockNeedLevel && Game.ChallengeDataMgr.GetStarCount() >= next.StarCount;
		}

		// The last mission of the last chapter was just passed, yet the next chapter cannot open.
		public bool CheckCantNewUnLock()
		{
			int[] ids = Rows.Get<ChapterConfig>(this.Last)?.MissionIds ?? Array.Empty<int>();
			return ids.Length > 0 && this.LastPassMissionId == ids[ids.Length - 1] && Rows.Get<ChapterConfig>(this.Last + 1) != null && !this.CheckNewUnLock();
		}

		public int GetUnlockLastChapterId() => this.CheckNewUnLock() ? this.Last + 1 : this.Last;

		public void UpdateUnLockChapterId()
		{
			if (this.CheckNewUnLock())
			{
				this.LastUnlocked = this.Last + 1;
			}
		}
	}

	public class ChallengeData
	{
		public readonly List<int> DoneChallengeIds = new List<int>();

		public bool CheckDoneByTid(int challengeId) => this.DoneChallengeIds.Contains(challengeId);
	}

	// One star per done challenge.
	public class ChallengeDataMgr
	{
		public readonly Dictionary<int, ChallengeData> Missions = new Dictionary<int, ChallengeData>();

		public int GetStarCount() => this.Missions.Values.Sum(m => m.DoneChallengeIds.Count);

		public ChallengeData GetMissionChallengeData(int missionId)
		{
			if (!this.Missions.TryGetValue(missionId, out ChallengeData data))
			{
				this.Missions[missionId] = data = new ChallengeData();
			}
			return data;
		}

		public void GMSetMissionChallengeData(int missionId)
		{
			ChallengeData data = this.GetMissionChallengeData(missionId);
			foreach (int id in Rows.Get<MissionConfig>(missionId)?.ChallengeIDs ?? Array.Empty<int>())
			{
				if (!data.DoneChallengeIds.Contains(id))
				{
					data.DoneChallengeIds.Add(id);
				}
			}
		}
	}
}
