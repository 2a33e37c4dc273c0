// Stand-in for the host's player character data (no engine here): level and stats from the CreatureLevelConfig rows, equipped gun, team skill levels.
using System;
using System.Collections.Generic;
using System.Linq;
using ETHotfix;

namespace ETModel
{
	public class CharacterData
	{
		public float Hp, Attack, Crit, Defence, Cure, Physique;

		public float this[EAttributeType type] => type switch
		{
			EAttributeType.Hp => this.Hp,
			EAttributeType.Attack => this.Attack,
			EAttributeType.Crit => this.Crit,
			EAttributeType.Defence => this.Defence,
			EAttributeType.Cure => this.Cure,
			EAttributeType.Physique => this.Physique,
			_ => 0,
		};
	}

	public class EquipData
	{
		private int mainGunId;

		// Until set, the main weapon of the player's CreatureConfig row.
		public int MainGunId { get => this.mainGunId != 0 ? this.mainGunId : Rows.Get<CreatureConfig>(Game.CreatureData.TableId)?.MainWeaponID ?? 0; set => this.mainGunId = value; }
	}

	public class CreatureData
	{
		private int tableId;

		// Until set, the creature of the first CreatureLevelConfig row.
		public int TableId { get => this.tableId != 0 ? this.tableId : Rows.All<CreatureLevelConfig>().FirstOrDefault()?.CreatureID ?? 0; set => this.tableId = value; }
		public EquipData EquipData { get; } = new EquipData();

		public void SetGunId(int gunId, bool save) => this.EquipData.MainGunId = gunId;
	}

	public class CharacterDataMgr
	{
		public int Level = 1;
		public int GunId;
		public CharacterData Old;
		// The attributes drawn at the last level-up: AddPoint draws, Probability[i] weighing attribute i + 1 (0 = none).
		public int[] LevelDataType = Array.Empty<int>();
		public Random Random = new Random(1);

		public int GetCharacterLevel() => this.Level;
		public CreatureLevelConfig GetConfigByLevel(int level) => Rows.All<CreatureLevelConfig>().FirstOrDefault(c => c.Level == level && c.CreatureID == Game.CreatureData.TableId);
		public CreatureLevelConfig GetCurConfig() => this.GetConfigByLevel(this.Level);
		public CharacterData GetOldCharacterData() => this.Old;
		public int GetGunId() => this.GunId != 0 ? this.GunId : Game.CreatureData.EquipData.MainGunId;
		public void SetGunId(int gunId) => this.GunId = gunId;
		public string GetPropertyName(EAttributeType type) => type switch
		{
			EAttributeType.Hp => "生命",
			EAttributeType.Attack => "攻击",
			EAttributeType.Crit => "暴击",
			EAttributeType.Defence => "防御",
			EAttributeType.Cure => "恢复",
			EAttributeType.Physique => "体质",
			_ => "",
		};

		public CharacterData GetCharacterData()
		{
			CreatureLevelConfig c = this.GetCurConfig();
			return c == null ? null : new CharacterData { Hp = c.BaseHp, Attack = c.Attack, Crit = c.Crit, Defence = c.Defence, Cure = c.Cure, Physique = c.Physique };
		}

		// Crit and Physique are fractions, shown as whole percentages.
		public string GetDataShow(EAttributeType type)
		{
			float v = this.GetCharacterData()?[type] ?? 0;
			return type == EAttributeType.Crit || type == EAttributeType.Physique ? $"{(int)Math.Floor(v * 100)}%" : v.ToString();
		}

		// How much the last level-up raised the attribute.
		public float GetPropertyAddition(EAttributeType type) => this.Old == null ? 0 : (this.GetCharacterData()?[type] ?? 0) - this.Old[type];

		public bool CanLevelUp()
		{
			CreatureLevelConfig cur = this.GetCurConfig(), next = this.GetConfigByLevel(this.Level + 1);
			return cur != null && next != null && Game.AccountMgr.GetLevel() >= next.LimitAccountLevel && Game.ItemManager.HasEnoughItemCount(cur.itemId, cur.Count);
		}

		// Spends the current row's cost and raises the level; the callback runs only then.
		public void LevelUp(Action onDone)
		{
			CreatureLevelConfig cur = this.GetCurConfig();
			if (!this.CanLevelUp() || !Game.ItemManager.UseItemByCount(cur.itemId, cur.Count, "character level up"))
			{
				return;
			}
			this.Old = this.GetCharacterData();
			this.Level++;
			this.Draw();
			onDone?.Invoke();
		}

		// Draws again after a watched ad (the host's AdCallBack).
		public void ResetUpData(Action onDone)
		{
			AdMgr.ClearAdsCallBack();
			ETHotfix.Game.OnAdCallBack = () =>
			{
				this.Draw();
				onDone?.Invoke();
			};
			AdMgr.RewardShow("ResetUpData", "ResetUpData", 0, "character");
		}

		private void Draw()
		{
			CreatureLevelConfig c = this.GetCurConfig();
			this.LevelDataType = Enumerable.Range(0, Math.Max(0, c?.AddPoint ?? 0)).Select(_ => Rows.Draw(this.Random, c.Probability) + 1).ToArray();
		}
	}

	// Team skills: a TeamSkillConfig table per skill id, one row per level.
	public class TeamSkillMgr
	{
		public readonly Dictionary<int, int> Levels = new Dictionary<int, int>();

		public static TeamSkillConfig Row(int skillId, int level) => ConfigUtility.GetConfigs<TeamSkillConfig>(skillId) is Dictionary<long, IConfig> d && d.TryGetValue(level, out IConfig c) ? c as TeamSkillConfig : null;
		public int GetLevel(int id) => this.Levels.TryGetValue(id, out int level) ? level : 1;
		public TeamSkillConfig GetLevelConfig(int id, int level) => Row(id, level);
		public TeamSkillsConfig GetConfig(int id) => Rows.Get<TeamSkillsConfig>(id);

		// Unlocked by a CreatureLevelConfig row of the player at or below the character level.
		public bool IsUnLock(int id) => Rows.All<CreatureLevelConfig>().Any(c => c.CreatureID == Game.CreatureData.TableId && c.Level <= Game.CharacterDataMgr.Level && (c.TeamSkillId ?? Array.Empty<int>()).Contains(id));

		public string GetDesc(int id)
		{
			float v = this.GetLevelConfig(id, this.GetLevel(id))?.Value ?? 0;
			return string.Format(G.R(this.GetConfig(id)?.Desc ?? ""), v < 1f ? string.Format("{0:P0}", v) : v.ToString());
		}

		// 0 done, -1 locked or character level too low, -2 top level, -3 not enough of the cost item.
		public int LevelUp(int id)
		{
			TeamSkillConfig cur = this.GetLevelConfig(id, this.GetLevel(id)), next = this.GetLevelConfig(id, this.GetLevel(id) + 1);
			if (!this.IsUnLock(id))
			{
				return -1;
			}
			if (cur == null || next == null)
			{
				return -2;
			}
			if (Game.CharacterDataMgr.Level < next.LimitCharacterLevel)
			{
				return -1;
			}
			if (!Game.ItemManager.UseItemByCount(cur.ItemId, cur.Count, "team skill level up"))
			{
				return -3;
			}
			this.Levels[id] = this.GetLevel(id) + 1;
			return 0;
		}
	}
}
