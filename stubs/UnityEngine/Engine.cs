// Stand-in for the Unity engine (Unity cannot run here): objects, components, the scene and the
// lifecycle calls that the engine makes by method name. Engine is the host's side, not Unity's.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed component leaves its object; a destroyed object leaves the scene with its children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Removal here takes effect at once, unlike Unity, which delays destroying until after
			// the current frame's update loop.
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			Engine.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Objects below that become active in the hierarchy wake and enable; those that stop being so disable.
		/// </summary>
		public void SetActive(bool value)
		{
			List<GameObject> tree = transform.GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToList();
			List<bool> before = tree.Select(o => o.activeInHierarchy).ToList();
			active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].activeInHierarchy != before[i])
				{
					foreach (Component component in tree[i].components.ToArray())
					{
						Engine.Turn(component, !before[i]);
					}
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
			{
				Engine.Turn(component, true);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Calls the method on every component that has it, quietly where none has.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			// Where no component has the method, this stub does nothing, unlike Unity, whose
			// default options log an error.
			foreach (Component component in components.ToArray())
			{
				Engine.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			// This stub includes components of inactive children, unlike Unity, whose
			// GetComponentsInChildren skips them by default.
			return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled != value && gameObject.activeInHierarchy)
				{
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
				}
				isEnabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { behaviour = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		}
	}

	/// <summary>
	/// The host's side of the engine: runs frames, empties the scene, finds objects by name.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour behaviour;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static float now;

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
			{
				Call(behaviour, "Update");
			}
			foreach (Timer timer in timers.ToArray())
			{
				for (; timer.due <= now && timer.behaviour.gameObject.activeInHierarchy; timer.due += timer.rate)
				{
					Call(timer.behaviour, timer.method);
				}
			}
		}

		public static void Clear()
		{
			objects.Clear();
			timers.Clear();
			now = 0;
		}

		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		/// <summary>
		/// Awake the first time a component is active in the hierarchy, then OnEnable; OnDisable when it stops.
		/// </summary>
		internal static void Turn(Component component, bool on)
		{
			if (on && !component.awoken)
			{
				component.awoken = true;
				Call(component, "Awake");
			}
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.enabled)
			{
				Call(component, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Call(object target, string methodName, params object[] args)
		{
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName)
					{
						method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
						return;
					}
				}
			}
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentTransform;
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			// Only the parent positions are added here; Unity also applies each parent's rotation
			// and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 forward
		{
			get
			{
				float x = rotation.eulerAngles.x * Mathf.Deg2Rad, y = rotation.eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3((float)(System.Math.Sin(y) * System.Math.Cos(x)), (float)-System.Math.Sin(x), (float)(System.Math.Cos(y) * System.Math.Cos(x)));
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			// This stub ignores relativeTo and just adds Euler angles, unlike Unity, which
			// composes the rotation in the given space.
			rotation = Quaternion.Euler(rotation.eulerAngles.x + xAngle, rotation.eulerAngles.y + yAngle, rotation.eulerAngles.z + zAngle);
		}
	}
}
