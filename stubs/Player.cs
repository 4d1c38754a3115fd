// Stand-in for the Unity player: the host's side of the engine, not Unity API. It holds the build's scene list
// and the loaded scene's objects, and runs frames in Unity's order.
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>The fixed physics step, and a frame's length unless Step is given another.</summary>
		public const float FrameTime = 0.02f;

		/// <summary>The build's scenes in order: each a name and the code that creates its objects.</summary>
		public static readonly List<(string name, Action build)> Scenes = new();

		internal static readonly List<GameObject> objects = new();
		internal static readonly Dictionary<string, GameObject> resources = new();
		internal static readonly List<Tweener> tweens = new();
		internal static HashSet<KeyCode> keysDown = new();
		internal static string activeScene;
		static HashSet<KeyCode> keysNext = new();
		static readonly HashSet<MonoBehaviour> started = new();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new();
		static readonly List<(double due, MonoBehaviour target, string method)> invokes = new();
		internal static float frameTime = FrameTime;
		static double time;
		static double fixedTime;

		/// <summary>Destroys the scene before, makes scene index the active one and runs its code.</summary>
		public static void LoadScene(int index)
		{
			foreach (var item in objects.Where(o => o.transform.parent == null).ToList())
			{
				Object.Destroy(item);
			}
			started.Clear();
			touching.Clear();
			invokes.Clear();
			tweens.Clear();
			activeScene = Scenes[index].name;
			Scenes[index].build();
		}

		/// <summary>Keeps the object out of the scene, for Instantiate to copy and Resources.Load to find by path.</summary>
		public static void Prefab(GameObject prefab, string path = null)
		{
			var tree = prefab.Tree().ToHashSet();
			objects.RemoveAll(tree.Contains);
			if (path != null)
			{
				resources[path] = prefab;
			}
		}

		/// <summary>The key goes down in the next frame.</summary>
		public static void Press(KeyCode key) => keysNext.Add(key);

		/// <summary>One frame: Start, FixedUpdate and physics once for each fixed step that has come due, Update, the
		/// Invoke calls due, the tweens.</summary>
		public static void Step(float frameTime = FrameTime)
		{
			Player.frameTime = frameTime;
			time += frameTime;
			keysDown = keysNext;
			keysNext = new();
			foreach (var behaviour in Behaviours().Where(started.Add))
			{
				Send(behaviour, "Start");
			}
			for (; fixedTime + FrameTime <= time + 1e-6; fixedTime += FrameTime)
			{
				Send("FixedUpdate");
				Physics();
			}
			Send("Update");
			foreach (var call in invokes.Where(i => i.due <= time + 1e-6).ToList())
			{
				invokes.Remove(call);
				if (!call.target.gameObject.destroyed)
				{
					Call(call.target, call.method);
				}
			}
			foreach (var tween in tweens.ToList())
			{
				tween.Advance();
			}
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay) => invokes.Add((time + delay, target, method));

		static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static void Send(string method)
		{
			foreach (var behaviour in Behaviours().Where(started.Contains))
			{
				Send(behaviour, method);
			}
		}

		static void Send(MonoBehaviour behaviour, string method, params object[] args)
		{
			if (!behaviour.gameObject.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
			{
				Call(behaviour, method, args);
			}
		}

		static void Call(MonoBehaviour behaviour, string method, params object[] args) => behaviour.GetType()
			.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);

		/// <summary>Moves each body by its velocity, then tells both objects of each overlap that has just begun.</summary>
		static void Physics()
		{
			var live = objects.Where(o => o.activeInHierarchy).ToList();
			foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
			{
				body.transform.position += (Vector3)body.velocity * FrameTime;
			}
			var colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			foreach (var moving in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
			{
				foreach (var other in colliders.Where(c => c.gameObject != moving.gameObject))
				{
					if (!moving.Overlaps(other))
					{
						touching.Remove((moving, other));
					}
					else if (touching.Add((moving, other)))
					{
						Message(moving.gameObject, other);
						Message(other.gameObject, moving);
					}
				}
			}
		}

		static void Message(GameObject target, Collider2D other)
		{
			foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(behaviour, "OnTriggerEnter2D", other);
			}
		}
	}
}
