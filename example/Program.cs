/*
 * Runs the hotfix game without the engine and prints what it shows. Host.Start closes the hotfix
 * game and resets the host, then rebuilds the UGUIRoot hierarchy with one child per UILayer. It
 * sets the data folder, starts the hotfix layer and asks it to load mission data. Host.Tick then
 * advances the clock, fires due timers and calls the hotfix Update and LateUpdate delegates once
 * per frame. Main starts, ticks ten frames, then prints the active views under each layer, the top
 * bar's texts, the active chapter tile names and the error count.
 */
using System;
using ETModel;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the host's part and no more: the UI root its scene holds, the data folder, the start,
	/// the mission scene's ready call, and the frame ticks.
	/// </summary>
	public static class Host
	{
		public static void Start(string resRoot)
		{
			// Closing the hotfix side and resetting the host first lets Start run again in one
			// process; Reset also empties Log.Errors, which Main counts at the end.
			ETHotfix.Game.Close();
			ETModel.Game.Reset();
			GameObject old = GameObject.Find("UGUIRoot");
			if (old != null)
			{
				UnityEngine.Object.Destroy(old);
			}

			GameObject root = new GameObject("UGUIRoot");
			root.AddComponent<ReferenceCollector>();
			GameObject camera = new GameObject("Camera3D");
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			camera.transform.SetParent(root.transform, false);
			new GameObject("Splash").transform.SetParent(root.transform, false);
			// The children are named by UILayer.ToString, the same name Main later passes to the
			// root's ReferenceCollector.
			foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
			{
				new GameObject(layer.ToString()).transform.SetParent(root.transform, false);
			}

			// Set before the hotfix layer starts, so loads made during Init.Start see it; it is
			// null when Main gets no argument.
			ResourcesComponent.ResRoot = resRoot;
			ETHotfix.Init.Start();
			ETModel.Game.CreatePlayer();
			ETModel.Game.Hotfix.LoadMissionData();
		}

		public static void Tick(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				// Time.time is advanced by hand, and TimerComponent compares it with each wait's
				// end time, so a wait finishes on the first tick that reaches it.
				Time.time += Time.deltaTime;
				// Timers fire before the hotfix Update, so code resumed by a finished wait has its
				// changes seen by the same frame's Update and LateUpdate.
				ETModel.Game.Scene.GetComponent<TimerComponent>().Update();
				ETModel.Game.Hotfix.Update();
				ETModel.Game.Hotfix.LateUpdate();
			}
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			// Ten frames give timed waits of up to ten frame lengths time to finish before the UI
			// is read.
			Host.Start(args.Length > 0 ? args[0] : null);
			Host.Tick(10);

			ReferenceCollector rc = GameObject.Find("UGUIRoot").GetComponent<ReferenceCollector>();
			foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
			{
				Console.Write(layer + ":");
				foreach (Transform view in rc.Get<GameObject>(layer.ToString()).transform)
				{
					// Only active views are printed, so a view that was opened and then hidden is
					// left out.
					if (view.gameObject.activeSelf)
					{
						Console.Write(" " + view.name);
					}
				}
				Console.WriteLine();
			}

			ETHotfix.UIViewBase top = ETHotfix.Game.Scene.GetComponent<ETHotfix.UIMgrComponent>().TryGetSingleView<ETHotfix.UIMainInterfaceTopView>();
			// The top bar is printed only when the UI manager has it open.
			if (top != null)
			{
				ReferenceCollector topRc = top.GameObject.GetComponent<ReferenceCollector>();
				foreach (string key in new[] { "LevelText", "MoneySum", "GoldSum" })
				{
					Console.WriteLine(key + ": " + topRc.Get<GameObject>(key).GetComponent<UnityEngine.UI.Text>().text);
				}
			}

			ETHotfix.UIViewBase main = ETHotfix.Game.Scene.GetComponent<ETHotfix.UIMgrComponent>().TryGetSingleView<ETHotfix.UIMainInterfaceView>();
			Console.Write("Chapter tiles:");
			foreach (Transform tile in main.GameObject.GetComponent<ReferenceCollector>().Get<GameObject>("Content").transform)
			{
				if (tile.gameObject.activeSelf)
				{
					Console.Write(" " + tile.GetComponent<ReferenceCollector>().Get<GameObject>("MapName").GetComponent<UnityEngine.UI.Text>().text);
				}
			}
			Console.WriteLine();
			// The count covers only this run, because Reset emptied the list at Start.
			Console.WriteLine(ETModel.Log.Errors.Count + " errors logged");
		}
	}
}
