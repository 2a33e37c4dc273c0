/*
 * The constructor scans this assembly by reflection for non-abstract classes that carry either
 * ObjectSystem attribute and creates each through its parameterless constructor. Awake systems are
 * kept in a list per component type, because one type can have awake systems with different
 * arguments. Update and LateUpdate keep one system per type. ComponentFactory adds every created
 * component to the live list, and Update and LateUpdate walk that list each frame. Systems are
 * matched by the component's exact runtime type, not by its base types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ETHotfix
{
	/// <summary>
	/// Finds the classes marked [ObjectSystem] (or the host's [ETModel.ObjectSystem]) and runs their
	/// Awake, Update and LateUpdate systems on the live components of the handled type.
	/// </summary>
	public sealed class EventSystem
	{
		private readonly Dictionary<Type, List<object>> awakeSystems = new Dictionary<Type, List<object>>();
		private readonly Dictionary<Type, IUpdateSystem> updateSystems = new Dictionary<Type, IUpdateSystem>();
		private readonly Dictionary<Type, ILateUpdateSystem> lateUpdateSystems = new Dictionary<Type, ILateUpdateSystem>();
		/// <summary>
		/// Live components in creation order; Update and LateUpdate visit them in this order.
		/// </summary>
		private readonly List<Component> components = new List<Component>();

		public EventSystem()
		{
			foreach (Type type in typeof(EventSystem).Assembly.GetTypes())
			{
				if (type.IsAbstract || (type.GetCustomAttribute<ObjectSystemAttribute>() == null && type.GetCustomAttribute<ETModel.ObjectSystemAttribute>() == null))
				{
					continue;
				}

				object system = Activator.CreateInstance(type);
				if (system is IAwakeSystem awakeSystem)
				{
					if (!this.awakeSystems.TryGetValue(awakeSystem.Type(), out List<object> list))
					{
						// A type may have several awake systems, for example one with no arguments
						// and one taking (UIInfo, GameObject).
						this.awakeSystems[awakeSystem.Type()] = list = new List<object>();
					}
					list.Add(system);
				}
				if (system is IUpdateSystem updateSystem)
				{
					// A later update system for the same type replaces the earlier one, in the
					// order GetTypes returns them.
					this.updateSystems[updateSystem.Type()] = updateSystem;
				}
				if (system is ILateUpdateSystem lateUpdateSystem)
				{
					this.lateUpdateSystems[lateUpdateSystem.Type()] = lateUpdateSystem;
				}
			}
		}

		public void Add(Component component)
		{
			this.components.Add(component);
		}

		public void Remove(Component component)
		{
			this.components.Remove(component);
		}

		public Component[] GetComponents(Type type)
		{
			// Matches subclasses too, unlike the system lookups, which use the exact type.
			return this.components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		private IEnumerable<object> GetAwakeSystems(Component component)
		{
			List<object> list;
			this.awakeSystems.TryGetValue(component.GetType(), out list);
			// A type with no awake systems yields an empty list, so Awake does nothing for it.
			return list ?? new List<object>();
		}

		public void Awake(Component component)
		{
			// The as cast skips systems whose IAwake interface does not match the argument list.
			foreach (object system in this.GetAwakeSystems(component))
			{
				(system as IAwake)?.Run(component);
			}
		}

		public void Awake<A>(Component component, A a)
		{
			foreach (object system in this.GetAwakeSystems(component))
			{
				(system as IAwake<A>)?.Run(component, a);
			}
		}

		public void Awake<A, B>(Component component, A a, B b)
		{
			foreach (object system in this.GetAwakeSystems(component))
			{
				(system as IAwake<A, B>)?.Run(component, a, b);
			}
		}

		public void Update()
		{
			// Iterates a copy, so systems may add or remove components. Components created during
			// this pass wait for the next call, and ones disposed mid-pass are skipped by the
			// IsDisposed check.
			foreach (Component component in this.components.ToArray())
			{
				if (!component.IsDisposed && this.updateSystems.TryGetValue(component.GetType(), out IUpdateSystem system))
				{
					system.Run(component);
				}
			}
		}

		public void LateUpdate()
		{
			foreach (Component component in this.components.ToArray())
			{
				if (!component.IsDisposed && this.lateUpdateSystems.TryGetValue(component.GetType(), out ILateUpdateSystem system))
				{
					system.Run(component);
				}
			}
		}
	}
}
