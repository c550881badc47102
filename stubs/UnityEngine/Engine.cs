// Stand-in for the Unity engine: the host's part that Unity does and no Unity API exposes. It runs
// frames (pending Starts, Updates, LateUpdates, then the destroys that fall due), delivers clicks,
// collisions and triggers, holds prefab assets outside the scene, clones objects and clears the
// scene between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static float gameTime;
		static bool clickPending;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// The scene that Application.LoadLevel asked for last.
		public static string requestedScene;
		// The names of the scenes loaded so far: a scene's number is its place here.
		static readonly List<string> sceneNames = new List<string>();
		// The number of the scene loaded now; -1 for a scene built with none asked for.
		internal static int loadedLevel = -1;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.inScene).ToList(); }

		// A GameObject kept as a prefab asset: Find does not see it and none of its scripts runs.
		// Children parented to it become part of the asset.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		// Replaces the scene: the scene asked for last is the one loaded now.
		public static void Clear()
		{
			if (requestedScene != null && !sceneNames.Contains(requestedScene)) sceneNames.Add(requestedScene);
			loadedLevel = requestedScene == null ? -1 : sceneNames.IndexOf(requestedScene);
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			destroys.Clear();
			gameTime = 0;
			clickPending = false;
			Input.down = false;
			Time.timeScale = 1f;
			Time.deltaTime = 0;
			AudioListener.volume = 1f;
			requestedScene = null;
		}

		internal static string SceneName(int number) { return number >= 0 && number < sceneNames.Count ? sceneNames[number] : "" + number; }

		// Delivers a click at a screen point for the next frame.
		public static void Click(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			clickPending = true;
		}

		public static void Frame(float seconds = 1f / 60f)
		{
			FlushDestroys();
			Input.down = clickPending;
			clickPending = false;
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b)) { AwakeComponent(b); b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live) if (b.started && Runs(b)) Call(b, "Update");
			foreach (MonoBehaviour b in live) if (b.started && Runs(b)) Call(b, "LateUpdate");
			Input.down = false;
			FlushDestroys();
		}

		// Runs frames of the given length until that much real time has passed.
		public static void Run(float seconds, float frame = 0.05f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
		}

		public static void Collide(GameObject a, GameObject b)
		{
			Send(a, "OnCollisionEnter2D", new Collision2D { collider = b.GetComponent<Collider2D>() });
			Send(b, "OnCollisionEnter2D", new Collision2D { collider = a.GetComponent<Collider2D>() });
		}

		public static void Trigger(GameObject trigger, GameObject other)
		{
			Send(trigger, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
		}

		static void Send(GameObject go, string method, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (b.enabled && !b.destroyed) Call(b, method, arg);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethods(All).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return;
			try { m.Invoke(b, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void AwakeComponent(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void AwakeComponent(Component c) { if (c is MonoBehaviour b) AwakeComponent(b); }

		// Awake runs once, when the object is active in the hierarchy of the scene.
		internal static void AwakeTree(GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) AwakeComponent(c);
			foreach (Transform child in go.transform) AwakeTree(child.gameObject);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, gameTime + delay));
		}

		static void FlushDestroys()
		{
			foreach (var d in destroys.Where(d => d.Value <= gameTime + 1e-5f).ToList())
			{
				destroys.Remove(d);
				if (d.Key is GameObject go) DestroyTree(go);
				else if (d.Key is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		// Unity's serializer leaves no public string or array field null.
		internal static void InitSerialized(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}

		// Clones the whole hierarchy, names the root "name(Clone)", copies each component's public
		// fields (all fields of the engine's own components) and its enabled state, points
		// references inside the hierarchy at their clones, then runs Awake on the clone.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.asset = true;
			map[source] = copy;
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent = copy.transform;
				cc.transform.localPosition = child.localPosition;
			}
			copy.asset = false;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (!engine && !f.IsPublic) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is MonoBehaviour mb) ((MonoBehaviour)to).enabled = mb.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object clone)) return clone;
			if (value is Array a)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			return value;
		}
	}
}
