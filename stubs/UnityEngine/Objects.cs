// Stand-in for the engine's scene objects (not the engine): only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

		// Clones a GameObject with its children and components; references inside the copied
		// tree point at the copies.
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(source, map);
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in map.Values.OfType<Component>())
				if (!(c is Transform)) Remap(c, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(c, mapped);
					} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						Array b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) b.SetValue(m, i);
						f.SetValue(c, b);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool isActive = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => isActive;
		public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool value)
		{
			isActive = value;
			if (!value) Host.DropRoutines();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.Attach(this);
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
			copy.transform.CopyLocal(source.transform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component clone = c.Clone();
				clone.Attach(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
				Copy(child.gameObject, map).transform.AttachTo(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach(GameObject go) => owner = go;
		internal virtual Component Clone() => (Component)MemberwiseClone();
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag => owner.tag;
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool isAwake, isStarted;

		internal override Component Clone()
		{
			var c = (MonoBehaviour)base.Clone();
			c.isAwake = c.isStarted = false;
			return c;
		}

		// Runs to the first yield now; the rest goes on after Update.
		public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
		public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		// The angles as last set, read back as they were; null after a rotation is set.
		Vector3? localEuler = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentTransform;
		public Transform root => parentTransform == null ? this : parentTransform.root;
		Quaternion parentRotation => parentTransform == null ? Quaternion.identity : parentTransform.rotation;

		public Vector3 localPosition { get => localPos; set => localPos = value; }

		public Vector3 position
		{
			get => parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos;
			set => localPos = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position);
		}

		public Quaternion localRotation
		{
			get => localRot;
			set { localRot = value; localEuler = null; }
		}

		public Quaternion rotation
		{
			get => parentRotation * localRot;
			set => localRotation = parentRotation.inverse * value;
		}

		public Vector3 localEulerAngles
		{
			get => localEuler ?? localRot.eulerAngles;
			set { localEuler = Mathf.Repeat360(value); localRot = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get => parentRotation.isIdentity ? localEulerAngles : rotation.eulerAngles;
			set
			{
				if (parentRotation.isIdentity) localEulerAngles = value;
				else rotation = Quaternion.Euler(value);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;

		// Keeps the world position and rotation.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool sameTurn = (p == null ? Quaternion.identity : p.rotation).Equals(parentRotation);
			AttachTo(p);
			position = pos;
			if (!sameTurn) rotation = rot;
		}

		internal void AttachTo(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		internal void CopyLocal(Transform t)
		{
			localPos = t.localPos;
			localRot = t.localRot;
			localEuler = t.localEuler;
			localScale = t.localScale;
		}

		// Finds a child by name, or by a path such as "a/b".
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
