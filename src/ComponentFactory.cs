/*
 * Every create path registers the component with the EventSystem before awaking it. An Awake
 * system therefore finds the component already listed, and the component takes part in Update from
 * then on.
 */
using System;

namespace ETHotfix
{
	/// <summary>
	/// Creates components, registers them with the EventSystem and runs their Awake systems.
	/// </summary>
	public static class ComponentFactory
	{
		private static T Register<T>(T component, bool fromPool) where T : Component
		{
			component.IsFromPool = fromPool;
			Game.EventSystem.Add(component);
			return component;
		}

		public static T Create<T>() where T : Component, new()
		{
			T component = Register(new T(), false);
			Game.EventSystem.Awake(component);
			return component;
		}

		public static T Create<T, A, B>(A a, B b, bool fromPool = false) where T : Component
		{
			// Activator is used because this overload has no new() constraint.
			T component = Register(Activator.CreateInstance<T>(), fromPool);
			Game.EventSystem.Awake(component, a, b);
			return component;
		}

		public static T CreateWithId<T, A>(long id, A a, bool fromPool = false) where T : Component, new()
		{
			T component = Register(new T(), fromPool);
			// The id is set after registration but before Awake, so Awake systems already see it.
			component.Id = id;
			Game.EventSystem.Awake(component, a);
			return component;
		}

		public static Component[] GetComponents(Type type)
		{
			return Game.EventSystem.GetComponents(type);
		}
	}
}
