// Stand-in for the Unity engine (a host, not rebuilt): objects, components, a transform hierarchy, a
// frame loop that calls the scripts' private messages and resumes coroutines, and the few statics
// the scripts read. Only what the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			if (go.destroyed) return;
			go.destroyed = true;
			Engine.objects.Remove(go);
			foreach (var c in go.components)
			{
				c.destroyed = true;
				c.Send("OnDestroy");
			}
			foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

		public bool activeSelf { get; private set; } = true;

		/// <summary>Off: its coroutines stop and it gets no more frame messages; on again: OnEnable.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			if (!value) Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
			foreach (var c in components.ToList()) c.Send(value ? "OnEnable" : "OnDisable");
		}

		/// <summary>Calls the public or private method of that name, with the value, on each component that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToList()) c.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null) found = child.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>()
		{
			var found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
		}

		internal void Send(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			try { m?.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			c.Step();
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal long until;

		internal void Step()
		{
			Engine.coroutines.Remove(this);
			if (owner.destroyed || !routine.MoveNext()) return;
			wait = routine.Current;
			var seconds = wait as WaitForSeconds;
			until = Engine.now + (seconds == null ? 0 : Engine.Micros(seconds.seconds));
			Engine.coroutines.Add(this);
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		/// <summary>Setting it keeps the local position and rotation.</summary>
		public Transform parent
		{
			get { return _parent; }
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	/// <summary>Moves and turns its object by velocity and angularVelocity (rad/s) each step; no collisions.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public class Camera : Behaviour { }

	public static class Screen
	{
		public static int width = 1280;
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying = true;

		/// <summary>Destroys every object not kept by DontDestroyOnLoad; the host then builds scene n's objects.</summary>
		public static void LoadLevel(int n)
		{
			foreach (var o in Engine.objects.Where(o => !o.kept && o.transform.parent == null).ToList()) Object.Destroy(o);
			loadedLevel = n;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	/// <summary>The host's frame loop, Unity's part: Awake and OnEnable, then Start, before an object's first
	/// frame; then FixedUpdate, physics, Update, coroutines, LateUpdate, end-of-frame coroutines.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static long now; // game time in microseconds, so that waits end on the exact frame
		static long frames;

		internal static long Micros(float seconds) { return (long)Math.Round(seconds * 1e6); }

		/// <summary>The live behaviours of this moment; one destroyed while they are called is passed over.</summary>
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList().Where(b => !b.destroyed && b.gameObject.activeSelf);
		}

		static void Send(string method)
		{
			foreach (var b in Behaviours()) b.Send(method);
		}

		public static void Frame()
		{
			foreach (var b in Behaviours().Where(b => !b.awake))
			{
				b.awake = true;
				b.Send("Awake");
				b.Send("OnEnable");
			}
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Send("Start");
			}
			now = ++frames * Micros(Time.deltaTime);
			Send("FixedUpdate");
			foreach (var body in objects.SelectMany(o => o.components).OfType<Rigidbody>().ToList())
			{
				var t = body.transform;
				t.position = t.position + body.velocity * Time.deltaTime;
				var turn = body.angularVelocity * Time.deltaTime;
				t.rotation = Quaternion.AngleAxis(turn.magnitude * Mathf.Rad2Deg, turn) * t.rotation;
			}
			Send("Update");
			Resume(false);
			Send("LateUpdate");
			Resume(true);
		}

		public static void Frames(int n)
		{
			for (var i = 0; i < n; i++) Frame();
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
				if ((c.wait is WaitForEndOfFrame) == endOfFrame && now >= c.until) c.Step();
		}

		/// <summary>Ends the play session: every object destroyed, time back to 0, for a fresh scene.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList()) Object.Destroy(o);
			coroutines.Clear();
			now = frames = 0;
			Application.loadedLevel = 0;
		}
	}
}
