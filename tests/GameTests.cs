/*
 * Plays the whole game headlessly under xUnit. Each test seeds Random, boots through Player, feeds
 * text commands such as pointer moves, button presses and waits, then reads back scene objects and
 * the console transcript. The helpers near the top wrap common sequences: booting, reaching a task
 * with a chosen item, and dragging to the goal. Others read text, sprite names and playing clips.
 * Assertions about sounds and scores rest on the lines the game writes to standard output, which
 * the constructor captures.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test boots the game as the player does and plays it with the player's commands.
public class GameTests {
	/// <summary>
	/// Collects everything written to Console during one test; xUnit builds a new instance for each
	/// test, so each transcript starts empty.
	/// </summary>
	StringWriter console = new StringWriter();

	public GameTests() {
		// Console.SetOut is process-wide, which is why HelperTests.cs turns off parallel test runs
		// for the assembly.
		Console.SetOut(console);
	}

	// Random.seed fixes the draws: the first task is vampire with 14, pot 1, fire 3, baby 11, bull 17,
	// orange 0, ramp 6; 37 draws vampire, bull, baby.
	static void Boot(int seed) {
		// The seed must be set before Boot so that every draw made from boot onward repeats.
		UnityEngine.Random.seed = seed;
		Player.Boot();
	}

	static void Play(params string[] commands) {
		foreach (string command in commands)
			Player.Command(command);
	}

	static PickableItemInfo Item(string name) {
		// List.Find returns null when no entry has that name, and Pick would then pass that null
		// straight to Initialize.
		return PickableItemLookup.items.Find(i => i.name == name);
	}

	// Plays pregame, gives the first item on the pick scene to the player and picks it; the first task
	// has just begun.
	static void Pick(int seed, PickableItemInfo item) {
		Boot(seed);
		// Eleven seconds covers pregame; the pregame test sees the level become pick by 8.5 + 0.5
		// + 1.6 = 10.6 s.
		Play("wait 11");
		// Overwrites the first dealt item, so the test chooses what is picked whatever the seed
		// dealt.
		GameObject.Find("PickableItems").GetComponentInChildren<PickableItem>().Initialize(item);
		// Screen (200, 200) is over the first item, as the hover test shows; the 1.1 s wait spans
		// a scene change, which ChangeScenes needs 0.5 + 0.6 s for.
		Play("move 200 200", "down", "up", "wait 1.1");
	}

	static string Text(string name) {
		// Takes the first TextMesh at or under the named object, so the text may sit on the object
		// or on a child.
		return GameObject.Find(name).GetComponentInChildren<TextMesh>().text;
	}

	static string Sprite(Transform t) {
		Sprite sprite = t.GetComponent<SpriteRenderer>().sprite;
		// Yields null for an empty renderer, which the tests use for a host head with no reaction.
		return sprite == null ? null : sprite.name;
	}

	static string Clip(GameObject g) {
		// A stopped animation reads as null rather than the name of its last clip.
		return g.animation.isPlaying ? g.animation.current.name : null;
	}

	static Transform Spawned() {
		// Whatever the task spawns is taken as the first child of Target.
		return GameObject.Find("Target").transform.GetChild(0);
	}

	static void DragToGoal() {
		// Presses at screen (110, 90), which the camera maps to 2.9 left and 2.1 below its own x,
		// y. It drags through (400, 150) to (610, 190) and releases there; the 0.1 s lets the
		// score be reported.
		Play("move 110 90", "down", "move 400 150", "move 610 190", "up", "wait 0.1");
	}

	[Fact]
	public void PregameShowsThreeDistinctTasksWithTheIntroThenPick() {
		Boot(1);
		Play("wait 8.5");
		// The scratch sound must not be heard by 8.5 s but must be by 9 s, which brackets its
		// timing.
		Assert.StartsWith("sound drumroll\nsound cheer\n", console.ToString());
		Assert.DoesNotContain("dj_scratch", console.ToString());
		Assert.Equal(new[] { "Cook a stew", "Slay a vampire", "Calm a baby" }, new[] { Text("t1frame"), Text("t2frame"), Text("t3frame") });
		Assert.Equal("baby", Sprite(GameObject.Find("t3frame").transform.FindChild("icon")));
		Play("show");
		// The show command prints each object with its position and text, so the layout can be
		// checked as a string.
		Assert.Contains("t1frame/text 150,300 text \"Cook a stew\"", console.ToString());
		Play("wait 0.5");
		Assert.Contains("sound dj_scratch", console.ToString());
		Play("wait 1.6");
		Assert.Equal("pick", Application.loadedLevelName);
	}

	[Fact]
	public void ChangeScenesClosesTheCurtainsLoadsOpensAndRunsTheHook() {
		Boot(1);
		GameObject switcher = GameObject.Find("SceneSwitcher");
		SceneSwitcher.Instance.ChangeScenes("postgame");
		// After 0.5 s the curtains are still closing on the old level; the new level only appears
		// by 1.1 s.
		Play("wait 0.5");
		Assert.Equal("CurtainsClose", Clip(switcher));
		Assert.Equal("pregame", Application.loadedLevelName);
		Play("wait 0.6");
		Assert.Equal("postgame", Application.loadedLevelName);
		Assert.Equal("CurtainsOpen", Clip(switcher));
		Assert.Equal("0 0", Text("Score"));
		Assert.Equal("Host_happy", Clip(GameObject.Find("Host")));
	}

	[Fact]
	public void PickDealsDistinctItemsGrowsOnHoverAndPicksOnClick() {
		Boot(1);
		Play("wait 11");
		PickableItem[] items = GameObject.Find("PickableItems").GetComponentsInChildren<PickableItem>();
		// Three distinct names among the dealt items show this seed's deal has no repeats.
		Assert.Equal(3, items.Select(i => i.info.name).Distinct().Count());
		Assert.Equal(items[2].info.name, Sprite(items[2].transform.GetChild(0)));
		Assert.Equal("Cook a stew", Text("t1frame"));
		Assert.Equal("Host_happy", Clip(GameObject.Find("Host")));
		Play("move 200 200");
		Assert.Equal("ItemGrow", Clip(items[0].transform.GetChild(0).gameObject));
		// Moving the pointer off the item's box starts the shrink clip, undoing the grow.
		Play("move 200 500");
		Assert.Equal("ItemShrink", Clip(items[0].transform.GetChild(0).gameObject));
		Play("move 200 200", "down", "up");
		// Clicking logs the item's name and then the jpop sound, in that order.
		Assert.Contains("name: " + items[0].info.name + "\nsound jpop", console.ToString());
		Play("wait 1.1");
		Assert.Equal("dragndrop_task", Application.loadedLevelName);
		Assert.Equal("Cook a stew", Text("taskframe"));
	}

	[Fact]
	public void AThrownVulnerabilityKillsTheVampireWithBlood() {
		Pick(14, Item("garlic"));
		Assert.Equal("fight_task", Application.loadedLevelName);
		Play("wait 1");
		// Garlic on the vampire reports 10 and switches the spawned sprite to its hit version.
		Assert.Contains("new score: 10", console.ToString());
		Assert.Equal("vampire_hit", Sprite(Spawned()));
		Assert.Contains(GameObject.Find("BloodSpurtsManager").GetComponentsInChildren<ParticleSystem>(), p => p.isPlaying);
	}

	[Theory]
	[InlineData(14, "pickle", "3", false, false)]
	[InlineData(17, "hatchet", "8.5", true, false)]
	[InlineData(11, "shuriken", "2", true, false)]
	[InlineData(11, "smartphone", "7", false, true)]
	public void EnemiesScoreHitsFromTraitsTheBabyInverted(int seed, string item, string reported, bool dies, bool softHit) {
		Pick(seed, Item(item));
		Play("wait 1");
		Assert.Contains("new score: " + reported + "\n", console.ToString());
		Transform enemy = Spawned();
		// Death shows either as a sprite on the enemy itself or as a non-kinematic Rigidbody2D,
		// which the engine's frame loop then moves.
		Assert.Equal(dies, Sprite(enemy) != null || (enemy.rigidbody2D && !enemy.rigidbody2D.isKinematic));
		if (enemy.name.Contains("baby")) {
			Transform head = enemy.FindChild("babyhead");
			Assert.Equal(softHit, Sprite(head) == "babyhead_hit");
			// GetComponentsInChildren counts the head itself, so 1 means no children after a soft
			// hit and 3 means two remain otherwise.
			Assert.Equal(softHit ? 1 : 3, head.GetComponentsInChildren<Transform>().Length);
		}
	}

	[Fact]
	public void ADraggedItemScoresOnceReleasedOnTheGoal() {
		Pick(1, Item("pickle"));
		Transform item = GameObject.Find("DraggableItem").transform;
		Play("move 110 90", "down", "move 400 150", "move 610 190");
		// While held, the item's child body is kinematic, so it follows the pointer instead of
		// being moved by physics.
		Assert.True(item.GetChild(0).rigidbody2D.isKinematic);
		Assert.Equal(2, item.position.x, 3);
		Assert.Equal(-1, item.position.y, 3);
		// Hovering over the goal for half a second without releasing must not score.
		Play("wait 0.5");
		Assert.DoesNotContain("new score", console.ToString());
		Play("up", "wait 0.1");
		Assert.Contains("new score: 11.5", console.ToString());
		Assert.Equal(1, item.position.z);
		Assert.True(Spawned().GetComponentInChildren<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void FireFlamesOnlyOverSevenAndEmitsFiveTimesTheScore() {
		Pick(3, Item("pickle"));
		// Pickle on the fire reports 4, so one emitter runs with 5 × 4 = 20 particles. Santahat
		// gets two emitters of 50, which is five times a score of 10.
		DragToGoal();
		Assert.Contains("new score: 4", console.ToString());
		Assert.Equal(new[] { 20 }, Spawned().GetComponentsInChildren<ParticleEmitter>().Select(e => e.particleCount));
		Pick(3, Item("santahat"));
		DragToGoal();
		Assert.Equal(new[] { 50, 50 }, Spawned().GetComponentsInChildren<ParticleEmitter>().Select(e => e.particleCount));
	}

	[Fact]
	public void AnOrangeSquishesOverFive() {
		// A hand-built item keeps the numbers under the test's control, with seed 0 giving the
		// orange task.
		Pick(0, new PickableItemInfo("anvil", 0, 4, 0, 0, 8, 0, 0));
		DragToGoal();
		Assert.Contains("new score: 7", console.ToString());
		Assert.Equal("orange_squished", Sprite(Spawned()));
		Assert.True(Spawned().GetComponentInChildren<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void TheRampScoresTheSecondsLeft() {
		Pick(6, Item("cat"));
		// At 2.9 s into a count that runs out after 10 s the timer shows 7, and a drop then scores
		// that 7.
		Play("wait 2.9");
		Assert.Equal("7", Text("Timer"));
		DragToGoal();
		Assert.Contains("new score: 7", console.ToString());
	}

	[Fact]
	public void TheRampTimesOutAtZero() {
		Pick(6, Item("cat"));
		// After the full count the timer disables itself and the task reports zero.
		Play("wait 10");
		Assert.False(GameObject.Find("Timer").GetComponent<Timer>().enabled);
		Assert.Contains("new score: 0", console.ToString());
		Assert.Equal("host_head_confusion", Sprite(GameObject.Find("Host").transform.FindChild("head")));
	}

	[Fact]
	public void ScoresReactOutsideThreeToSevenAndShowTensAndUnits() {
		Pick(1, Item("pickle"));
		GameManager game = GameManager.Instance;
		Transform head = GameObject.Find("Host").transform.FindChild("head");
		// 7 and 3 keep the host head free of a reaction sprite; their total of 10 is shown as tens
		// and units, "1 0".
		game.ReportScore(7);
		game.ReportScore(3);
		Assert.Null(Sprite(head));
		Assert.Equal("1 0", Text("Score"));
		game.ReportScore(2.9f);
		Assert.Equal("host_head_confusion", Sprite(head));
		// 2.9 shows as "2", so the points display drops the fraction instead of rounding; the
		// total 10 + 2.9 + 7.1 = 20 shows as "2 0".
		Assert.Equal("2 POINTS!", GameObject.Find("points").transform.GetChild(0).GetComponent<TextMesh>().text);
		game.ReportScore(7.1f);
		Assert.Equal("host_head_shock", Sprite(head));
		Assert.Equal("2 0", Text("Score"));
	}

	[Fact]
	public void ARoundScoresEachTaskThenPostgameRetriesAtZero() {
		Pick(37, Item("hatchet"));
		Play("wait 1");
		Assert.Equal("0 8", Text("Score"));
		Assert.Equal("8 POINTS!", Text("points"));
		// Each 3.1 s wait spans the change to the next scene; the total carries to postgame as "1
		// 8" and is back to "0 0" after a retry.
		Play("wait 3.1");
		Assert.Equal("Anger a bull", Text("taskframe"));
		Play("wait 4.1", "wait 1");
		Assert.Equal("1 POINTS!", Text("points"));
		Assert.Contains("new score: 18.5", console.ToString());
		Play("wait 3.1");
		Assert.Equal("postgame", Application.loadedLevelName);
		Assert.Equal("1 8", Text("Score"));
		// Screen (400, 100) presses the postgame play button to start a new round.
		Play("move 400 100", "down", "up", "wait 1.1");
		Assert.Equal("pregame", Application.loadedLevelName);
		Play("wait 11", "move 200 200", "down", "up", "wait 1.1");
		Assert.Equal("0 0", Text("Score"));
	}

	[Fact]
	public void BloodSpurtsComeFromThePoolAndGoBackLater() {
		Pick(11, Item("cat"));
		BloodSpurtsManager pool = BloodSpurtsManager.Instance;
		BloodSpurt[] spurts = GameObject.Find("BloodSpurtsManager").GetComponentsInChildren<BloodSpurt>();
		// Three spurts go to (1, 1) and a fourth request asks for (2, 2); the test expects all
		// pooled spurts at z -9 and none taking x 2.
		for (int i = 0; i < 3; i++)
			pool.SpawnBloodAtPosition(new Vector3(1, 1, 0), Color.red, 5);
		pool.SpawnBloodAtPosition(new Vector3(2, 2, 0), Color.red, 5);
		Assert.All(spurts, s => Assert.Equal(-9, s.transform.position.z));
		Assert.DoesNotContain(spurts, s => s.transform.position.x == 2);
		ParticleSystem particles = spurts[0].GetComponentInChildren<ParticleSystem>();
		Assert.Equal(new[] { 1f, 5, 500 }, new[] { particles.startLifetime, particles.startSpeed, particles.emissionRate });
		// After 0.7 s a spurt is back in the pool, so exactly one takes the next position.
		Play("wait 0.7");
		pool.SpawnBloodAtPosition(new Vector3(3, 3, 0), Color.red, 5);
		Assert.Single(spurts, s => s.transform.position.x == 3);
	}

	/// <summary>
	/// Counts the messages InputHandler sends to its own object, so the input test can read them
	/// back.
	/// </summary>
	public class Receiver : MonoBehaviour {
		public int presses, swipes;

		void ButtonPress(Transform hit) {
			presses++;
		}

		void InputSwipe(Vector2 direction) {
			swipes++;
		}
	}

	[Fact]
	public void InputTapsOnTouchAndSwipesOnceAHoldWithTheMouse() {
		Boot(1);
		Application.platform = RuntimePlatform.Android;
		SceneSwitcher.Instance.ChangeScenes("postgame");
		Play("wait 1.1");
		InputHandler input = GameObject.Find("InputHandler").GetComponent<InputHandler>();
		Receiver receiver = input.gameObject.AddComponent<Receiver>();
		GameObject button = new GameObject("PlayButton");
		button.AddComponent<BoxCollider>();
		// Screen (200, 500) lies 2 left and 2 up from the camera's x, y, inside this 1×1×1 box;
		// rays run along +z, so a box at z 0 is crossed.
		button.transform.position = new Vector3(-2, 2, 0);
		Input.touches = new[] { new Touch { position = new Vector2(200, 500), phase = TouchPhase.Began } };
		// One engine frame per touch phase lets the handler see Began and Ended separately.
		Engine.Step();
		Assert.True(input.HitNameContains("Play"));
		Input.touches = new[] { new Touch { position = new Vector2(200, 500), phase = TouchPhase.Ended } };
		Engine.Step();
		Assert.Equal(button.transform, input.inputTapped);
		Assert.Equal(1, receiver.presses);
		Input.touches = new Touch[0];
		// A 60-pixel move while held is not a swipe; carrying on to 320 and 500 swipes once, and
		// releasing then gives no tap.
		Play("move 200 400", "down", "move 260 400");
		Assert.True(input.inputSignalHold && !input.inputSignalDown);
		Assert.Equal(0, receiver.swipes);
		Play("move 320 400", "move 500 400");
		Assert.Equal(1, receiver.swipes);
		Play("up");
		Assert.True(input.inputSignalUp);
		Assert.Null(input.inputTapped);
	}

	[Fact]
	public void AudioCrossFadesLoopsAndFadesThemOut() {
		Boot(1);
		AudioController audio = AudioController.Instance;
		Play("wait 0.1");
		// The 1.1 s wait lets the cross-fade end, leaving one looping source at the 0.8 volume
		// asked for.
		audio.CrossFadeLoop("jpop", 0.8f);
		Play("wait 1.1");
		AudioSource[] playing = audio.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).ToArray();
		Assert.Single(playing);
		Assert.Equal("jpop", playing[0].clip.name);
		Assert.True(playing[0].loop);
		Assert.Equal(0.8f, playing[0].volume, 3);
		audio.FadeOutLoop();
		Play("wait 1.1");
		Assert.DoesNotContain(audio.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
		audio.PlaySoundWithPitch("cheer", 1.5f, 0.5f);
		// The transcript ends with the loop's sound and then the one-shot, which is logged even
		// after the loop has faded out.
		Assert.EndsWith("sound jpop\nsound cheer\n", console.ToString());
	}
}
