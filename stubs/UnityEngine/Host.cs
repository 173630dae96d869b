// Stand-in for the Unity engine: the frame loop that Unity runs, driven by the host program in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// The host's side of the engine: it builds the scene, advances game time frame by frame and tells
	/// the game when the application is paused.
	public static class Host
	{
		public static float frameDelta = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static float fixedTime;
		/// The levels by name, each built by the host's builder when Application.LoadLevel asks for it.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string levelToLoad;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wakeAt; public int frame; }

		/// Empties the scene and every record the engine keeps, as when a new scene starts; saved
		/// PlayerPrefs stay, as on the device.
		public static void Reset()
		{
			EmptyScene();
			levels.Clear(); levelToLoad = null;
			Time.time = Time.deltaTime = fixedTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Random.rng = new System.Random(0);
			Input.acceleration = Vector3.zero; Input.touches = new Touch[0];
			Screen.width = 480; Screen.height = 320;
			Application.platform = RuntimePlatform.IPhonePlayer; Application.openedURLs.Clear();
			Debug.errors.Clear(); GUI.drawn.Clear(); Resources.assets.Clear();
			AudioListener.pause = false; iPhoneUtils.vibrations = 0;
		}

		static void EmptyScene()
		{
			foreach (GameObject g in objects.ToList()) Object.DestroyImmediate(g);
			objects.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear();
			Physics.Reset();
		}

		/// A prefab: an object outside the scene that Instantiate copies into it.
		public static GameObject Prefab(string name) { GameObject g = new GameObject(name); g.isAsset = true; return g; }

		public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds / frameDelta); i < n; i++) Frame(); }

		public static void Frame()
		{
			Time.frameCount++;
			float dt = frameDelta * Time.timeScale;
			Time.time += dt;
			Time.deltaTime = dt;
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (!b.started && b.enabled) { b.started = true; Call(b, "Start", null); }
			float frameTime = Time.time;
			while (fixedTime + Time.fixedDeltaTime <= frameTime + 1e-4f)
			{
				Time.time = fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.time = frameTime; Time.deltaTime = dt;
			Each("Update");
			foreach (Routine r in routines.ToList())
				if (r.frame < Time.frameCount && Time.time >= r.wakeAt - 1e-4f) Step(r);
			foreach (var i in invokes.ToList())
				if (Time.time >= i.Value.Value - 1e-4f) { invokes.Remove(i); if (i.Key) Call(i.Key, i.Value.Key, null); }
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			Input.touches = new Touch[0];
			foreach (var d in destroys.ToList())
				if (Time.time >= d.Value - 1e-4f) { destroys.Remove(d); Object.DestroyImmediate(d.Key); }
			string level = levelToLoad;
			levelToLoad = null;
			if (level == null) return;
			if (!levels.ContainsKey(level)) { Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been registered"); return; }
			EmptyScene();
			levels[level]();
		}

		/// The device sends the game to the background (true) or brings it back (false).
		public static void ApplicationPause(bool pause) { foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnApplicationPause", pause); }

		/// The components of that kind on active objects in the scene, as they stand now.
		internal static List<T> Live<T>() { return objects.Where(g => g.live).SelectMany(g => g.components.OfType<T>()).ToList(); }

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (b.started && b.enabled && !b.destroyed && b.gameObject.live) Call(b, method, null);
		}

		internal static void Awaken(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || !b.gameObject.live) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled) Call(b, "OnEnable", null);
		}

		/// Calls every method of that name on the behaviour, as Unity's messages do; returns whether there was one.
		internal static bool Call(MonoBehaviour b, string method, object value)
		{
			(Type, string) key = (b.GetType(), method);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[key] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
				try
				{
					IEnumerator routine = m.Invoke(b, args) as IEnumerator;
					if (routine != null) StartCoroutine(b, routine);
				}
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			return found.Length > 0;
		}

		static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			bool more = false;
			if (r.owner && r.owner.gameObject.live)
			{
				try { more = r.body.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = Time.frameCount;
		}
	}
}
