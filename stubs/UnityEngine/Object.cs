// A plain stand-in of the Unity engine: objects, components and scripts, only what src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// With no delay the object is gone at once, for the rest of this frame too; Unity destroys
		/// it only after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			if (t > 0) Engine.Later(obj, t, () => obj.Kill());
			else obj.Kill();
		}

		internal virtual void Kill() => destroyed = true;

		// A copy of a GameObject with its components, as a prefab is instantiated.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			// Skip(1) passes over the Transform the new GameObject already made; a clone of a
			// script that had already started keeps started set and never gets Start, unlike
			// Unity.
			foreach (var c in source.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public GUIText guiText => GetComponent<GUIText>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c) {
			c.gameObject = this;
			c.destroyed = false;
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}

		internal override void Kill() {
			base.Kill();
			Engine.objects.Remove(this);
			foreach (var c in components) c.destroyed = true;
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public GUIText guiText => GetComponent<GUIText>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// This object's components and those of every object below it.
		public T[] GetComponentsInChildren<T>() where T : Component =>
			Engine.objects.Where(o => o.transform.Below(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();

		internal override void Kill() {
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal readonly List<IEnumerator> routines = new List<IEnumerator>();

		public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Send(methodName));

		// Runs to the first yield now; the rest is resumed once a frame.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) routines.Add(routine);
		}

		public void StartCoroutine(string methodName) {
			if (Send(methodName) is IEnumerator routine) StartCoroutine(routine);
		}

		// A message runs the script's method of that name, private or not, where it has one.
		internal object Send(string message, params object[] args) {
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// A plain field: setting it moves nothing, and children do not follow their parent's
		/// position, unlike Unity's transform hierarchy.
		/// </summary>
		public Transform parent;

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public void Translate(Vector3 translation) => position += rotation * translation;

		internal bool Below(Transform t) => this == t || (parent != null && parent.Below(t));
	}
}
