/*
 * Base for update systems: Run casts the component to T and calls the subclass's Update.
 */
using System;

namespace ETHotfix
{
	public abstract class UpdateSystem<T> : IUpdateSystem
	{
		public Type Type()
		{
			return typeof(T);
		}

		public void Run(object o)
		{
			this.Update((T)o);
		}

		public abstract void Update(T self);
	}
}
