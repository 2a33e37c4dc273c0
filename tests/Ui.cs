using System.Linq;
using ETHotfix;
using ETModel;
using UnityEngine;

namespace Tests
{
	/// <summary>
	/// Drives the program as its user does: start through the example's host part, find a view's
	/// objects by their ReferenceCollector keys, press buttons, read texts.
	/// </summary>
	public static class Ui
	{
		public static ETHotfix.UIMgrComponent Mgr => ETHotfix.Game.Scene.GetComponent<ETHotfix.UIMgrComponent>();

		public static void Start()
		{
			Example.Host.Start(null);
		}

		public static T View<T>() where T : UIViewBase
		{
			return (T)Mgr.TryGetSingleView<T>();
		}

		/// <summary>
		/// The newest live view of type T: Resident views are loaded anew on each show.
		/// </summary>
		public static T Latest<T>() where T : UIViewBase
		{
			ETHotfix.Component[] views = ComponentFactory.GetComponents(typeof(T));
			return views.Length == 0 ? null : (T)views[views.Length - 1];
		}

		public static GameObject Find(UIViewBase view, string key)
		{
			return Find(view.GameObject, key);
		}

		public static GameObject Find(GameObject parent, string key)
		{
			return parent.GetComponent<ReferenceCollector>().Get<GameObject>(key);
		}

		public static void Press(GameObject button)
		{
			button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		}

		public static void Press(UIViewBase view, string key)
		{
			Press(Find(view, key));
		}

		public static void Press(GameObject parent, string key)
		{
			Press(Find(parent, key));
		}

		public static string Text(UIViewBase view, string key)
		{
			return Text(view.GameObject, key);
		}

		public static string Text(GameObject parent, string key)
		{
			return Find(parent, key).GetComponent<UnityEngine.UI.Text>().text;
		}

		public static bool On(UIViewBase view, string key) => On(view.GameObject, key);

		public static bool On(GameObject parent, string key) => Find(parent, key).activeSelf;

		/// <summary>
		/// The active children of the object under key, in order.
		/// </summary>
		public static GameObject[] Children(UIViewBase view, string key) => Children(Find(view, key));

		public static GameObject[] Children(GameObject parent) =>
			parent.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

		/// <summary>
		/// The store's daily deal card of that name.
		/// </summary>
		public static GameObject Deal(string name) =>
			Find(View<UIStoreView>(), "DailyContent").transform.Cast<Transform>().Select(t => t.gameObject).Single(g => Text(g, "NameText") == name);
	}
}
