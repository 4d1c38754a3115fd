// Stand-in for the Unity engine (UnityEngine): the scene objects, components and engine services that the
// game's scripts call, doing their real work on this machine. Player.cs runs the frames.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>Takes the object and its children out of the scene for good.</summary>
		public static void Destroy(Object obj)
		{
			var gameObject = (GameObject)obj;
			gameObject.transform.SetParent(null, false);
			foreach (var item in gameObject.Tree())
			{
				item.destroyed = true;
				Player.objects.Remove(item);
			}
		}

		/// <summary>Copies the object with its children, components and their field values into the scene.</summary>
		public static GameObject Instantiate(GameObject original, Transform parent = null)
		{
			var copy = original.Clone(parent);
			copy.name += "(Clone)";
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new();

		public Transform transform { get; private set; }

		/// <summary>A RectTransform among the components takes the place of the plain Transform.</summary>
		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (var type in components.Where(t => t != typeof(RectTransform)))
			{
				AddComponent(type);
			}
			Player.objects.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>The first active scene object of that name, else null.</summary>
		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, active = active };
			copy.components.Clear();
			foreach (var component in components)
			{
				var clone = copy.Attach(component.Copy());
				if (clone is Transform cloneTransform)
				{
					copy.transform = cloneTransform;
					cloneTransform.parentTransform = null;
					cloneTransform.children = new();
				}
			}
			copy.transform.SetParent(parent, false);
			foreach (var child in transform.children)
			{
				child.gameObject.Clone(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the method of that name, private ones included, after time seconds.</summary>
		public void Invoke(string methodName, float time) => Player.Schedule(this, methodName, time);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new();
		Quaternion local = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new(1, 1, 1);

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var worldPosition = position;
			var worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Quaternion localRotation { get => local; set => local = value.Normalized(); }

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? local : parent.rotation * local;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		/// <summary>Turns by the Euler angles in local space.</summary>
		public void Rotate(Vector3 eulers) => localRotation = local * Quaternion.Euler(eulers);
	}

	/// <summary>The transform of a UI object.</summary>
	public class RectTransform : Transform
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = new(1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new(1, 1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	/// <summary>A trigger box of this size around its object's position.</summary>
	public class Collider2D : Component
	{
		public Vector2 size = new(1, 1);

		internal bool Overlaps(Collider2D other)
		{
			var distance = transform.position - other.transform.position;
			return Math.Abs(distance.x) < (size.x + other.size.x) / 2 && Math.Abs(distance.y) < (size.y + other.size.y) / 2;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public enum KeyCode
	{
		Space,
		A,
	}

	public static class Input
	{
		/// <summary>True only in the frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) => Player.keysDown.Contains(key);
	}

	public static class Time
	{
		public static float deltaTime => Player.frameTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Gizmos
	{
		/// <summary>Editor drawing: there is no editor here, so nothing is drawn.</summary>
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public static class Resources
	{
		/// <summary>The prefab the player registered under that path, else null.</summary>
		public static T Load<T>(string path) where T : Object => Player.resources.GetValueOrDefault(path) as T;
	}

	public static class Random
	{
		static readonly System.Random random = new();

		/// <summary>An int from minInclusive up to maxExclusive, which is left out.</summary>
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	/// <summary>Int values kept in a file in the working directory, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Values => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new();

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static int GetInt(string key) => Values.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			var values = Values;
			values[key] = value;
			File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll() => File.Delete(FileName);
	}
}
