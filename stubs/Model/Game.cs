// Stand-in for the host's Game root (no engine here): scene components, script-layer delegates, sound, mission state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ETModel
{
	public static partial class Game
	{
		public static Scene Scene { get; set; } = NewScene();
		public static Hotfix Hotfix { get; set; } = new Hotfix();
		public static SoundComponent Sound { get; set; } = new SoundComponent();
		public static SceneMgr SceneMgr { get; set; } = new SceneMgr();
		public static MissionMgr MissionMgr { get; set; } = new MissionMgr();
		public static MasterPlayer MasterPlayer { get; set; } = new MasterPlayer();
		public static GameState GameState { get; set; }

		private static Scene NewScene() => new Scene(new ResourcesComponent(), new TimerComponent(), new UIMgrComponent());

		// A fresh host, as at a new start: components, delegates, records, local storage, and the managers' part.
		public static void Reset()
		{
			Scene = NewScene();
			Hotfix = new Hotfix();
			Sound = new SoundComponent();
			SceneMgr = new SceneMgr();
			MissionMgr = new MissionMgr();
			MasterPlayer = new MasterPlayer();
			GameState = default;
			Log.Errors.Clear();
			UITipView.LastTip = UIMissionLockTipView.LastTip = null;
			AdMgr.Requests.Clear();
			LocalStorage.DeleteKeyAll();
			TimeHelper.Offset = ChariotLevelMgr.CdEndTime = 0;
			ResetManagers();
		}

		static partial void ResetManagers();
	}

	public enum GameState
	{
		Main,
		Battle,
	}

	public sealed class Scene
	{
		private readonly Dictionary<Type, object> components = new Dictionary<Type, object>();

		public Scene(params object[] list)
		{
			foreach (object c in list)
			{
				this.components[c.GetType()] = c;
			}
		}

		public T GetComponent<T>() where T : class => this.components.TryGetValue(typeof(T), out object c) ? (T)c : null;
	}

	public class Hotfix
	{
		public Action Update, LateUpdate, OnApplicationQuit, LoadMissionData, SwitchMissionData, AdCallBack, ClearAdCallBack;
		public Action<HotfixUIType> ShowViewData;
		public Action<HotfixUIType, object[]> ShowHotfixView;
		public Func<Transform> GuideSlotViewData;
		public Action<string, object> GameEventCenterSend;
		public Func<bool> CanBuyFreeBox;
	}

	public class SoundInfo
	{
		public float Volume;

		public SoundInfo(string path, float volume)
		{
			this.Volume = volume;
		}
	}

	public class SoundComponent
	{
		public long CurrentMusic;

		public void SetSoundConfig(Dictionary<long, SoundInfo> config)
		{
		}

		public void PlayUiAudioOneShot(long id)
		{
		}

		public void PlayEnvironmentMusic(long id)
		{
		}

		public void PlayMusic(long id, bool loop = true, float fadeTime = 0)
		{
			this.CurrentMusic = id;
		}
	}

	public class SceneMgr
	{
		// The mission scene already holding this mission outside battle has nothing to load.
		public void SwtichMission(int missionId)
		{
			if (missionId == Game.MissionMgr.CurMissionId && Game.GameState == GameState.Main)
			{
				return;
			}
			Game.MissionMgr.CurMissionId = missionId;
			Game.MissionMgr.InBattle = false;
			Game.GameState = GameState.Main;
			Game.Hotfix.SwitchMissionData?.Invoke();
		}
	}

	public class MissionMgr
	{
		private int? curMissionId;
		public bool InBattle;

		// The mission the mission scene holds: at a new start, the first chapter's first mission.
		public int CurMissionId
		{
			get => this.curMissionId ?? Rows.All<ETHotfix.ChapterConfig>().OrderBy(c => c.Id).FirstOrDefault()?.MissionIds.FirstOrDefault() ?? 0;
			set => this.curMissionId = value;
		}

		public MissionChallengeMgr MissionChallengeMgr { get; } = new MissionChallengeMgr();

		public void StartMission() => this.InBattle = true;

		public void PlayMissionMusic()
		{
			var config = ETHotfix.ConfigUtility.TryGet<ETHotfix.MissionConfig>(this.CurMissionId);
			if (config != null)
			{
				Game.Sound.PlayMusic(config.SoundId);
			}
		}
	}

	public class MissionChallengeMgr
	{
		public string GetChallengeDes(int challengeId) => ETHotfix.ConfigUtility.TryGet<ETHotfix.ChallengeConfig>(challengeId)?.ChallengeDes;
	}

	public class MasterPlayer
	{
		public BuffManager BuffManager { get; } = new BuffManager();
	}

	public class BuffManager
	{
		public void AddBuff(int buffId, object a, object b, object c)
		{
		}
	}
}
