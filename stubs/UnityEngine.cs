// Plain stand-in for the Unity engine: only the members that the scripts call, and Engine, a frame
// loop that plays the engine's part. Drawing and opening addresses print what they would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Awake waits here for the next Frame call, whereas Unity calls Awake inside AddComponent when
	/// the object is active.
	/// </summary>
	public static class Engine
	{
		public static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		public static List<Coroutine> coroutines = new List<Coroutine> ();
		public static HashSet<GameObject> kept = new HashSet<GameObject> ();
		public static int frame;
		// The frame's tap, from the top left of the screen; null when nothing is tapped.
		public static (float x, float y)? tap;

		public static float time
		{
			get { return frame / 60f; }
		}

		public static void Frame ()
		{
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (!b.awake) {
					b.awake = true;
					b.Send ("Awake");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (!b.started) {
					b.started = true;
					b.Send ("Start");
				}
			}
			// Coroutines step here before Update, whereas Unity resumes yielded coroutines after
			// Update in each frame.
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.stopped && c.due <= time && behaviours.Contains (c.owner)) {
					c.Step ();
				}
			}
			coroutines.RemoveAll (c => c.stopped);
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				b.Send ("Update");
			}
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				// OnGUI is sent once a frame here, whereas Unity can call it several times a
				// frame, once for each GUI event.
				b.Send ("OnGUI");
			}
			tap = null;
			frame++;
		}
	}

	public class Coroutine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public float due;
		public bool stopped;

		public void Step ()
		{
			if (!body.MoveNext ()) {
				stopped = true;
			} else {
				due = Engine.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
			}
		}
	}

	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad (Object target)
		{
			Engine.kept.Add (target as GameObject ?? ((MonoBehaviour)target).gameObject);
		}
	}

	public class GameObject : Object
	{
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
		}

		public T AddComponent<T> () where T : MonoBehaviour, new ()
		{
			T b = new T { gameObject = this };
			Engine.behaviours.Add (b);
			return b;
		}

		public void SetActive (bool value)
		{
			// Only the flag changes here, and Frame still sends messages to the object's
			// components; Unity stops calling Update and OnGUI on an inactive object and stops its
			// coroutines.
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			// A method name that no component has is silently ignored here, whereas Unity logs a
			// no-receiver error by default.
			foreach (MonoBehaviour b in Engine.behaviours.Where (b => b.gameObject == this).ToArray ()) {
				b.Send (methodName);
			}
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;
		internal bool awake, started;

		// Calls a message method by name, private or not, as the engine does.
		internal object Send (string methodName)
		{
			return GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			Coroutine c = new Coroutine { owner = this, name = methodName, body = (IEnumerator)Send (methodName) };
			c.Step ();
			Engine.coroutines.Add (c);
			return c;
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where (c => c.owner == this && c.name == methodName)) {
				c.stopped = true;
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GUISkin : Object
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString ()
		{
			return x + " " + y + " " + width + " " + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = new Color (1, 1, 1, 1);

		public static void DrawTexture (Rect position, Texture image)
		{
			Console.WriteLine ("draw " + image.name + " " + position + " alpha " + color.a);
		}

		public static bool Button (Rect position, string text)
		{
			return Engine.tap is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		public static void LoadLevel (string name)
		{
			// The level changes at once here, whereas Unity completes LoadLevel in the next frame.
			loadedLevelName = name;
			Console.WriteLine ("level " + name);
			Engine.behaviours.RemoveAll (b => !Engine.kept.Contains (b.gameObject));
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}
	}

	public static class Resources
	{
		// Finds the named asset in the Resources folder beside the program; its extension names its type.
		public static Object Load (string path)
		{
			string file = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault ();
			if (file == null) {
				return null;
			}
			Object asset = (Object)Activator.CreateInstance (typeof (Object).Assembly.GetType ("UnityEngine." + Path.GetExtension (file).Substring (1), true, true));
			asset.name = path;
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		// Kept in a file beside the program, so that the values outlast the process.
		public static string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read ()
		{
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}

		public static bool HasKey (string key)
		{
			return Read ().ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return Read ().TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		object target;

		public AndroidJavaObject (object target)
		{
			this.target = target;
		}

		// A name that the host does not have fails, as on the device.
		public T Call<T> (string methodName, params object[] args)
		{
			MethodInfo method = target.GetType ().GetMethod (methodName) ?? throw new MissingMethodException (target.GetType ().FullName, methodName);
			return (T)method.Invoke (target, args);
		}

		public void Call (string methodName, params object[] args)
		{
			Call<object> (methodName, args);
		}

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;

		public AndroidJavaClass (string className) : base (null)
		{
			type = Type.GetType (className, true);
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject (type.GetField (fieldName).GetValue (null));
		}
	}
}
