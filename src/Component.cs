using UnityEngine;

namespace ETHotfix
{
	/// <summary>
	/// A part of an entity, created through ComponentFactory or Entity.AddComponent so that its
	/// systems run. Dispose destroys the GameObject it holds.
	/// </summary>
	public class Component : Object, IDisposable
	{
		private static long idGenerator;

		public long Id { get; set; }

		public long InstanceId { get; private set; }

		public bool IsFromPool { get; set; }

		public bool IsDisposed { get { return this.InstanceId == 0; } }

		public GameObject GameObject { get; set; }

		public Component()
		{
			this.InstanceId = ++idGenerator;
			this.Id = this.InstanceId;
		}

		public virtual void Dispose()
		{
			if (this.IsDisposed)
			{
				return;
			}

			Game.EventSystem.Remove(this);
			this.InstanceId = 0;
			if (this.GameObject != null)
			{
				UnityEngine.Object.Destroy(this.GameObject);
				this.GameObject = null;
			}
		}
	}
}
