// Stand-in for the Unity engine, which does not run here: objects, components, the MonoBehaviour
// life cycle with coroutines, and the frame loop. It renders nothing; it keeps what the scripts set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: GameObject keeps a static list of live objects and their
	/// components, and Application.RunFrame plays one frame by calling Start on each live behaviour
	/// not yet started, then Update on every started one, then stepping coroutines, whose
	/// WaitForSeconds delays are measured against the stub's own frame clock. Unlike Unity, where
	/// Destroy takes effect after the current update loop, Destroy here marks and unlinks the
	/// object at once, so a comparison with null turns true straight away.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				GameObject.all.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			else
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>Adds the component and runs its Awake at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => all.Find(g => g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>
		/// Unlike Unity, which applies the parent's rotation and scale, this stub only adds the
		/// parents' positions.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

		public Transform Find(string childName) => GameObject.all.Find(g => g.transform.parent == this && g.name == childName)?.transform;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		internal object Call(string method) => GetType()
			.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)
			?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

		/// <summary>Runs the named IEnumerator method up to its first yield, then once a frame.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine routine = new Coroutine { owner = this, name = methodName, steps = (IEnumerator)Call(methodName) };
			if (routine.Step())
				Application.coroutines.Add(routine);
			return routine;
		}

		/// <summary>Stops every coroutine this behaviour started under that name.</summary>
		public void StopCoroutine(string methodName) => Application.coroutines.RemoveAll(r => r.owner == this && r.name == methodName);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator steps;
		internal int lastFrame;
		internal double resumeAt;

		internal bool Step()
		{
			lastFrame = Application.frameCount;
			if (!steps.MoveNext())
				return false;
			resumeAt = steps.Current is WaitForSeconds wait ? Application.time + wait.seconds : 0;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		internal static int frameCount;
		internal static double time;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Destroys every object not kept by DontDestroyOnLoad and records the level.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject gameObject in GameObject.all.Where(g => !g.kept).ToList())
				Object.Destroy(gameObject);
			loadedLevelName = name;
		}

		/// <summary>Host: ends the game; every object goes, kept ones too. PlayerPrefs stay.</summary>
		public static void Quit()
		{
			GameObject.all.ToList().ForEach(Object.Destroy);
			coroutines.Clear();
			loadedLevelName = null;
			Input.mouseWentDown = Input.mouseWentUp = false;
		}

		/// <summary>Host: runs one frame of 1/60 s: due Starts, every Update, then the coroutines.</summary>
		public static void RunFrame()
		{
			frameCount++;
			time += 1 / 60.0;
			List<MonoBehaviour> behaviours = GameObject.all.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				if (!behaviour.destroyed)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && !b.destroyed))
				behaviour.Call("Update");
			foreach (Coroutine routine in coroutines.ToList())
			{
				if (routine.owner.destroyed)
					coroutines.Remove(routine);
				else if (routine.lastFrame < frameCount && time >= routine.resumeAt - 1e-9 && !routine.Step())
					coroutines.Remove(routine);
			}
			Input.mouseWentDown = Input.mouseWentUp = false;
		}
	}
}
