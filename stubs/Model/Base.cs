// Stand-in for the host's small helpers (no engine here): log, defines, attributes, time, timer, local storage, colours, enums.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ETModel
{
	public static class Log
	{
		public static readonly List<string> Errors = new List<string>();

		public static void Debug(string msg) => Console.WriteLine("[debug] " + msg);
		public static void Warning(string msg) => Console.WriteLine("[warning] " + msg);
		public static void Error(Exception e) => Error(e.ToString());

		public static void Error(string msg)
		{
			Errors.Add(msg);
			Console.WriteLine("[error] " + msg);
		}
	}

	public static class Define
	{
		/// <summary>
		/// Always true in this stub, whereas ET gives true only in an ILRuntime build.
		/// </summary>
		public static bool IsILRuntime => true;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ObjectSystemAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ConfigAttribute : Attribute
	{
		public int Type { get; }

		public ConfigAttribute(int type) => this.Type = type;
	}

	public class Session
	{
	}

	public static class TimeHelper
	{
		public static long Offset;

		public static long UnbiasedTimeNow() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Offset;
		public static long UnbiasedTimeNowSeconds() => UnbiasedTimeNow() / 1000;
		public static DateTime ConvertStringToDateTime(string ms) => DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(ms)).LocalDateTime;
		public static bool CheckDateIsNew(DateTime now, DateTime last) => now.Date > last.Date;
	}

	public static class TimeManager
	{
		public static string GetStrBySecond(int seconds) => $"{seconds / 3600:D2}:{seconds / 60 % 60:D2}:{seconds % 60:D2}";
	}

	// A wait ends on the first host frame (Update) at which the engine clock has moved on by its time.
	public class TimerComponent
	{
		private readonly List<KeyValuePair<float, ETTask>> timers = new List<KeyValuePair<float, ETTask>>();

		public ETTask WaitAsync(long ms)
		{
			var task = new ETTask();
			this.timers.Add(new KeyValuePair<float, ETTask>(Time.time + ms / 1000f, task));
			return task;
		}

		public void Update()
		{
			foreach (KeyValuePair<float, ETTask> timer in this.timers.FindAll(t => Time.time >= t.Key))
			{
				this.timers.Remove(timer);
				timer.Value.SetResult();
			}
		}
	}

	// The host's awaitable: its continuation runs inline, on the frame that sets its result.
	public sealed class ETTask : INotifyCompletion
	{
		private Action continuation;

		public bool IsCompleted { get; private set; }
		public ETTask GetAwaiter() => this;
		public void GetResult()
		{
		}

		public void OnCompleted(Action action) => this.continuation = action;

		public void SetResult()
		{
			this.IsCompleted = true;
			Action action = this.continuation;
			this.continuation = null;
			action?.Invoke();
		}
	}

	public static class LocalStorage
	{
		private static readonly Dictionary<string, string> data = new Dictionary<string, string>();

		public static bool Contains(string key) => data.ContainsKey(key);
		public static void Save(string key, object value) => data[key] = value.ToString();
		public static void SaveInt(string key, int value) => data[key] = value.ToString();
		public static void SaveString(string key, string value) => data[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = null) => data.TryGetValue(key, out string v) ? v : defaultValue;
		public static void DeleteKeyAll() => data.Clear();
	}

	public static class GameColor
	{
		public static readonly Color WarnColor = Color.red;
		public static readonly Color TextColor = Color.white;
	}

	public enum LayerEnum
	{
		UI = 5,
	}

	public enum EntityMaterial
	{
		Flesh,
		Concrete,
		Metal,
	}
}
