// Stand-in for Unity's player loop: not the real engine. It keeps the scene's objects, sends the
// messages, runs frames, coroutines and scene loads, and lets a host register scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's handle on the engine: scenes, prefabs, frames and output.</summary>
	public static class Engine {
		/// <summary>Where Debug.Log and friends print.</summary>
		public static Action<string> log = Console.WriteLine;
		/// <summary>Called with the scene's name after each load.</summary>
		public static Action<string> sceneLoaded = delegate { };
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		/// <summary>The objects of the loaded scenes, inactive ones too.</summary>
		public static GameObject[] Objects { get { return objects.ToArray(); } }
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static bool building, buildingPrefab;
		internal static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static List<Tuple<string, bool, AsyncOperation>> loads = new List<Tuple<string, bool, AsyncOperation>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle = new Coroutine();
			public int since;
			public float until;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a prefab outside every scene; Resources.Load(path) returns it.</summary>
		public static GameObject RegisterPrefab(string path, Func<GameObject> build) {
			buildingPrefab = true;
			try { return prefabs[path] = build(); } finally { buildingPrefab = false; }
		}

		/// <summary>Drops every object, scene, prefab, tween and pending load: a fresh engine.</summary>
		public static void Reset() {
			foreach (Object o in objects.SelectMany(g => g.components.Concat<Object>(new[] { g }))) o.destroyed = true;
			objects.Clear(); pendingDestroy.Clear(); scenes.Clear(); prefabs.Clear(); loads.Clear(); routines.Clear();
			Physics.contacts.Clear();
			Holoville.HOTween.HOTween.tweens.Clear();
			iTween.tweens.Clear();
			Input.Clear();
			Input.axes.Clear();
			frame = 0;
			quit = false;
			Application.loadedLevelName = "";
		}

		/// <summary>Runs one frame of Time.deltaTime seconds; true when it ended with a scene load.</summary>
		public static bool Frame() {
			frame++;
			for (int i = 0; i < objects.Count; i++) {
				foreach (MonoBehaviour mb in Behaviours(objects[i])) {
					if (!mb.started && mb.awoken) { mb.started = true; Send(mb, "Start"); }
				}
			}
			Physics.Step();
			Each("Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner == null || (Ready(r) && !Advance(r))) routines.Remove(r);
			}
			Holoville.HOTween.HOTween.Step();
			iTween.Step();
			Each("LateUpdate");
			foreach (GameObject g in objects.ToArray()) {
				Animator a = g.GetComponent<Animator>();
				// OnAnimatorIK goes to every script on an active object with an enabled Animator
				// each frame, whereas Unity sends it only when an animator layer has its IK pass
				// on.
				if (a != null && a.enabled && g.activeInHierarchy) SendAll(g, "OnAnimatorIK", null);
			}
			Input.Clear();
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			var now = loads.ToArray();
			loads.Clear();
			foreach (var load in now) Load(load.Item1, load.Item2, load.Item3);
			return now.Length > 0;
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject g) {
			if (g.destroyed || !g.activeInHierarchy) return Enumerable.Empty<MonoBehaviour>();
			return g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
		}

		static void Each(string message) {
			foreach (GameObject g in objects.ToArray()) {
				foreach (MonoBehaviour mb in Behaviours(g)) if (mb.started) Send(mb, message);
			}
		}

		internal static void SendAll(GameObject g, string message, object arg) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Send(mb, message, arg);
		}

		/// <summary>Calls a message method found by name, private ones too; a script's exception is logged.</summary>
		internal static void Send(MonoBehaviour target, string message, object arg = null) {
			var key = Tuple.Create(target.GetType(), message);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				}
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				// Logs just the first two lines of the script's exception, where Unity logs the
				// whole stack trace; the frame carries on either way.
				Debug.LogError(string.Join("\n", e.InnerException.ToString().Split('\n').Take(2)));
			}
		}

		internal static void Activate(MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool on) {
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) {
				if (on) Activate(mb);
				else if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
			}
			foreach (Transform child in g.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, on);
			}
		}

		static void AwakeFrom(int start) {
			for (int i = start; i < objects.Count; i++) {
				if (!objects[i].activeInHierarchy) continue;
				foreach (MonoBehaviour mb in objects[i].components.OfType<MonoBehaviour>().ToArray()) Activate(mb);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return r.handle;
		}

		static bool Advance(Routine r) {
			bool more;
			try { more = r.body.MoveNext(); } catch (Exception e) { Debug.LogError(e.Message); more = false; }
			if (!more) { r.handle.done = true; return false; }
			r.since = frame;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
			return true;
		}

		static bool Ready(Routine r) {
			object y = r.body.Current;
			if (y is WaitForSeconds) return Time.time >= r.until - 1e-4f;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			if (y is Coroutine) return ((Coroutine)y).done;
			return frame > r.since;
		}

		internal static GameObject Instantiate(GameObject original) {
			int start = objects.Count;
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			GameObject root = Copy(original, null, map, copies);
			root.name = original.name + "(Clone)";
			Func<object, object> mapped = v => v is Object && map.ContainsKey((Object)v) ? map[(Object)v] : v;
			foreach (Component c in copies) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						Array a = v as Array;
						if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
							a = (Array)a.Clone();
							for (int i = 0; i < a.Length; i++) a.SetValue(mapped(a.GetValue(i)), i);
							v = a;
						}
						f.SetValue(c, mapped(v));
					}
				}
			}
			if (!building) AwakeFrom(start);
			return root;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map, List<Component> copies) {
			GameObject c = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.parent = parent;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			foreach (Component k in g.components.Where(k => !(k is Transform))) {
				Component copy = k.Copy();
				copy.owner = c;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = false;
				c.components.Add(copy);
				map[k] = copy;
				copies.Add(copy);
			}
			foreach (Transform child in g.transform.children) Copy(child.gameObject, c.transform, map, copies);
			return c;
		}

		static void DestroyNow(Object o) {
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = o as Component;
				if (c != null) { c.destroyed = true; c.owner.components.Remove(c); }
				return;
			}
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			bool active = g.activeInHierarchy;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) {
				if (!mb.awoken) continue;
				if (active && mb.enabled) Send(mb, "OnDisable");
				Send(mb, "OnDestroy");
			}
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			if ((object)g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		internal static AsyncOperation QueueLoad(string name, bool additive) {
			AsyncOperation op = new AsyncOperation();
			if (scenes.ContainsKey(name)) loads.Add(Tuple.Create(name, additive, op));
			else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			return op;
		}

		static void Load(string name, bool additive, AsyncOperation op) {
			if (!additive) {
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToArray()) DestroyNow(g);
				Application.loadedLevelName = name;
			}
			int start = objects.Count;
			building = true;
			try { scenes[name](); } finally { building = false; }
			AwakeFrom(start);
			op.isDone = true;
			sceneLoaded(name);
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name, true); }
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Only logs the address in this stub; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public enum RuntimePlatform { WindowsPlayer, Android }

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 s here, unlike Unity, where deltaTime is the measured
		/// length of the last frame; Time.time is the frame count times the same step, so 50 frames
		/// make one second.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.log("Error: " + message); }
	}

	public static class Resources {
		public static Object Load(string path) {
			GameObject prefab;
			return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 800 by 480 here, whereas Unity reports the real display or window
		/// size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Handheld {
		/// <summary>
		/// Logs instead of vibrating, as Unity does on a handheld device.
		/// </summary>
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	public class Coroutine {
		internal bool done;
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Fetches nothing: done at once with empty text (the ad service is not rebuilt).</summary>
	public class WWW {
		public WWW(string url) { }
		public string text { get { return ""; } }
		public void LoadImageIntoTexture(Texture2D tex) { }
	}

	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The required type is ignored here; Unity adds the required component along with the
		/// script, so in this stub every needed component has to be added by hand.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
