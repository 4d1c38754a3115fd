/*
 * xUnit tests that drive the example's two scenes through the player loop. Most of them start from
 * Load, which registers the scenes, loads one and runs one frame. They then act through Click,
 * Land or queued key presses and read the results from objects found by name. The static lookup
 * properties call Find on every use, so they always see the objects of the scene currently loaded.
 * PlayerPrefs lives in a file in the working directory, so tests that depend on the saved best
 * score delete it first.
 */
using QFramework;
using QFramework.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/jobs.md, run through the example's scenes and the player loop.</summary>
public class GameTests
{
	static GameObject Ball => GameObject.Find("Ball");

	static Rotate Rotate => Ball.GetComponent<Rotate>();

	static Rigidbody2D Body => Ball.GetComponent<Rigidbody2D>();

	static GameMain Main => GameObject.Find("Main").GetComponent<GameMain>();

	static GamePanel Panel => GameObject.Find("GamePanel").GetComponent<GamePanel>();

	static MainPanel MainMenu => GameObject.Find("MainPanel").GetComponent<MainPanel>();

	/// <summary>
	/// The single Step is what runs each behaviour's Start after the scene's objects are built.
	/// </summary>
	static void Load(int scene)
	{
		Scenes.Register();
		Player.LoadScene(scene);
		Player.Step();
	}

	static void Run(int frames)
	{
		for (var i = 0; i < frames; i++)
		{
			Player.Step();
		}
	}

	/// <summary>
	/// Listeners run at once. The following frame lets Update, Invoke calls and tweens react.
	/// </summary>
	static void Click(string button)
	{
		GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
		Player.Step();
	}

	/// <summary>Opens the game and lets the ball fall onto its first tile, a normal one.</summary>
	static void Play()
	{
		// 60 frames of 0.02 s give the ball 1.2 s to reach its first tile.
		Load(0);
		Click("PlayBtn");
		Run(60);
	}

	static void RunUntilLanded()
	{
		// A zero vertical velocity is taken as landed, with a cap of 150 frames (3 s). The extra 6
		// frames let the landing's effects settle.
		for (var i = 0; i < 150 && Body.velocity.y != 0; i++)
		{
			Player.Step();
		}
		Run(6);
	}

	/// <summary>Sends the ball straight at the tile and runs until it has landed.</summary>
	static void Land(GameObject tile)
	{
		// For an Up tile at y 3, the ball starts at y 2 and moves up at 3 per second, so 0.06 per
		// fixed step. After 8 steps y is 2.48, and the gap to the tile is below 0.55, so they
		// overlap.
		var up = tile.transform.parent.name == "Up";
		Ball.transform.position = new Vector3(tile.transform.position.x, up ? 2 : -2);
		Body.velocity = new Vector2(0, up ? 3 : -3);
		RunUntilLanded();
	}

	/// <summary>
	/// Each entry is the ball's z angle after one more frame, in [0, 360).
	/// </summary>
	static List<float> Swing(int frames) => Enumerable.Range(0, frames).Select(_ =>
	{
		Player.Step();
		return Ball.transform.rotation.eulerAngles.z;
	}).ToList();

	[Fact]
	public void MainMenuOpensAndSlidesTheTitleAway()
	{
		Load(0);
		Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
		Assert.Equal(new Vector2(1080, 1920), UIRoot.Instance.ReferenceResolution);
		var title = MainMenu.Title;
		// Title has no children as the panel is built, so five parts are added for the slide to
		// move.
		for (var i = 0; i < 5; i++)
		{
			new GameObject("Part" + i, typeof(RectTransform)).transform.SetParent(title, false);
		}
		Run(8);
		Assert.Equal(0, title.GetChild(0).localPosition.x);
		Run(80);
		// After 88 frames, the first two parts have gone left to −300 and the other three right to
		// 300.
		Assert.Equal(new[] { -300f, -300f, 300f, 300f, 300f }, Enumerable.Range(0, 5).Select(i => title.GetChild(i).localPosition.x));
	}

	[Fact]
	public void MainMenuShowsTheSavedBestScore()
	{
		PlayerPrefs.DeleteAll();
		Load(0);
		// With no saved score, the best-score text stays empty.
		Assert.Equal("", MainMenu.ScoreMax.text);
		PlayerPrefs.SetInt("Score", 12);
		Load(0);
		Assert.Equal("MAX:12", MainMenu.ScoreMax.text);
	}

	[Fact]
	public void PlayOpensTheGameAndSendsTheBallToItsFirstTile()
	{
		Load(0);
		Click("PlayBtn");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("MainPanel"));
		Assert.NotNull(Panel);
		Assert.Equal(45, Rotate.leftMax, 3);
		Assert.Equal(315, Rotate.rightMax, 3);
		// target0 is at (−0.5, −3) and the ball starts at the origin, so the expected velocity is
		// 3 × (−0.164, −0.986) ≈ (−0.49, −2.96).
		var toward = Rotate.target0.transform.position.normalized;
		Assert.Equal(3 * toward.x, Body.velocity.x, 3);
		Assert.Equal(3 * toward.y, Body.velocity.y, 3);
	}

	[Fact]
	public void MenuOpensAndGoesBackInBothScenes()
	{
		Load(0);
		Click("MenuBtn");
		Assert.Null(GameObject.Find("MainPanel"));
		Click("BackBtn");
		Assert.Null(GameObject.Find("MenuPanel"));
		Assert.NotNull(GameObject.Find("MainPanel"));
		Click("PlayBtn");
		Click("MenuBtn");
		Assert.NotNull(GameObject.Find("MenuPanel"));
		Assert.NotNull(GameObject.Find("GamePanel"));
		Click("BackBtn");
		Assert.Null(GameObject.Find("MenuPanel"));
		Assert.NotNull(GameObject.Find("GamePanel"));
	}

	[Fact]
	public void BallSwingsAcrossZeroOnTheLowerWallAndAround180OnTheUpper()
	{
		Play();
		var angles = Swing(400);
		// On the lower wall, the angle stays below 46 or above 314, so it wraps across 0. A value
		// above 355 shows that it really crossed.
		Assert.All(angles, a => Assert.True(a < Rotate.leftMax + 1 || a > Rotate.rightMax - 1, a.ToString()));
		Assert.Contains(angles, a => a > 355);
		Assert.Contains(angles, a => a > Rotate.leftMax - 1 && a < 180);
		Assert.Contains(angles, a => a < Rotate.rightMax + 1 && a > 180);

		// On an Up tile, the swing instead stays between about 44 and 316, through 180.
		Land(Main.NotDeathList.First(t => t.transform.parent.name == "Up"));
		angles = Swing(400);
		Assert.All(angles, a => Assert.InRange(a, Rotate.leftMax - 1, Rotate.rightMax + 1));
		Assert.InRange(angles.Min(), Rotate.leftMax - 1, Rotate.leftMax);
		Assert.InRange(angles.Max(), Rotate.rightMax, Rotate.rightMax + 1);
	}

	[Fact]
	public void TapAndKeyLaunchAlongTheFacingOncePerLanding()
	{
		Play();
		Run(20);
		var angle = Ball.transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
		Click("TouchButton");
		// A launch sends the ball at speed 3 along (−sin, cos) of its facing. At 30° that is
		// (−1.5, 2.598).
		Assert.Equal(-3 * MathF.Sin(angle), Body.velocity.x, 3);
		Assert.Equal(3 * MathF.Cos(angle), Body.velocity.y, 3);
		// Child 0 is Aim1, which is hidden once the ball is in flight.
		Assert.False(Ball.transform.GetChild(0).gameObject.activeSelf);
		var flying = Body.velocity;
		Player.Press(KeyCode.A);
		Player.Step();
		// A second key press while flying leaves the velocity unchanged.
		Assert.Equal(flying, Body.velocity);

		Land(Main.NotDeathList.First());
		Player.Press(KeyCode.A);
		// A frame shorter than the fixed step runs no FixedUpdate: the key still launches.
		Player.Step(Player.FrameTime / 2);
		angle = Ball.transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
		// After the Up landing, the x sign depends on Rotate.down.
		Assert.Equal((Rotate.down ? -3 : 3) * MathF.Sin(angle), Body.velocity.x, 3);
		Assert.Equal(3 * MathF.Cos(angle), Body.velocity.y, 3);
	}

	[Fact]
	public void LandingScoresByTheTilesTag()
	{
		Play();
		var main = Main;
		// The first landing from Play counts 1 point and leaves one deadly tile.
		Assert.Equal(1, main.GameScore);
		Assert.Single(main.DeathList);

		var normal = main.NotDeathList.First(t => t.transform.parent.name == "Up");
		Land(normal);
		Assert.Equal(2, main.GameScore);
		Assert.Equal(2, main.DeathList.Count);
		Assert.DoesNotContain(normal, main.DeathList);
		// Each deadly tile is expected to have two children: its Point and one more.
		Assert.All(main.DeathList, t => Assert.Equal(("death", 2), (t.tag, t.transform.childCount)));
		Assert.Equal(normal.transform.position.x, Ball.transform.position.x, 3);
		// The ball ends on the Up tile's x, at y 2.4, just inside the wall.
		Assert.Equal(2.4f, Ball.transform.position.y, 3);
		Assert.False(Rotate.down);

		var score = main.d_score;
		Land(score);
		// A score tile adds 5, from 2 to 7, and the deadly tiles go back to a single one.
		Assert.Equal(7, main.GameScore);
		Assert.Single(main.DeathList);
		Assert.Equal("normal", score.tag);
		Assert.NotEqual(score, main.d_score);
		main.d_score.tag = "score";
		Land(main.d_score);
		Assert.Single(main.DeathList);

		var diamond = main.d_score;
		// The test re-tags the score tile so that the diamond rule can be checked.
		diamond.tag = "diamond";
		var deadly = main.DeathList[0];
		Land(diamond);
		Assert.True(main.GameScore >= 22);
		Assert.Empty(main.DeathList);
		Assert.NotEqual("death", deadly.tag);
		// The former deadly tile keeps two children only if it became a diamond.
		Assert.Equal(deadly.tag == "diamond" ? 2 : 1, deadly.transform.childCount);
		Assert.NotEqual(diamond, main.d_score);
		Assert.Equal(main.GameScore.ToString(), Panel.Score.text);
	}

	[Fact]
	public void DeathKeepsTheBestScoreAndTheResultRetriesOrLeaves()
	{
		PlayerPrefs.DeleteAll();
		Play();
		Land(Main.d_score);
		var best = Main.GameScore;
		// A known colour lets the test check that the death particles copy the ball's colour.
		Ball.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.4f, 0.6f);
		Land(Main.DeathList[0]);
		Assert.Equal(best, PlayerPrefs.GetInt("Score"));
		Assert.Equal((best.ToString(), "BEST:\n" + best, ""), (Panel.MaxScore.text, Panel.BestScore.text, Panel.Score.text));
		var overlay = Panel.Main.gameObject;
		Assert.True(overlay.activeSelf);
		Assert.False(Ball.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f), Ball.transform.GetChild(3).GetComponent<ParticleSystem>().startColor);
		Run(30);
		// After 30 frames, the ball's alpha has faded to 0.
		Assert.Equal(0, Ball.GetComponent<SpriteRenderer>().color.a);

		Click("Retry");
		Assert.False(overlay.activeSelf);
		Assert.Equal(0, Main.GameScore);
		Run(60);
		// Dying again at 1 point leaves the saved best, and the panel shows both values.
		Land(Main.DeathList[0]);
		Assert.Equal(best, PlayerPrefs.GetInt("Score"));
		Assert.Equal(("1", "BEST:\n" + best), (Panel.MaxScore.text, Panel.BestScore.text));

		Click("Back");
		Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("GamePanel"));
		Assert.Equal("MAX:" + best, MainMenu.ScoreMax.text);
	}

	[Fact]
	public void PastThirtyPointsTheGhostsMoveAndTheSwingFollowsTheScore()
	{
		Play();
		var ghosts = new[] { GameObject.Find("ghost0"), GameObject.Find("ghost1") };
		// Score tiles are landed on until the score passes 30.
		while (Main.GameScore <= 30)
		{
			Assert.All(ghosts, g => Assert.False(g.GetComponent<Move>().enabled));
			Assert.Equal(0.4f, Rotate.speed);
			Land(Main.d_score);
		}
		Assert.All(ghosts, g => Assert.True(g.GetComponent<Move>().enabled));
		// The swing speed follows the score: 35 points give 0.7.
		Assert.Equal(Main.GameScore / 50f, Rotate.speed);
		var x = ghosts[0].transform.position.x;
		Player.Step();
		Assert.NotEqual(x, ghosts[0].transform.position.x);
	}

	[Fact]
	public void ObstaclesTurnBackPastTheirLimitsAndSpin()
	{
		// Scene 1 is loaded directly, and ghost1 is enabled by hand because it starts disabled.
		Load(1);
		var ghost = GameObject.Find("ghost1").transform;
		ghost.GetComponent<Move>().enabled = true;
		var saw = GameObject.Find("Saw").transform;
		var spin = saw.rotation.eulerAngles.z;
		var xs = new List<float>();
		var ys = new List<float>();
		for (var i = 1; i <= 600; i++)
		{
			Player.Step();
			xs.Add(ghost.position.x);
			ys.Add(saw.position.y);
		}
		Assert.InRange(xs.Min(), -2.53f, -2.51f);
		Assert.True(xs[^1] > xs.Min());
		Assert.InRange(ys.Min(), -2.57f, -2.51f);
		Assert.InRange(ys.Max(), 2.51f, 2.57f);
		// The spin is one degree per frame: 600 frames give 600 mod 360 = 240.
		Assert.Equal(600 % 360, ghost.rotation.eulerAngles.z, 1);
		Assert.Equal((spin + 600) % 360, saw.rotation.eulerAngles.z, 1);
	}

	[Fact]
	public void TrailDropsCopiesThatShrinkAndVanishAfterOneSecond()
	{
		Load(1);
		Ball.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.4f, 0.6f);
		GameObject tail = null;
		for (var i = 0; i < 10 && tail == null; i++)
		{
			Player.Step();
			tail = GameObject.Find("SingleTail(Clone)");
		}
		Assert.Equal(Ball.transform.position, tail.transform.position);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f), tail.GetComponent<SpriteRenderer>().color);
		// With isOn false, no new copies appear, so the one found is the only one checked.
		Ball.GetComponent<TailLine>().isOn = false;
		Run(25);
		Assert.InRange(tail.transform.localScale.x, 0.1f, 0.9f);
		Run(20);
		Assert.NotNull(GameObject.Find("SingleTail(Clone)"));
		Run(10);
		// The copy lasts one second, which is 50 frames of 0.02 s. It is still there 45 frames
		// after being found and gone 10 frames later.
		Assert.Null(GameObject.Find("SingleTail(Clone)"));
	}

	[Fact]
	public void ProbilityHelperPicksAmongItsValuesAndKeepsTheEdges()
	{
		var picks = Enumerable.Range(0, 300).Select(_ => ProbilityHelper.RandomValueFrom("a", "b", "c")).ToList();
		// With 300 picks, missing any one value has a chance of 3 × (2/3)^300, which is
		// negligible.
		Assert.Equal(new[] { "a", "b", "c" }, picks.Distinct().Order());
		Assert.All(Enumerable.Range(0, 200), _ => Assert.True(ProbilityHelper.PercentProbability(100)));
		Assert.All(Enumerable.Range(0, 200), _ => Assert.False(ProbilityHelper.PercentProbability(0)));
	}
}
