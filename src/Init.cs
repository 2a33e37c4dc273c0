/*
 * Starts the hotfix layer. Start wires the update, quit and mission callbacks into
 * ETModel.Game.Hotfix and adds the UI, config and event components. It then sets up effects, sound
 * and icons, starts loading the mission scene, and hands the remaining callbacks to the model
 * layer. An exception anywhere in that sequence is logged and skips every step after it.
 */
using System;
using ETModel;
using UnityEngine;

namespace ETHotfix
{
	public static class Init
	{
		private static Resolution OrgResolution;
		
		public static void Start()
		{
			// This check only logs, and startup continues either way.
			if (!Define.IsILRuntime)
			{
				Log.Error("mono层是mono模式, 但是Hotfix层是ILRuntime模式");
			}

			try
			{
				ETModel.Game.Hotfix.Update = () => { Update(); };
				ETModel.Game.Hotfix.LateUpdate = () => { LateUpdate();  };
				ETModel.Game.Hotfix.OnApplicationQuit = () => { OnApplicationQuit(); };
				
				ETModel.Game.Hotfix.LoadMissionData = () => { SceneHelper.BackMainCity(); };
				ETModel.Game.Hotfix.SwitchMissionData = () => { SceneHelper.SwitchMission(); };
				
				Game.Scene.AddComponent<UIMgrComponent>();
				// This must come before the sound setup below, which reads the SoundConfig table
				// through ConfigComponent.
				Game.Scene.AddComponent<ConfigComponent>();
				Game.Scene.AddComponent<GameEventCenter>();
				EffectFactory.Init();
				Game.Sound.SetSoundConfig(ConfigUtility.SoundConfig2SoundInfos());
				UIUtility.PreloadExternalIcon();

				// The scene load is not awaited, so the settings and callbacks below run before it
				// finishes.
				EnterMission();
				

				// vSyncCount must be 0 for Unity to honour targetFrameRate.
				QualitySettings.vSyncCount = 0;
				Application.targetFrameRate = 60;
				// This runs last because it reads GameEventCenter and StoreDataMgr.
				InitHotfix2ModelCallBack();
			}
			catch (Exception e)
			{
				Log.Error(e);
			}
		}

		private static void InitHotfix2ModelCallBack()
		{
			ETModel.Game.Hotfix.ShowViewData = uiType =>
			{
				Game.Scene.GetComponent<UIMgrComponent>().ModelShowView(uiType);
			};
			ETModel.Game.Hotfix.ShowHotfixView = (uiType, param) =>
			{
				Game.Scene.GetComponent<UIMgrComponent>().ModelShowView(uiType, param);
			};
			ETModel.Game.Hotfix.GuideSlotViewData = () => Game.Scene.GetComponent<UIMgrComponent>().GuideFindSlot();
			// Clearing the handler after invoking it makes each ad callback fire at most once.
			ETModel.Game.Hotfix.AdCallBack = () =>
			{
				Game.OnAdCallBack?.Invoke();
				Game.OnAdCallBack = null;
			};
			ETModel.Game.Hotfix.ClearAdCallBack = () => { Game.OnAdCallBack = null; };
			ETModel.Game.Hotfix.GameEventCenterSend = Game.Scene.GetComponent<GameEventCenter>().Send;
			ETModel.Game.Hotfix.CanBuyFreeBox = Game.StoreDataMgr.CanBuyFreeBox;
		}

		private static async void EnterMission()
		{
			//加载战斗场景
			SceneHelper.LoadSceneAsync("mission", ESceneType.Mission).Coroutine();
		}

		/// <summary>
		/// Exceptions are logged so that one failing frame does not stop later updates.
		/// </summary>
		public static void Update()
		{
			try
			{
				Game.EventSystem.Update();
			}
			catch (Exception e)
			{
				Log.Error(e);
			}
		}


		public static void LateUpdate()
		{
			try
			{
				Game.EventSystem.LateUpdate();
			}
			catch (Exception e)
			{
				Log.Error(e);
			}
		}

		public static void OnApplicationQuit()
		{
			Game.Close();
		}
		
		private static void SetResolutions()
		{
			var defaultHeight = Screen.height;
			var height = 750;
			// Keeps the aspect ratio at a fixed height of 750. For example, 1920x1080 gives
			// 750*1920/1080 = 1333 with integer division.
			var width = (height * Screen.currentResolution.width / Screen.currentResolution.height);
			if (Screen.currentResolution.width != width || Screen.currentResolution.height != height)
			{
				if (OrgResolution.width == 0 && OrgResolution.height == 0)
					OrgResolution = Screen.currentResolution;
				Screen.SetResolution(width, height, true);
				Log.Debug($"SetResolution: {width}x{height} dpi:{Screen.dpi}" + "DefaultScreenHeight:" + defaultHeight);
				Log.Debug($"Screen: {Screen.width}x{Screen.height} dpi:{Screen.dpi}");
			}
		}
	}
}
