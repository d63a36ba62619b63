// A stand-in for the Unity engine: objects, game objects and their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool destroyed { get { return false; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies the object with its children: each component is made new and gets the original's
		// public fields, and a field that points inside the copy points at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast throws for anything but a GameObject, unlike Unity, which also clones a
			// component with its object and returns the copied component. Unity also copies
			// non-public fields marked for serialization, where this stub copies only public ones.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object v = f.GetValue(pair.Key);
					Object target;
					if (v is Object o && map.TryGetValue(o, out target)) v = target;
					else if (v is Object[] list)
					{
						var items = (Object[])list.Clone();
						for (int i = 0; i < items.Length; i++) if (items[i] != null && map.TryGetValue(items[i], out target)) items[i] = target;
						v = items;
					}
					f.SetValue(pair.Value, v);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map) if (pair.Value is MonoBehaviour b) Engine.Awaken(b);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.SetParent(parent, source.transform.localPosition, source.transform.localRotation);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Done at the end of the frame, children too; from now on the object gets no messages.
		public static void Destroy(Object obj)
		{
			// Anything but a GameObject is ignored in this stub, unlike Unity, where destroying a
			// component removes just that component.
			if (obj is GameObject g) Engine.Destroy(g);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.dying) foreach (Component c in g.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		internal bool dying;
		internal bool gone;
		internal bool inScene = true;

		internal override bool destroyed { get { return gone; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Awaken(b);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(g => g.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(g => g.tag == tag); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool destroyed { get { return gameObject.gone; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs to the first yield at once, then on each frame after Update.
		public void StartCoroutine(System.Collections.IEnumerator routine)
		{
			var c = new Engine.Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Step(c);
		}
	}

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value.x, value.y, value.z); } }
		/// <summary>
		/// Read-only and internal here, unlike Unity, where localRotation is public and settable.
		/// </summary>
		internal Quaternion localRotation { get { return localRot; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
			set { localPos = parentT == null ? value : Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		// Keeps the world pose, as the engine does.
		public Transform parent
		{
			get { return parentT; }
			set { Vector3 p = position; Quaternion r = rotation; SetParent(value, p, r); position = p; rotation = r; }
		}

		internal void SetParent(Transform value, Vector3 local, Quaternion localRotation)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = value;
			if (value != null) value.children.Add(this);
			localPos = local;
			localRot = localRotation;
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0) rotation = Quaternion.LookRotation(d);
		}

		public Vector3 InverseTransformPoint(Vector3 point) { return Inverse(rotation) * (point - position); }

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	}
}
