/*
 * Builds and serves the registry of config categories. The two system classes forward Awake and
 * Load to the component. Load scans this assembly for concrete ACategory types that carry either
 * ConfigAttribute, creates each one, runs BeginInit and then EndInit, and files it under
 * ConfigType. Every getter looks up that row type and forwards to the category's matching method.
 */
using System;
using System.Collections.Generic;

namespace ETHotfix
{
	// 配置表管理器
	[ObjectSystem]
	public class ConfigComponentAwakeSystem : AwakeSystem<ConfigComponent>
	{
		public override void Awake(ConfigComponent self)
		{
			self.Awake();
		}
	}

	[ObjectSystem]
	public class ConfigComponentLoadSystem : LoadSystem<ConfigComponent>
	{
		public override void Load(ConfigComponent self)
		{
			self.Load();
		}
	}
}

namespace ETHotfix
{
	/// <summary>
	/// Holds every config category, keyed by its row type. Load reads them all again.
	/// </summary>
	public class ConfigComponent : Component
	{
		private Dictionary<Type, ACategory> allConfig = new Dictionary<Type, ACategory>();

		public void Awake()
		{
			this.Load();
		}

		public void Load()
		{
			// Clearing first means a category that throws in BeginInit ends the loop and leaves
			// only the categories added before it.
			this.allConfig.Clear();
			foreach (Type type in typeof(ConfigComponent).Assembly.GetTypes())
			{
				if (type.IsAbstract || !typeof(ACategory).IsAssignableFrom(type)
				    || (!Attribute.IsDefined(type, typeof(ConfigAttribute)) && !Attribute.IsDefined(type, typeof(ETModel.ConfigAttribute))))
				{
					continue;
				}

				ACategory category = (ACategory)Activator.CreateInstance(type);
				category.BeginInit();
				category.EndInit();
				// This is an indexer assignment, so if two categories share a row type, the later
				// one wins.
				this.allConfig[category.ConfigType] = category;
			}
		}

		private ACategory GetCategory(Type type)
		{
			ACategory category;
			if (!this.allConfig.TryGetValue(type, out category))
			{
				// An unregistered type, including a category type passed in place of its row type,
				// throws instead of returning null.
				throw new Exception($"ConfigComponent has no category of {type.FullName}");
			}
			return category;
		}

		/// <summary>
		/// A missing id gives null, and T must be the row type.
		/// </summary>
		public IConfig TryGet<T>(int id)
		{
			return this.Get(typeof(T), id);
		}

		public IConfig Get(Type type, int id)
		{
			return this.GetCategory(type).TryGet(id);
		}

		public IConfig[] GetAll(Type type)
		{
			return this.GetCategory(type).GetAll();
		}

		public IConfig[] GetAll(Type type, int multipleTableId)
		{
			return this.GetCategory(type).GetAll(multipleTableId);
		}

		public Dictionary<long, IConfig> GetConfigs(Type type)
		{
			return this.GetCategory(type).GetConfigs();
		}

		public Dictionary<long, IConfig> GetConfigs(Type type, int multipleTableId)
		{
			return this.GetCategory(type).GetConfigs(multipleTableId);
		}
	}
}
