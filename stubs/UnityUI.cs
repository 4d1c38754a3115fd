// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement): buttons that run their
// listeners on a click, texts, and scene loading through Player.
namespace UnityEngine.UI
{
	public class Button : Component
	{
		public ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new();

			public void AddListener(Action call) => listeners.Add(call);

			/// <summary>A click.</summary>
			public void Invoke()
			{
				foreach (var call in listeners.ToList())
				{
					call();
				}
			}
		}
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Player.LoadScene(sceneBuildIndex);

		public static Scene GetActiveScene() => new() { name = Player.activeScene };
	}
}
