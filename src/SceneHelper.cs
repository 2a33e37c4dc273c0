using ETModel;

namespace ETHotfix
{
	/// <summary>
	/// Scene changes: the host loads the scene and, when it is ready, calls back into
	/// BackMainCity (mission data loaded) or SwitchMission.
	/// </summary>
	public static class SceneHelper
	{
		public static ETVoid LoadSceneAsync(string sceneName, ESceneType sceneType)
		{
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			return default(ETVoid);
		}

		/// <summary>
		/// Opens the main interface with its top bar and hides the splash.
		/// </summary>
		public static void BackMainCity()
		{
			ETModel.Game.GameState = GameState.Main;
			UIMgrComponent uiMgr = Game.Scene.GetComponent<UIMgrComponent>();
			uiMgr.OnShowView<UIMainInterfaceTopView>(top =>
			{
				uiMgr.OnShowView<UIMainInterfaceView>(main => main.ShowMainInterfaceTopView(top));
			});
			uiMgr.OnHideSplash();
		}

		public static void SwitchMission()
		{
			BackMainCity();
		}
	}
}
