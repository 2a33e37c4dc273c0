// Stand-in for the host's ResourcesComponent (no asset bundles here): config tables and prefabs are read from the res/ folder.
// Prefab text format (res/<path>.prefab), one object a line, a single root:
//   # comment lines start with #
//   StoreView : ReferenceCollector
//     CloseButton : UIButton
//     Mask [inactive] : UIImage
//     ChargeGold
//       Pack1 : ReferenceCollector, UIImage
// Two spaces per indent level make a child of the line above; "[inactive]" after the name makes the object start inactive;
// after " : " a comma-separated list of component type short names (types deriving from UnityEngine.Component, looked up in
// ETModel, then UnityEngine.UI, UnityEngine, ETHotfix). Every object has its Transform. A trailing " = value" is the starting
// text of the object's Text, or else the fill amount of its Image:   MoneySum : UIText = 0
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ETModel
{
	public class ResourcesComponent
	{
		private static string resRoot;
		private static GameObject assetRoot;
		private readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static readonly string[] namespaces = { "ETModel", "UnityEngine.UI", "UnityEngine", "ETHotfix" };

		public static string ResRoot
		{
			get => resRoot ??= FindRes(Directory.GetCurrentDirectory()) ?? FindRes(AppContext.BaseDirectory);
			set => resRoot = value;
		}

		private static string FindRes(string dir)
		{
			for (; dir != null; dir = Path.GetDirectoryName(dir))
			{
				if (Directory.Exists(Path.Combine(dir, "res")))
				{
					return Path.Combine(dir, "res");
				}
			}
			return null;
		}

		public UnityEngine.Object GetAsset(string bundle, string key)
		{
			if (bundle != "config.unity3d")
			{
				throw new ArgumentException("unknown bundle: " + bundle);
			}
			string file = Path.Combine(ResRoot ?? "res", "config", key + ".txt");
			if (!File.Exists(file))
			{
				throw new FileNotFoundException("config not found: " + file, file);
			}
			return new TextAsset(File.ReadAllText(file));
		}

		// A missing view prefab (under UI/) is an error and the callback is not called; a missing model or art asset is an empty placeholder.
		public void GetAsset(string path, Action<UnityEngine.Object> callback)
		{
			if (!this.templates.TryGetValue(path, out GameObject template))
			{
				string file = Path.Combine(ResRoot ?? "res", path);
				if (File.Exists(file))
				{
					template = Parse(File.ReadAllLines(file), file);
				}
				else if (path.StartsWith("UI/"))
				{
					Log.Error("prefab not found: " + file);
					return;
				}
				else
				{
					Log.Warning("asset not found, placeholder used: " + file);
					template = new GameObject(Path.GetFileNameWithoutExtension(path));
				}
				if (assetRoot == null)
				{
					assetRoot = new GameObject("[Assets]");
					assetRoot.SetActive(false);
				}
				template.transform.SetParent(assetRoot.transform, false);
				this.templates[path] = template;
			}
			callback(template);
		}

		public static GameObject Parse(string[] lines, string file)
		{
			GameObject root = null;
			var stack = new List<GameObject>();
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd();
				string body = line.TrimStart(' ');
				if (body.Length == 0 || body.StartsWith("#"))
				{
					continue;
				}
				string where = $"{file}:{i + 1}";
				int indent = line.Length - body.Length;
				int eq = body.IndexOf(" = ");
				string value = eq < 0 ? null : body.Substring(eq + 3).Trim();
				body = eq < 0 ? body : body.Substring(0, eq);
				int depth = indent / 2;
				if (indent % 2 != 0 || depth > stack.Count || (depth == 0 && root != null) || body.StartsWith("\t"))
				{
					throw new FormatException("bad indentation at " + where);
				}
				int colon = body.IndexOf(':');
				string name = (colon < 0 ? body : body.Substring(0, colon)).Trim();
				bool inactive = name.EndsWith("[inactive]");
				if (inactive)
				{
					name = name.Substring(0, name.Length - "[inactive]".Length).Trim();
				}
				var go = new GameObject(name);
				if (depth > 0)
				{
					go.transform.SetParent(stack[depth - 1].transform, false);
				}
				else
				{
					root = go;
				}
				if (colon >= 0)
				{
					foreach (string typeName in body.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
					{
						go.AddComponent(ResolveType(typeName) ?? throw new FormatException($"unknown component {typeName} at {where}"));
					}
				}
				if (go.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text text && value != null)
				{
					text.text = value;
				}
				else if (value != null)
				{
					go.GetComponent<UnityEngine.UI.Image>().fillAmount = float.Parse(value, CultureInfo.InvariantCulture);
				}
				if (inactive)
				{
					go.SetActive(false);
				}
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
			}
			return root ?? throw new FormatException("empty prefab: " + file);
		}

		private static Type ResolveType(string name)
		{
			if (types.TryGetValue(name, out Type type))
			{
				return type;
			}
			type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.Where(t => t.Name == name && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
				.OrderBy(t => Array.IndexOf(namespaces, t.Namespace) is int r && r >= 0 ? r : namespaces.Length)
				.FirstOrDefault();
			return types[name] = type;
		}
	}
}
