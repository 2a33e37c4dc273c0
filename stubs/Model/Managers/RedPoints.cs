// Stand-in for the host's red dots (no engine here): flags and item ids per ERedPointType, the derived ones worked out again on UpdateRedPointState.
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class RedPointMgr
	{
		public readonly Dictionary<ERedPointType, bool> Flags = new Dictionary<ERedPointType, bool>();
		// New items (a teammate or gun just got), until the view clears them.
		public readonly Dictionary<ERedPointType, List<int>> ItemIds = new Dictionary<ERedPointType, List<int>>();
		// Owned items that can level up now.
		public readonly Dictionary<ERedPointType, List<int>> LevelUpIds = new Dictionary<ERedPointType, List<int>>();

		private static List<int> Of(Dictionary<ERedPointType, List<int>> d, ERedPointType type) => d.TryGetValue(type, out List<int> l) ? l : d[type] = new List<int>();

		public void AddRedPoint(ERedPointType type, int id)
		{
			if (!Of(this.ItemIds, type).Contains(id))
			{
				Of(this.ItemIds, type).Add(id);
			}
		}

		public bool CheckRedPoint(ERedPointType type) => (this.Flags.TryGetValue(type, out bool on) && on) || Of(this.ItemIds, type).Count > 0;
		public bool CheckRedPointByItemId(ERedPointType type, int id) => Of(this.ItemIds, type).Contains(id);
		public bool CheckRedPointItemLevelUp(ERedPointType type) => Of(this.LevelUpIds, type).Count > 0;
		public bool CheckRedPointLevelUpByItemId(ERedPointType type, int id) => Of(this.LevelUpIds, type).Contains(id);
		public List<int> GetRedPointItemIds(ERedPointType type) => Of(this.ItemIds, type);
		public void UpdateFreeBox() => this.Flags[ERedPointType.Box] = Game.Hotfix.CanBuyFreeBox?.Invoke() ?? false;

		public bool CheckGunRedPointByGunType(ShowGunType type) =>
			Of(this.ItemIds, ERedPointType.GunStore).Concat(Of(this.LevelUpIds, ERedPointType.Weapon)).Any(id => GunCultivateMgr.TypeOf(id) == type);

		public void ClearRedPointState(ERedPointType type)
		{
			this.Flags[type] = false;
			Of(this.ItemIds, type).Clear();
		}

		public void UpdateRedPointState()
		{
			this.Flags[ERedPointType.SignIn] = Game.SignInMgr.CheckSignin();
			this.Flags[ERedPointType.Achievement] = Game.AchievementDataMgr.Done.Any(d => d.State == (int)AchievementState.AchiFinished);
			this.Flags[ERedPointType.CharacterUpgrade] = Game.CharacterDataMgr.CanLevelUp();
			this.UpdateFreeBox();
			this.LevelUpIds[ERedPointType.Weapon] = Game.GunCultivateMgr.Guns.Where(Game.GunCultivateMgr.CanLevelUp).Select(g => g.GunTid).Distinct().ToList();
			this.LevelUpIds[ERedPointType.Teammate] = Game.TeamerMgr.Teamers.Values.Where(t =>
			{
				TeamerLevelConfig cur = Game.TeamerMgr.GetTeamerConfig(t.Tid, t.Level);
				return cur != null && Game.TeamerMgr.GetTeamerConfig(t.Tid, t.Level + 1) != null && Game.ItemManager.HasEnoughItemCount(cur.itemId, cur.Count);
			}).Select(t => t.Tid).ToList();
		}
	}
}
