// A plain stand-in for the Unity engine, which is not rebuilt here: only the members that the
// scripts in src/ call, and the frame loop that the host (example/) runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a missing or destroyed object counts as false.
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in GameObject.all)
				if (go.activeSelf)
					foreach (Component c in go.components)
						if (c is T found)
							return found;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			PlayerLoop.timers.Add (new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.Now + time, order = PlayerLoop.order++ });
		}

		public void CancelInvoke ()
		{
			PlayerLoop.timers.RemoveAll (t => t.owner == this);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			all.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.name = name;
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}
	}

	/// <summary>
	/// The engine's frame: Start once on each new behaviour, the host's input (clicks and typing),
	/// Update on each behaviour of an active object, then the Invoke timers that are due, then a
	/// scene load that was asked for.
	/// </summary>
	public static class PlayerLoop
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public long order;
		}

		internal static List<Timer> timers = new List<Timer> ();
		internal static long order;
		static readonly Stopwatch clock = Stopwatch.StartNew ();

		public static double Now { get { return clock.Elapsed.TotalSeconds; } }

		public static void RunFrame (Action input = null)
		{
			List<MonoBehaviour> behaviours = GameObject.all.Where (go => go.activeSelf)
				.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			if (input != null)
				input ();
			foreach (MonoBehaviour b in behaviours.Where (b => b && b.gameObject.activeSelf))
				Call (b, "Update");
			foreach (Timer t in timers.Where (t => t.due <= Now).OrderBy (t => t.due).ThenBy (t => t.order).ToList ()) {
				if (timers.Remove (t) && t.owner)
					Call (t.owner, t.method);
			}
			SceneManagement.SceneManager.LoadPending ();
		}

		/// <summary>
		/// Destroys every object of the current scene and drops its timers.
		/// </summary>
		public static void Unload ()
		{
			foreach (GameObject go in GameObject.all) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			GameObject.all.Clear ();
			timers.Clear ();
		}

		// A script's exception is logged and the loop goes on, as in Unity.
		public static void Call (MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m == null)
				return;
			try {
				m.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	/// <summary>
	/// Kept as key=value lines in one file, so a second run reads what the first saved.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "HCI_Tool", "PlayerPrefs.txt");

		static Dictionary<string, int> Load ()
		{
			if (!File.Exists (path))
				return new Dictionary<string, int> ();
			return File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]));
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Load ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Load ();
			prefs [key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color black { get { return new Color { a = 1 }; } }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	// There is no sound here.
	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class InputField : Component
	{
		public string text = string.Empty;
	}

	public class Button : Component
	{
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Scrollbar : Component
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Set by the host: builds the scene of that name.
		/// </summary>
		public static Action<string> sceneBuilder;
		static string pending;

		// As in Unity, the scene changes once the current frame is done.
		public static void LoadScene (string sceneName)
		{
			pending = sceneName;
		}

		internal static void LoadPending ()
		{
			if (pending == null)
				return;
			string sceneName = pending;
			pending = null;
			PlayerLoop.Unload ();
			sceneBuilder (sceneName);
		}
	}
}
