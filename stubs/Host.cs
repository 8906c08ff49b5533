// Stand-in for the Unity player's own part, which no script calls: the build's scenes, the frame (Start, Update,
// coroutines and invokes on scaled time, image effects, the playing sounds' seconds, then destroys and a scene
// load at its end) and the input that the host program (example/) feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double due;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static double time;
		internal static int? pending;
		static int frame;
		static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static RenderTexture source = new RenderTexture(), destination = new RenderTexture();

		public static bool quit;
		public static GameObject[] Objects => objects.ToArray();

		public static void AddScene(int index, string name, Action build) => scenes[index] = new KeyValuePair<string, Action>(name, build);

		// Takes the object out of the scene: a prefab is only there to be instantiated.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			return go;
		}

		public static void PressKey(KeyCode key) => Input.down = key;

		public static void HoldAxes(float horizontal, float vertical)
		{
			Input.horizontal = horizontal;
			Input.vertical = vertical;
		}

		public static void Load(int index)
		{
			foreach (GameObject go in objects.ToArray())
				go.Kill();
			routines.Clear();
			destroys.Clear();
			pending = null;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Console.WriteLine($"scene {index} {scenes[index].Key} loaded");
			scenes[index].Value();
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			MonoBehaviour[] live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && Live(b))
					Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner)
					routines.Remove(r);
				else if (frame >= r.frame && time + 1e-6 >= r.due)
				{
					routines.Remove(r);
					Resume(r);
				}
			foreach (MonoBehaviour b in live)
				if (Live(b) && b.GetComponent<Camera>() != null)
					Call(b, "OnRenderImage", source, destination);
			if (!AudioListener.pause)
				foreach (AudioSource a in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()))
					if (a.isPlaying)
						a.time += seconds;
			Input.down = null;
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (time + 1e-6 >= d.Value)
				{
					destroys.Remove(d);
					d.Key.Kill();
				}
			if (pending != null)
				Load(pending.Value);
		}

		static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		// Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that many scaled seconds.
		internal static void Resume(Routine r)
		{
			try
			{
				if (!r.routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Log(e, r.owner.GetType().Name);
				return;
			}
			var wait = r.routine.Current as WaitForSeconds;
			r.due = time + (wait == null ? 0 : wait.seconds);
			r.frame = frame + 1;
			routines.Add(r);
		}

		// Calls a script's method by name, as the engine does; an exception is logged and the frame goes on.
		internal static object Call(object target, string name, params object[] args)
		{
			Type t = target.GetType();
			if (!methods.TryGetValue((t, name), out MethodInfo m))
				methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length)
				return null;
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Log(e, t.Name + "." + name);
				return null;
			}
		}

		static void Log(Exception e, string where) => Console.WriteLine($"{e.GetType().Name} in {where}: {e.Message}");
	}
}
