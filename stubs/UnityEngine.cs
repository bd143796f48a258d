// Stand-in for the Unity engine: a plain stand-in with only the members that the scripts in src/
// and the host in example/ call. Nothing is drawn and no physics is simulated; Engine runs the
// frames, and the host builds each scene's objects when one is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	public enum KeyCode { Escape, L, P, R, T, Y }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color clear => new Color(0, 0, 0, 0);
		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		/// <summary>Calls the named method on each script of an active object, as the engine does.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
			{
				var m = b.GetType().GetMethod(methodName, Engine.Flags);
				if (m == null) continue;
				received = true;
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received) Console.WriteLine($"SendMessage {methodName} has no receiver!");
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Runs the named IEnumerator method to its first yield, then once a frame until done.</summary>
		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null);
			Engine.Resume(new Engine.Routine { body = routine });
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class Material { public Color color = Color.white; }
	public class Renderer : Component { public Material material = new Material(); }
	public class SpriteRenderer : Component { public Color color = Color.white; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class Collision { public Collider collider; }
	public class Rigidbody : Component { public bool useGravity = true; }
	public class AudioSource : Behaviour { public bool mute; }
	public static class AudioListener { public static float volume = 1; }
	public class TextMesh : Component { public string text = ""; }
	public class EllipsoidParticleEmitter : Component { public float minSize, maxSize, minEnergy; }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A ray cast straight into the screen (+z) from a screen point.</summary>
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

		/// <summary>Screen points are world x and y here: the camera looks along +z from its own z.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object that the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			var o = ray.origin;
			hitInfo = new RaycastHit
			{
				collider = Engine.objects.Where(g => g.activeInHierarchy)
					.SelectMany(g => g.components.OfType<BoxCollider>())
					.Where(c => c.enabled && c.transform.position.z >= o.z
						&& Math.Abs(c.transform.position.x - o.x) <= c.size.x / 2
						&& Math.Abs(c.transform.position.y - o.y) <= c.size.y / 2)
					.OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hitInfo.collider != null;
		}
	}

	/// <summary>What the player presses this frame; the host sets it before each frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60f;
	}

	public static class Application
	{
		internal static readonly string[] buildList = { "MenuScene", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10" };
		public static int loadedLevel;
		public static string loadedLevelName => buildList[loadedLevel];

		/// <summary>The level replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; Console.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	/// <summary>The engine's loop: the objects of the loaded scene, the running coroutines and one frame.</summary>
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
		internal class Routine { public IEnumerator body; public float remaining; public int frame; }

		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		/// <summary>Builds a scene's objects by its name; set by the host.</summary>
		public static Action<string> buildScene;
		internal static string pendingLevel;
		public static bool quit;
		static int frame;

		/// <summary>Replaces the scene with a level in the build list; false for any other name.</summary>
		public static bool Load(string name)
		{
			int index = Array.IndexOf(Application.buildList, name);
			if (index < 0) return false;
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = index;
			buildScene(name);
			return true;
		}

		internal static void Resume(Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			r.remaining = r.body.Current is WaitForSeconds wait ? wait.seconds : 0;
			r.frame = frame;
			routines.Add(r);
		}

		/// <summary>Start then Update on the enabled scripts of active objects, then the coroutines whose
		/// wait is over, then a level asked for during the frame.</summary>
		public static void Frame()
		{
			frame++;
			var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;
			foreach (var b in scripts.Where(b => !b.started))
				if (Runs(b)) { b.started = true; b.GetType().GetMethod("Start", Flags)?.Invoke(b, null); }
			foreach (var b in scripts)
				if (b.started && Runs(b)) b.GetType().GetMethod("Update", Flags)?.Invoke(b, null);
			foreach (var r in routines.ToList())
				if (r.frame < frame && (r.remaining -= Time.deltaTime) <= 0) Resume(r);
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}
	}
}
