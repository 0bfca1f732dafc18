// Stand-in for Unity's objects, components and drawing types: only what the game's scripts and
// the host call. Drawing is only recorded, for the host's print of the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>The components of that type on active objects, in the order the objects were made.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		internal Object Copy() => (Object)MemberwiseClone();

		public static void Destroy(Object o) {
			// Destroying a component here destroys its whole object and all its children, and does
			// so at once; Unity removes only that component, and only after the current frame's
			// update.
			if (o is Component c) o = c.gameObject;
			if (o is GameObject go) {
				foreach (var t in go.transform.GetComponentsInChildren<Transform>(true)) {
					t.gameObject.destroyed = true;
					foreach (var component in t.gameObject.components) component.destroyed = true;
					Host.objects.Remove(t.gameObject);
				}
			}
			o.destroyed = true;
		}

		/// <summary>Keeps the root of the object's hierarchy across scene loads.</summary>
		public static void DontDestroyOnLoad(Object o) {
			(o is GameObject go ? go.transform : ((Component)o).transform).root.gameObject.persistent = true;
		}

		/// <summary>Copies a prefab's objects and components, points references inside it at the copies, and wakes them.</summary>
		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be passed here, or the cast throws; Unity also accepts a
			// component and returns its copy. Unity also adds a "(Clone)" suffix to the copied
			// root's name, which this stub does not.
			var root = CloneTree((GameObject)original, null, map);
			foreach (var copy in map.Values.OfType<Component>()) {
				for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(copy) is Object o && map.TryGetValue(o, out var mapped))
							field.SetValue(copy, mapped);
			}
			Host.Wake(root);
			return root;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(source.name) { layer = source.layer, awoken = false };
			go.SetActiveRaw(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parentTransform = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var component in source.components.Skip(1)) {
				// MemberwiseClone copies every field, private and unserialized ones included, and
				// leaves lists and arrays shared with the source; Unity's Instantiate gives fresh
				// copies of serialized fields only.
				var copy = (Component)component.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour behaviour) behaviour.started = false;
				go.components.Add(copy);
				map[component] = copy;
			}
			foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		internal bool awoken, persistent;
		public int layer;
		public Transform transform { get; }

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			awoken = !Host.building;
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal void SetActiveRaw(bool value) { active = value; }

		public void SetActive(bool value) {
			if (active == value) return;
			if (!value) Host.StopCoroutines(c => c.owner.transform.IsChildOf(transform));
			active = value;
			if (value) Host.Wake(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (awoken && activeInHierarchy && component is MonoBehaviour behaviour) Host.Awake(behaviour);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			void Collect(Transform t) {
				if (!includeInactive && !t.gameObject.activeInHierarchy) return;
				found.AddRange(t.gameObject.components.OfType<T>());
				foreach (var child in t.children) Collect(child);
			}
			Collect(transform);
			return found.ToArray();
		}
	}

	/// <summary>A real parent and child hierarchy; the scale is applied per axis.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root => parent == null ? this : parent.root;
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position {
			get => parent == null ? localPosition : parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) + parent.position;
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public bool IsChildOf(Transform t) => this == t || (parent != null && parent.IsChildOf(t));
		internal string Path => parent == null ? name : parent.Path + "/" + name;
	}

	public class RectTransform : Component {
		public Vector2 offsetMin, offsetMax;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine) {
			if (routine != null) routine.done = true;
		}

		public void StopAllCoroutines() => Host.StopCoroutines(c => c.owner == this);
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		/// <summary>
		/// The bounds are dropped here; Unity keeps them in the attribute's min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Any enabled camera on an active object counts here, the first one made; Unity's main is
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing here; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public class Texture : Object {
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object {
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(string name) { this.name = name; }

		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public void SetColor(string property, Color color) { colors[property] = color; }
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.black;
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The first read gives this renderer its own copy of the material.</summary>
		public Material material {
			get {
				if (!ownMaterial && sharedMaterial != null) {
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class LineRenderer : Renderer {
		internal Vector3[] positions = new Vector3[0];
		public int numPositions { get => positions.Length; set => Array.Resize(ref positions, value); }
		public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
		public Vector3 GetPosition(int index) => positions[index];
	}

	/// <summary>Records the parameters set on it; triggers count how often they were set.</summary>
	public class Animator : Behaviour {
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal Dictionary<string, string> parameters = new Dictionary<string, string>();

		public static int StringToHash(string name) {
			int hash = name.Aggregate(17, (h, c) => h * 31 + c);
			names[hash] = name;
			return hash;
		}

		public void SetBool(string name, bool value) { parameters[name] = value.ToString(); }
		public void SetBool(int hash, bool value) => SetBool(names[hash], value);
		public void SetTrigger(string name) { parameters[name] = (GetInteger(name) + 1).ToString(); }
		public void Play(int hash) { parameters["state"] = names[hash]; }
		public bool GetBool(string name) => GetParameter(name) == "True";
		public int GetInteger(string name) => int.TryParse(GetParameter(name), out int n) ? n : 0;
		public string GetParameter(string name) => parameters.TryGetValue(name, out var v) ? v : null;
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays while its clip's length runs (always, when looping); nothing is heard.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop;
		float startTime = float.NaN;

		public void Play() { startTime = Time.time; }
		public void Stop() { startTime = float.NaN; }
		/// <summary>
		/// Pitch is ignored here, so a clip counts as playing for its plain length; in Unity a
		/// higher pitch ends it sooner.
		/// </summary>
		public bool isPlaying => clip != null && !float.IsNaN(startTime) && (loop || Time.time < startTime + clip.length);
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}
