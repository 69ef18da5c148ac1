// Stand-in for the Unity engine's objects and frame loop: no rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class Object
	{
		// The object goes at the end of the frame in which t seconds of scaled time have passed.
		public static void Destroy(GameObject obj, float t = 0)
		{
			obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal float destroyAt = float.MaxValue;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		// Calls the method, private ones too, on each MonoBehaviour of the object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		readonly HashSet<string> called = new HashSet<string>();
		readonly List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		// Runs the routine at once up to its first yield.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void RunRoutines()
		{
			foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) {
				routines.Remove(r);
				StartCoroutine(r.routine);
			}
		}

		internal void Once(string methodName)
		{
			if (called.Add(methodName))
				Call(methodName);
		}

		internal void Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform up;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);

		// World position: a child follows its parent's position and rotation.
		public Vector3 position
		{
			get { return up == null ? local : up.position + up.rotation * local; }
			set { local = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return up; }
			set { var at = position; up = value; position = at; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public static class Time
	{
		public static float deltaTime, smoothDeltaTime, time, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// The engine's part that the host runs: the live objects and one frame at a time.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		public static void Frame()
		{
			Time.deltaTime = Time.smoothDeltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Each(b => b.Once("Awake"));
			Each(b => b.Once("Start"));
			Each(b => b.Call("Update"));
			Each(b => b.RunRoutines());
			Each(b => b.Call("LateUpdate"));
			objects.RemoveAll(o => o.destroyAt <= Time.time);
			SceneManager.EndFrame();
		}

		// Enabled behaviours on active objects, as they stand when their turn comes.
		static void Each(Action<MonoBehaviour> step)
		{
			foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (behaviour.enabled && behaviour.gameObject.activeSelf)
					step(behaviour);
		}
	}
}
