/*
 * Each child is created through ComponentFactory, so it is registered and awoken. All children are
 * disposed before the entity itself.
 */
using System;
using System.Collections.Generic;

namespace ETHotfix
{
	/// <summary>
	/// A component that holds other components, one per type.
	/// </summary>
	public class Entity : Component
	{
		private readonly Dictionary<Type, Component> components = new Dictionary<Type, Component>();

		public K AddComponent<K>() where K : Component, new()
		{
			K component = ComponentFactory.Create<K>();
			// A second AddComponent for the same type throws ArgumentException from
			// Dictionary.Add.
			this.components.Add(typeof(K), component);
			return component;
		}

		public K GetComponent<K>() where K : Component
		{
			Component component;
			this.components.TryGetValue(typeof(K), out component);
			// Gives null when no component of type K was added.
			return component as K;
		}

		public override void Dispose()
		{
			// Returns early once disposed, so children are not disposed a second time.
			if (this.IsDisposed)
			{
				return;
			}

			foreach (Component component in this.components.Values)
			{
				component.Dispose();
			}
			this.components.Clear();
			base.Dispose();
		}
	}
}
