// Stand-in for the Unity engine: scene objects and their components.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Clones a GameObject into the scene with copies of its components and their field values.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.components.Clear();
			foreach (Component c in original.components) {
				clone.Attach(c.Copy());
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>
		/// Removes the object from the scene at once, so its scripts are skipped for the rest of
		/// this frame; Unity instead defers destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj) {
			Engine.objects.Remove(obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class RectTransform : Transform {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Creates the object in the scene; a RectTransform among the components replaces its Transform.
		/// </summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (Type type in components) {
				AddComponent(type);
			}
			Engine.objects.Add(this);
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null) AddComponent(required.type);
			}
			return Attach((Component)Activator.CreateInstance(type, true));
		}

		internal Component Attach(Component component) {
			component.gameObject = this;
			if (component is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}
	}
}
