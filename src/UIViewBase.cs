using ETModel;
using UnityEngine;

namespace ETHotfix
{
	/// <summary>
	/// Base of the views that UIMgrComponent loads: Awake binds the loaded object and runs
	/// OnLoadingFinish at once; ShowView and CloseView run OnShow and OnClose,
	/// which hides the view.
	/// </summary>
	public class UIViewBase : Component
	{
		private bool disposing;

		public bool IsShow { get; private set; }

		public void Awake(UIInfo uiInfo, GameObject gameObject)
		{
			this.GameObject = gameObject;
			this.OnLoadingFinish();
		}

		public void ShowView()
		{
			this.GameObject.SetActive(true);
			this.IsShow = true;
			this.OnShow();
			this.ShowSound();
		}

		public void CloseView()
		{
			this.IsShow = false;
			this.OnClose();
		}

		protected virtual void OnLoadingFinish()
		{
		}

		protected virtual void OnShow()
		{
		}

		protected virtual void OnClose()
		{
			GameObjectUtility.SetActiveSafe(this.GameObject, false);
		}

		protected virtual void ShowSound()
		{
		}

		protected virtual void OnDispose()
		{
			this.Dispose();
		}

		public override void Dispose()
		{
			if (this.IsDisposed || this.disposing)
			{
				return;
			}

			this.disposing = true;
			this.IsShow = false;
			this.OnDispose();
			base.Dispose();
		}
	}
}
