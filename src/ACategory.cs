/*
 * Loads config tables from text assets into dictionaries of rows keyed by Id and answers lookups
 * on them. ACategory is the untyped face that ConfigComponent stores, and ACategory<T> does the
 * work for one row type T. BeginInit picks the mode: when GetMultipleTableId returns null it reads
 * one asset named after T into dict, otherwise it reads one asset per table id into
 * _multipleConfigs. The single-table accessors read dict and the multiple-table ones read
 * _multipleConfigs, so each set works only in the mode that filled its dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETHotfix
{
	public abstract class ACategory : Object
	{
		public abstract Type ConfigType { get; }
		
		public abstract IConfig GetOne();
		public abstract IConfig[] GetAll();

		public abstract IConfig TryGet(int type);
		
		public abstract IConfig TryGet(int multipleTableId, int type);

		public abstract IConfig[] GetAll(int multipleTableId);

		public abstract Dictionary<long, IConfig> GetConfigs();

		public abstract Dictionary<long, IConfig> GetConfigs(int multipleTableId);
	}

	public abstract class ACategory<T>: ACategory where T: IConfig
	{
		protected Dictionary<long, IConfig> dict; // 配置表中的索引对应一个配置

		// 此结构适用于多张表放在同一个类里
		protected Dictionary<int, Dictionary<long, IConfig>> _multipleConfigs;

		public override void BeginInit()
		{
            if (GetMultipleTableId() == null)
            {
                LoadConfig(typeof(T).Name,out dict);
            }
            else
            {
                InitMultipleConfig();
            }
		
		}
		/// <summary>
		/// Each non-empty line is one JSON row, and trimming also drops a trailing carriage return,
		/// so "{a}\r\n\r\n{b}" splits into "{a}\r", "\r" and "{b}" and yields two rows. A bad line,
		/// a null result (failing at obj.Id) or a repeated Id (Dictionary.Add throws) is logged
		/// with the line text and rethrown, which ends the whole load.
		/// </summary>
		public void LoadConfig(string bundleName, out Dictionary<long, IConfig> configs)
		{
		    configs = new Dictionary<long, IConfig>();
            string jsonTxt = ConfigHelper.GetText(bundleName);
            string [] lines = jsonTxt.Split(new []{"\n"},StringSplitOptions.None);
            foreach (var line in lines)
            {
                try
                {
                    string jsonLine = line.Trim();
                    if (jsonLine == "")
                    {
                        continue;
                    }
                    var obj = ConfigHelper.ToObject<T>(jsonLine) as IConfig;
                    configs.Add(obj.Id,obj);
                }
                catch(Exception e)
                {
                    UnityEngine.Debug.LogError("parser json fail: " + line + " " + e.ToString());
                    throw new Exception("parser json fail: " + line, e);
                }
            }
        }

		public override Type ConfigType { get { return typeof(T); } }

		// 初始化多配置表结构
		private void InitMultipleConfig()
		{
			_multipleConfigs = new Dictionary<int, Dictionary<long, IConfig>>();
			
			int[] multipleTableId = GetMultipleTableId();
			for (int i = 0; i < multipleTableId.Length; i++)
			{
				Dictionary<long, IConfig> configs;
				// For ids {1, 2} and a row type named X, the assets read are X_1 and X_2. A
				// repeated id makes the Add below throw.
				LoadConfig($"{typeof(T).Name}_{multipleTableId[i]}",out configs);
				_multipleConfigs.Add(multipleTableId[i], configs);
			}
		}

		/// <summary>
		/// 是否多表的结构
		/// </summary>
		/// <returns>有表的id是多张表的，返回多表categoryId</returns>
		protected virtual int[] GetMultipleTableId()
		{
			return null;
		}

		public override void EndInit()
		{
			
		}

		public override IConfig TryGet(int type)
		{
			IConfig t;
			// The int id widens to the long key, and a missing id gives null rather than an
			// exception.
			if (!this.dict.TryGetValue(type, out t))
			{
				return null;
			}
			return t;
		}

		public override IConfig TryGet(int multipleTableId, int type)
		{
			if (!_multipleConfigs.ContainsKey(multipleTableId))
			{
				return null;
			}
			
			if (!_multipleConfigs[multipleTableId].TryGetValue(type, out var t))
			{
				return null;
			}
			
			return t;
		}

		public override IConfig[] GetAll(int multipleTableId)
		{
			if (!_multipleConfigs.ContainsKey(multipleTableId))
			{
				return null;
			}
			
			// Builds a new array on each call, in dictionary order.
			return _multipleConfigs[multipleTableId].Values.ToArray();
		}

		public override IConfig[] GetAll()
		{
			return dict.Values.ToArray();
		}

		// 直接返回第一个
		public override IConfig GetOne()
		{
			// Throws InvalidOperationException when the table has no rows.
			return dict.Values.First();
		}

		public override Dictionary<long,IConfig> GetConfigs()
		{
			// Returns the stored dictionary itself, so any change a caller makes is seen by every
			// later lookup.
			return dict;
		}

		public override Dictionary<long, IConfig> GetConfigs(int multipleTableId)
		{
			if (!_multipleConfigs.ContainsKey(multipleTableId))
			{
				return null;
			}
			return _multipleConfigs[multipleTableId];
		}
	}
}
