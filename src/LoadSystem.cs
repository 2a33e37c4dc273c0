/*
 * Base for load systems: Run casts the object to T and calls the subclass's Load.
 */
using System;

namespace ETHotfix
{
	public abstract class LoadSystem<T> : ILoadSystem
	{
		public Type Type()
		{
			return typeof(T);
		}

		public void Run(object o)
		{
			this.Load((T)o);
		}

		public abstract void Load(T self);
	}
}
