// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): the engine is not rebuilt; this runs the scripts headless. See Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// Unity's rule: a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroying a component here destroys its whole GameObject, because Owner maps it to its
		/// object. Unity instead removes only that component. DestroyImmediate behaves the same way
		/// here.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.DestroyLater(Owner(obj), t); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(Owner(obj)); }
		public static void DontDestroyOnLoad(Object obj) { Owner(obj).transform.Root().gameObject.keep = true; }

		public static T Instantiate<T>(T original) where T : Object {
			var source = Owner(original);
			var map = new Dictionary<object, object>();
			var clone = Engine.Building(() => Copy(source, null, map));
			clone.name = source.name + "(Clone)";
			// Like Unity, a clone gets the public fields; private state starts fresh.
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) {
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					if (typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					var value = field.GetValue(pair.Key);
					field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
				}
			}
			Engine.Refresh(clone);
			return original is GameObject ? (T)(object)clone : (T)(object)map[original];
		}

		private static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(source.name);
			copy.activeSelf = source.activeSelf;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.anchoredPosition = source.transform.anchoredPosition;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components.Skip(1)) {
				map[component] = copy.AddComponent(component.GetType());
			}
			foreach (Transform child in source.transform) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		internal static GameObject Owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, activeNow;
		private bool active = true;
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name) {
			this.name = name;
			// Every GameObject starts with a RectTransform here, unlike Unity, where a new
			// GameObject gets a plain Transform.
			components.Add(new RectTransform { gameObject = this });
			Engine.roots.Add(this);
			Engine.Refresh(this);
		}

		public bool activeSelf { get { return active; } internal set { active = value; } }
		public bool activeInHierarchy { get { return activeNow; } }

		public void SetActive(bool value) {
			if (active != value) {
				active = value;
				Engine.Refresh(this);
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				Engine.behaviours.Add(behaviour);
				if (activeNow) Engine.Enable(behaviour);
			}
			return component;
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToList()) {
				Engine.Call(component, methodName, value);
			}
		}

		public static GameObject Find(string name) {
			if (name.StartsWith("/")) {
				var parts = name.Substring(1).Split(new[] { '/' }, 2);
				var root = Engine.roots.FirstOrDefault(r => r.name == parts[0] && r.activeNow);
				var found = root == null || parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
				return found != null && found.activeNow ? found : null;
			}
			return Engine.roots.SelectMany(r => r.transform.Tree()).Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeNow);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine) {
			if (coroutine != null) coroutine.stopped = true;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		internal double resumeAt;
		internal WWW waitFor;

		internal bool Ready() {
			return waitFor != null ? waitFor.isDone : Time.time >= resumeAt;
		}

		internal void Step() {
			if (!routine.MoveNext()) {
				stopped = true;
				return;
			}
			waitFor = routine.Current as WWW;
			var wait = routine.Current as WaitForSeconds;
			resumeAt = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Vector2 anchoredPosition;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent) {
			// Local position, rotation and scale stay as they were, unlike Unity's SetParent,
			// which by default changes them so the world pose stays the same.
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Engine.roots.Add(gameObject);
			Engine.Refresh(gameObject);
		}

		public void SetAsFirstSibling() {
			var siblings = parentTransform != null ? parentTransform.children : null;
			if (siblings != null) {
				siblings.Remove(this);
				siblings.Insert(0, this);
			}
		}

		public Transform Find(string path) {
			var current = this;
			foreach (var part in path.Split('/')) {
				current = current.children.FirstOrDefault(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }
		internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }
	}

	public class RectTransform : Transform { }
}
