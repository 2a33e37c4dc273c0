/*
 * A yes/no dialog for leaving a task. Yes closes the dialog, deactivates it and opens the failure
 * view. No only closes and deactivates the dialog.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
	[ObjectSystem]
	public class UIExitTaskViewAwakeSystem : AwakeSystem<UIExitTaskView, UIInfo, GameObject>
	{
		public override void Awake(UIExitTaskView self, UIInfo info, GameObject gameObject)
		{
			self.Awake(info, gameObject);
		}
	}

	/// <summary>
	/// 退出任务
	/// </summary>
	[HideInHierarchy]
	public class UIExitTaskView : UIViewBase
	{
		private UIExitTaskViewBind _bind;

		protected override void OnLoadingFinish()
		{
			base.OnLoadingFinish();

			ReferenceCollector rc = GameObject.GetComponent<ReferenceCollector>();
			
			// The bind object is created once and kept, then re-initialized from the collector on
			// every load.
			if(_bind == null)
			{
				_bind = new UIExitTaskViewBind();
			}
			_bind.Init(rc);

			_bind.YesBtn.onClick.Add(OnYesBtn);
			_bind.NoBtn.onClick.Add(OnNoBtn);
		}

		protected override void OnShow()
		{
			base.OnShow();
			this.Init();
		}

		protected override void OnClose()
		{
			base.OnClose();

			GameObject.SetActiveSafe(false);
		}

		private void Init()
		{
		}
		
		private void OnYesBtn()
		{
			Debug.Log("OnYesBtn");
			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
			// Deactivates the root directly after closing, in the same way OnClose does.
			this.GameObject.SetActive(false);

			Game.Scene.GetComponent<UIMgrComponent>().OnShowView<UIFailerView>();
		}

		private void OnNoBtn()
		{
			Debug.Log("OnNoBtn");
			Game.Scene.GetComponent<UIMgrComponent>().OnCloseView(this);
			this.GameObject.SetActive(false);
		}
	}
}
