// Stand-in for the Unity player loop: the part that the host program drives. It loads levels
// with the builders the host registers, runs frames of a fixed time step, and sends the scripts
// their messages in Unity's order. Not part of Unity's API; the renderer is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where Debug.Log and the plug-in stand-ins print.</summary>
		public static TextWriter console = Console.Out;

		/// <summary>Unscaled seconds that each frame advances.</summary>
		public static float step = 1f / 30f;

		/// <summary>Set by Application.Quit; the host stops.</summary>
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<string> guiLabels = new List<string>();
		internal static bool loading;
		internal static int frameCount;
		internal static float time, realtime;
		internal static int level, pendingLevel = -1;

		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterLevel(int index, Action build) { builders[index] = build; }

		/// <summary>Builds objects that no script sees until they are activated or copied, such as prefabs.</summary>
		public static void Build(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
		}

		/// <summary>The first level, which gets no OnLevelWasLoaded, as in Unity.</summary>
		public static void LoadFirstLevel(int index) { Load(index, false); }

		public static IEnumerable<GameObject> activeObjects { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

		/// <summary>The texts GUI.Label drew in the last frame.</summary>
		public static IList<string> guiText { get { return guiLabels; } }

		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void RunFrame()
		{
			frameCount++;
			// Game time moves by the fixed step times Time.timeScale, however long the host takes.
			// Unity's frames advance by the real time that has passed.
			time += step * Time.timeScale;
			realtime += step;

			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && !script.started)
				{
					script.started = true;
					IEnumerator routine = Send(script, "Start") as IEnumerator;
					if (routine != null) Run(script, routine, null);
				}
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && script.started) Send(script, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame <= frameCount && time >= c.until && (c.request == null || c.request.isDone)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && script.started) Send(script, "LateUpdate");
			guiLabels = new List<string>();
			// OnGUI runs once a frame here. Unity calls it once for each GUI event, at least for
			// layout and repaint in every frame.
			foreach (MonoBehaviour script in Scripts())
				if (Live(script)) Send(script, "OnGUI");

			DestroyQueued();
			if (pendingLevel >= 0)
			{
				int index = pendingLevel;
				pendingLevel = -1;
				Load(index, true);
			}
			axes.Clear();
			keys.Clear();
		}

		static void Load(int index, bool notify)
		{
			DestroyNow(objects.Where(o => o.transform.parent == null && !o.keep).ToList());
			level = index;
			int first = objects.Count;
			Build(builders[index]);
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
					Wake(script);
			DestroyQueued();
			if (notify)
				foreach (MonoBehaviour script in Scripts())
					if (script.gameObject.activeInHierarchy) Send(script, "OnLevelWasLoaded", index);
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy) Send(script, "OnApplicationQuit");
			quit = true;
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Live(MonoBehaviour script)
		{
			return !script.destroyed && script.awoken && script.enabled && script.gameObject.activeInHierarchy;
		}

		/// <summary>Awake once, then OnEnable, for a script whose object is active in the hierarchy.</summary>
		internal static void Wake(MonoBehaviour script)
		{
			if (loading || !script.gameObject.activeInHierarchy) return;
			if (!script.awoken)
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			if (script.enabled && !script.enabledNotified && script.gameObject.activeInHierarchy)
			{
				script.enabledNotified = true;
				Send(script, "OnEnable");
			}
		}

		internal static void Quiet(MonoBehaviour script)
		{
			if (!script.enabledNotified) return;
			script.enabledNotified = false;
			Send(script, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (GameObject o in go.Subtree().ToList())
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
					Wake(script);
		}

		/// <summary>OnDisable for the scripts of objects that were active; their coroutines end.</summary>
		internal static void Deactivated(List<GameObject> wasActive)
		{
			foreach (GameObject o in wasActive)
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
				{
					foreach (Coroutine c in coroutines)
						if (c.owner == script) c.done = true;
					Quiet(script);
				}
		}

		static void DestroyQueued()
		{
			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			DestroyNow(doomed.Select(o => o as GameObject ?? ((Component)o).gameObject));
		}

		static void DestroyNow(IEnumerable<GameObject> roots)
		{
			List<GameObject> all = roots.Where(o => !o.destroyed).SelectMany(o => o.Subtree()).Distinct().ToList();
			List<GameObject> wasActive = all.Where(o => o.activeInHierarchy).ToList();
			foreach (GameObject o in all)
			{
				o.destroyed = true;
				foreach (Component component in o.components) component.destroyed = true;
				o.transform.destroyed = true;
			}
			Deactivated(wasActive);
			foreach (MonoBehaviour script in all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (script.awoken) Send(script, "OnDestroy");
			foreach (GameObject o in all)
			{
				Transform parent = o.transform.parentTransform;
				if (parent != null) parent.children.Remove(o.transform);
			}
			objects.RemoveAll(o => o.destroyed);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null || !owner.gameObject.activeInHierarchy) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(c.owner, e); more = false; }
			if (!more)
			{
				c.done = true;
				return;
			}
			object instruction = c.routine.Current;
			// Every instruction waits at least until the next frame, after Update, and only
			// WaitForSeconds and WWW add a further wait. So WaitForEndOfFrame resumes in the next
			// frame, not at the end of the same frame as in Unity. A yielded Coroutine also does
			// not wait for that coroutine to finish, as it does in Unity.
			c.frame = frameCount + 1;
			WaitForSeconds wait = instruction as WaitForSeconds;
			c.until = wait == null ? 0f : time + wait.seconds;
			c.request = instruction as WWW;
		}

		/// <summary>Calls a method of the script by name, private too; an exception is logged, as Unity does.</summary>
		internal static object Send(MonoBehaviour script, string name, object value = null)
		{
			MethodInfo method = Find(script.GetType(), name);
			if (method == null) return null;
			try
			{
				return method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(script, e.InnerException);
				return null;
			}
		}

		static void Report(MonoBehaviour script, Exception e)
		{
			console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + script.GetType().Name + ")");
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo method;
			if (methods.TryGetValue((type, name), out method)) return method;
			for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = method;
			return method;
		}
	}
}
