// Stand-in for the game's Unity scenes and prefabs: each builder makes just the objects, components,
// children and clips that the game's scripts look up, by the names they use. Not the game's scene files.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Engine.AddScene("pregame", () => {
			Make("GameManager").AddComponent<GameManager>();
			GameObject switcher = Make("SceneSwitcher");
			switcher.AddComponent<SceneSwitcher>();
			Clips(switcher, 1, "CurtainsClose", "CurtainsOpen").clip.AddEvent(new AnimationEvent { functionName = "Load", time = 1 });
			Make("AudioController").AddComponent<AudioController>();
			Clips(MainCamera(), 0.5f, "CameraPan");
			Make("PregameHandler").AddComponent<PregameHandler>();
			for (int i = 1; i <= 3; i++)
				Clips(Make("IntroText" + i, null, 0, 2 - i), 0.5f, "IntroText");
			Frames();
			Clips(Make("BUT", null, 0, -2), 0.5f, "But");
			Host();
		});
		Engine.AddScene("pick", () => {
			MainCamera();
			Make("InputHandler").AddComponent<InputHandler>();
			GameObject items = Make("PickableItems");
			for (int i = -1; i <= 1; i++) {
				GameObject item = Make("PickableItem" + (i + 2), items, 2 * i, -1);
				item.AddComponent<PickableItem>();
				GameObject sprite = Make("sprite", item, 2 * i, -1);
				sprite.AddComponent<SpriteRenderer>();
				sprite.AddComponent<BoxCollider2D>();
				Clips(sprite, 0.5f, "ItemGrow", "ItemShrink");
			}
			Clips(Make("logosplash", null, 0, 2), 0.5f, "LogoSplash");
			Host();
			Frames();
		});
		Engine.AddScene("fight_task", () => {
			TaskScene<FightTask>(-6.5f);
			GameObject manager = Make("BloodSpurtsManager");
			for (int i = 1; i <= 3; i++) {
				GameObject spurt = Make("BloodSpurt" + i, manager);
				spurt.AddComponent<BloodSpurt>();
				Make("particles", spurt).AddComponent<ParticleSystem>();
			}
			manager.AddComponent<BloodSpurtsManager>();
		});
		Engine.AddScene("dragndrop_task", () => TaskScene<DragNDropTask>(-2));
		Engine.AddScene("timed_task", () => {
			TaskScene<DragNDropTask>(-2);
			GameObject timer = Make("Timer", null, 0, 2.5f);
			timer.AddComponent<Timer>();
			timer.AddComponent<TextMesh>();
		});
		Engine.AddScene("postgame", () => {
			MainCamera();
			Make("InputHandler").AddComponent<InputHandler>();
			Score();
			Host();
			GameObject retry = Make("RetryButton", null, 0, -2);
			retry.AddComponent<RetryButton>();
			retry.AddComponent<BoxCollider2D>();
			Clips(retry, 0.5f, "ItemGrow", "ItemShrink");
		});

		// Placed so that the thrown item hits each enemy, and each GoalZone can be reached.
		Engine.AddPrefab("Prefabs/enemies/vampire", () => Enemy("vampire", true, "garlic"));
		Engine.AddPrefab("Prefabs/enemies/baby", () => {
			GameObject baby = Enemy("baby", true);
			GameObject head = Make("babyhead", baby, 6.5f, -2.2f);
			head.AddComponent<SpriteRenderer>();
			Make("pacifier", head, 6.5f, -2.3f);
			Make("tear", head, 6.6f, -2.1f);
			return baby;
		});
		Engine.AddPrefab("Prefabs/enemies/bull", () => Enemy("bull", false));
		Engine.AddPrefab("Prefabs/dragndropTargets/pot", () => {
			GameObject pot = Target("pot");
			pot.GetComponent<DragNDropTarget>().changeZDepth = true;
			Make("steam", pot, 2, -0.5f).AddComponent<ParticleSystem>();
			return pot;
		});
		Engine.AddPrefab("Prefabs/dragndropTargets/fire", () => {
			GameObject fire = Target("fire");
			Make("Smoke", fire, 2, -0.5f).AddComponent<ParticleEmitter>();
			Make("Flame", fire, 2, -0.8f).AddComponent<ParticleEmitter>();
			return fire;
		});
		Engine.AddPrefab("Prefabs/dragndropTargets/orange", () => {
			GameObject orange = Target("orange");
			orange.AddComponent<SpriteRenderer>();
			orange.AddComponent<PolygonCollider2D>();
			Make("juice", orange, 2, -1).AddComponent<ParticleSystem>();
			return orange;
		});
		Engine.AddPrefab("Prefabs/dragndropTargets/ramp", () => {
			GameObject ramp = Make("ramp", null, 2, -1);
			Target("rampReal").transform.parent = ramp.transform;
			return ramp;
		});
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	// The first clip is the default one.
	static Animation Clips(GameObject g, float length, params string[] names) {
		Animation animation = g.AddComponent<Animation>();
		foreach (string name in names) {
			AnimationClip clip = new AnimationClip { name = name, length = length };
			animation.AddClip(clip, name);
			if (animation.clip == null)
				animation.clip = clip;
		}
		return animation;
	}

	static GameObject MainCamera() {
		GameObject camera = Make("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	static void Host() {
		GameObject host = Make("Host", null, -3, 1.5f);
		host.AddComponent<Host>();
		Clips(host, 0.5f, "Host_serious", "Host_shock", "Host_confusion", "Host_happy");
		Make("head", host, -3, 2).AddComponent<SpriteRenderer>();
	}

	// An icon and a text under a frame.
	static GameObject Panel(string name, float x, float y) {
		GameObject panel = Make(name, null, x, y);
		Make("icon", panel, x, y + 0.3f).AddComponent<SpriteRenderer>();
		Make("text", panel, x, y - 0.5f).AddComponent<TextMesh>();
		return panel;
	}

	static void Frames() {
		for (int i = 1; i <= 3; i++)
			Clips(Panel("t" + i + "frame", 2.5f * i - 5, 0.5f), 0.5f, "TaskSlideIn", "TaskSlideOut");
	}

	static void Score() {
		GameObject score = Make("Score", null, 3, 2.5f);
		score.AddComponent<Score>();
		Make("text", score, 3, 2.5f).AddComponent<TextMesh>();
	}

	// The parts that every task scene shares; the item starts at world (-3, itemY).
	static void TaskScene<T>(float itemY) where T : Task, new() {
		MainCamera();
		Make("InputHandler").AddComponent<InputHandler>();
		Make("Task").AddComponent<T>();
		Make("Target");
		GameObject item = Make("DraggableItem", null, -3, itemY);
		GameObject sprite = Make("sprite", item, -3, itemY);
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<Rigidbody2D>();
		item.AddComponent<DraggableItem>();
		Score();
		Panel("taskframe", -3, 2.2f);
		Host();
		GameObject points = Make("points", null, 0, 1);
		Clips(points, 0.5f, "PointsPop");
		points.AddComponent<TextMesh>();
		Make("shadow", points, 0.05f, 0.95f).AddComponent<TextMesh>();
	}

	static GameObject Enemy(string name, bool kinematic, params string[] vulnerabilities) {
		GameObject enemy = Make(name, null, 6.5f, -2.6f);
		enemy.AddComponent<Enemy>().vulnerabilities = new List<string>(vulnerabilities);
		enemy.AddComponent<BoxCollider2D>();
		enemy.AddComponent<SpriteRenderer>();
		if (kinematic)
			enemy.AddComponent<Rigidbody2D>().isKinematic = true;
		return enemy;
	}

	// A DragNDropTarget over its GoalZone at world (2, -1).
	static GameObject Target(string name) {
		GameObject target = Make(name, null, 2, -1);
		target.AddComponent<DragNDropTarget>();
		GameObject zone = Make("GoalZone", target, 2, -1);
		zone.AddComponent<GoalZone>();
		zone.AddComponent<BoxCollider2D>();
		return target;
	}
}
