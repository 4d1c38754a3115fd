// The host example: plays the Unity player's part on the stand-ins. It builds the two scenes, runs frames, takes
// typed input and prints what the screen shows. Usage is in README.md.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Register must come before LoadScene, which looks scenes up by index in Player.Scenes. The single
// Step runs every Start, so the first Show prints the state after setup.
Scenes.Register();
Player.LoadScene(0);
Player.Step();
Scenes.Show();
// Each line of input is one command, and the loop ends when ReadLine returns null at the end of
// input. A number runs that many frames. Any other non-blank line is first read as a key name,
// then as the name of an active object that has a Button. Blank lines only reprint.
for (string line; (line = Console.ReadLine()?.Trim()) != null;)
{
	if (int.TryParse(line, out var frames))
	{
		for (var i = 0; i < frames; i++)
		{
			Player.Step();
		}
	}
	else if (line != "")
	{
		// Only the KeyCode names defined in the UnityEngine stub parse here.
		if (Enum.TryParse<KeyCode>(line, out var key))
		{
			Player.Press(key);
		}
		else if (GameObject.Find(line)?.GetComponent<Button>() is Button button)
		{
			button.onClick.Invoke();
		}
		else
		{
			Console.WriteLine("No button " + line);
		}
		// A key press is queued for the next frame, and a click's effects only move on with a
		// frame. This one Step makes both visible in the Show that follows.
		Player.Step();
	}
	Scenes.Show();
}

/// <summary>The build's scenes, with blank placeholder art: objects with a SpriteRenderer and no picture.</summary>
public static class Scenes
{
	/// <summary>
	/// These are 0–255 channel values scaled to Unity's 0–1 range.
	/// </summary>
	static readonly Color Normal = new(231 / 255.0f, 226 / 255.0f, 207 / 255.0f);
	static readonly Color ScoreColor = new(215 / 255.0f, 115 / 255.0f, 116 / 255.0f);

	public static void Register()
	{
		// Clearing first lets Register be called again before each load without adding duplicate
		// scenes.
		Player.Scenes.Clear();
		// Index 0 holds only the Main object. Index 1 is the game scene.
		Player.Scenes.Add(("SampleScene", () => new GameObject("Main", typeof(Main))));
		Player.Scenes.Add(("GameScene", BuildGame));
	}

	/// <summary>Only what the scripts look up: the walls, Main, the obstacles, the ball and the trail prefab.</summary>
	static void BuildGame()
	{
		var tiles = new List<GameObject>();
		// The tiles list fills Up first, as indices 0–5, then Down, as 6–11. Each row has x = i −
		// 2.5, which gives −2.5, −1.5, …, 2.5.
		foreach (var (wall, y) in new[] { ("Up", 3f), ("Down", -3f) })
		{
			var row = Make(wall, 0, y, null);
			for (var i = 0; i < 6; i++)
			{
				var tile = Make("Tile" + i, i - 2.5f, y, row.transform, typeof(SpriteRenderer), typeof(Collider2D));
				tile.tag = "normal";
				tile.GetComponent<SpriteRenderer>().color = Normal;
				// Each tile has a Point child at 5/6 of its height, which is y 2.5 under Up and
				// −2.5 under Down.
				Make("Point", i - 2.5f, y * 2.5f / 3, tile.transform);
				tiles.Add(tile);
			}
		}
		var main = Make("Main", 0, 0, null, typeof(GameMain)).GetComponent<GameMain>();
		// tiles[2] is the Up tile at x −0.5, so it starts tagged "score" and is left out of
		// NotDeathList.
		main.d_score = tiles[2];
		main.d_score.tag = "score";
		main.d_score.GetComponent<SpriteRenderer>().color = ScoreColor;
		main.NotDeathList = tiles.Where(t => t != main.d_score).ToList();
		main.DeathList = new List<GameObject>();
		main.deathPrefabs = Prefab("Death", typeof(SpriteRenderer));
		main.diamondPrefabs = Prefab("Diamond", typeof(SpriteRenderer));
		main.ghost0 = Obstacle("ghost0", -2.7f, 1, typeof(Move));
		main.ghost1 = Obstacle("ghost1", 2.7f, -1, typeof(Move));
		// Player only sends Update and FixedUpdate to enabled behaviours, so both ghosts stay
		// still until something enables their Move.
		main.ghost0.GetComponent<Move>().enabled = main.ghost1.GetComponent<Move>().enabled = false;
		Obstacle("Saw", 2.8f, 0, typeof(MoveY));

		var ball = Make("Ball", 0, 0, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D), typeof(Rotate), typeof(TailLine));
		// With the default 1×1 tile box, the ball overlaps a tile once both |dx| and |dy| are
		// below (0.1 + 1) / 2 = 0.55.
		ball.GetComponent<Collider2D>().size = new Vector2(0.1f, 0.1f);
		ball.GetComponent<TailLine>().isOn = true;
		var rotate = ball.GetComponent<Rotate>();
		rotate.Main = main.gameObject;
		// tiles[8] is the Down tile at (−0.5, −3).
		rotate.target0 = tiles[8];
		rotate.target1 = Make("target1", -3, 3, null);
		rotate.target2 = Make("target2", 3, 3, null);
		rotate.target3 = Make("target3", -3, -3, null);
		rotate.target4 = Make("target4", 3, -3, null);
		for (var i = 1; i <= 3; i++)
		{
			// Children keep their order: Aim1–Aim3 are children 0–2, and Particles is child 3.
			Make("Aim" + i, 0, 0.3f * i, ball.transform, typeof(SpriteRenderer));
		}
		Make("Particles", 0, 0, ball.transform, typeof(ParticleSystem)).SetActive(false);
		// Prefab already takes the object out of the scene. This second call also files it under
		// the path that Resources.Load uses.
		Player.Prefab(Prefab("SingleTail", typeof(SpriteRenderer), typeof(SingleTail)), "Prefabs/SingleTail");
	}

	static GameObject Make(string name, float x, float y, Transform parent, params Type[] components)
	{
		var made = new GameObject(name, components);
		// SetParent keeps the world position by default, and the position is set afterwards, so x
		// and y are world coordinates whatever the parent.
		made.transform.SetParent(parent);
		made.transform.position = new Vector3(x, y);
		return made;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		var prefab = new GameObject(name, components);
		Player.Prefab(prefab);
		return prefab;
	}

	/// <summary>A deadly obstacle at a side.</summary>
	static GameObject Obstacle(string name, float x, float y, Type mover)
	{
		var obstacle = Make(name, x, y, null, typeof(SpriteRenderer), typeof(Collider2D), mover);
		obstacle.tag = "death";
		obstacle.GetComponent<Collider2D>().size = new Vector2(0.3f, 0.3f);
		return obstacle;
	}

	/// <summary>Prints the active scene, each shown panel with its texts, the ball and the walls.</summary>
	public static void Show()
	{
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
		// Without a UIRoot, the value is null and Children yields nothing, so no panels are
		// printed.
		var root = GameObject.Find("UIRoot")?.transform;
		foreach (var panel in Children(root).Where(p => p.gameObject.activeSelf))
		{
			var texts = Children(panel).Select(c => c.GetComponent<Text>()).Where(t => t != null && t.gameObject.activeSelf);
			// Newlines in a text are replaced so that each panel stays on one output line.
			Console.WriteLine(panel.name + ": " + string.Join("  ", texts.Select(t => t.name + "=\"" + t.text.Replace("\n", " ") + "\"")));
		}
		var ball = GameObject.Find("Ball")?.transform;
		if (ball != null)
		{
			Console.WriteLine($"Ball ({ball.position.x:0.00}, {ball.position.y:0.00}) angle {ball.rotation.eulerAngles.z:0.0}");
		}
		foreach (var wall in new[] { "Up", "Down" })
		{
			var tiles = GameObject.Find(wall)?.transform;
			if (tiles != null)
			{
				// PadRight(5) lines the two rows up under each other, because "Down" is four
				// letters.
				Console.WriteLine(wall.PadRight(5) + string.Join(" ", Children(tiles).Select(t => Mark(t.tag))));
			}
		}
	}

	static IEnumerable<Transform> Children(Transform parent) => Enumerable.Range(0, parent?.childCount ?? 0).Select(i => parent.GetChild(i));

	/// <summary>
	/// Tags other than these three, such as "normal", print as ".".
	/// </summary>
	static string Mark(string tag) => tag switch { "score" => "S", "diamond" => "D", "death" => "X", _ => "." };
}
