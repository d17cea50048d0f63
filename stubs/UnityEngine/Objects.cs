// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and coroutines). Unity itself is not rebuilt: this keeps the
// hierarchy and runs the scripts' messages the way the engine does; Engine.cs drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !Dead(o); }

		/// <summary>
		/// Only a GameObject can be copied here, because a Component fails the cast with
		/// InvalidCastException; Unity also takes a component, copies its object and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(); }

		public static void Destroy(Object obj)
		{
			// A queued component is later destroyed together with its whole GameObject, since
			// DestroyQueued takes the object of each Component. Unity's Destroy on a component
			// removes just that component.
			if (!Dead(obj)) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (destroyed || value == active) return;
			if (value)
			{
				active = true;
				Engine.Activate(this);
			}
			else
			{
				List<GameObject> wasActive = Subtree().Where(o => o.activeInHierarchy).ToList();
				active = false;
				Engine.Deactivated(wasActive);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && !Engine.loading) Engine.Wake(script);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>The object itself first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : class
		{
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) child.gameObject.Collect(found);
		}

		/// <summary>Calls the method, private too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A name that no script has is passed over in silence here. Unity's SendMessage, with
			// its default RequireReceiver option, logs an error instead.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(script, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here. Unity also accepts a path of names joined by
			// slashes.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject o in child.gameObject.Subtree()) yield return o;
		}

		/// <summary>
		/// Copies the hierarchy and each script's fields; references into the copied hierarchy
		/// point at the copies. The copy is an active root.
		/// </summary>
		internal GameObject Clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneInto(null, map);
			copy.name = name + "(Clone)";
			foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type type = component.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						Object target = value as Object;
						Array array = value as Array;
						if (target != null && map.ContainsKey(target))
							field.SetValue(component, map[target]);
						else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
						{
							Array remapped = (Array)array.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								Object item = (Object)array.GetValue(i);
								if (item != null && map.ContainsKey(item)) remapped.SetValue(map[item], i);
							}
							field.SetValue(component, remapped);
						}
					}
			if (copy.active && !Engine.loading) Engine.Activate(copy);
			return copy;
		}

		GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.layer = layer;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components)
			{
				// MemberwiseClone also copies private fields and leaves lists and other non-Object
				// references shared by original and copy. Unity copies by serialization, so its
				// private fields without SerializeField start at their defaults and its lists are
				// copied.
				Component clone = (Component)component.Copy();
				clone.gameObject = copy;
				MonoBehaviour script = clone as MonoBehaviour;
				if (script != null) script.awoken = script.enabledNotified = script.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneInto(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script == null || !script.awoken || !gameObject.activeInHierarchy) return;
				if (value) Engine.Wake(script);
				else Engine.Quiet(script);
			}
		}

		public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledNotified, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine, null);
		}

		/// <summary>Starts a coroutine method, private too, that StopCoroutine can stop by name.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return Engine.Run(this, (IEnumerator)Engine.Send(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.method == methodName) c.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float until;
		internal WWW request;
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				List<GameObject> wasActive = gameObject.Subtree().Where(o => o.activeInHierarchy).ToList();
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				if (wasActive.Count > 0 && !gameObject.activeInHierarchy) Engine.Deactivated(wasActive);
				else if (wasActive.Count == 0 && gameObject.activeInHierarchy) Engine.Activate(gameObject);
			}
		}

		public Vector3 position
		{
			// Neither position nor rotation takes the parent's scale into account here. In Unity,
			// a scaled parent also scales its children's world offsets, and the parent setter
			// keeps the world scale by adjusting localScale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}
}
