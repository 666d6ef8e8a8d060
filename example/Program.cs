// The start: does Unity's player part for the game on the engine stand-in. It builds each scene from
// the project's classes as a scene file would (textures are blank named placeholders), loads
// "Title", then reads a command a line: KeyCode names to press, buttons to hold, Axis=value, and a
// number of frames to run them for (one when none is given); after each line it prints the scene's
// name and what the last frame drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {
	static Texture Blank(string name) {
		return new Texture { name = name };
	}
	static T Add<T>(string name, Vector3 position) where T : Component {
		var component = new GameObject(name).AddComponent<T>();
		component.transform.position = position;
		return component;
	}
	static AnimationClip Clip(string name, int systemGroup) {
		var clip = new AnimationClip { name = name };
		// At 0.2 s into the clip the event calls SetSystemGroup by name on the object that plays
		// it, with the group index as its argument.
		clip.AddEvent(new AnimationEvent { time = 0.2f, functionName = "SetSystemGroup", intParameter = systemGroup });
		return clip;
	}
	/// <summary>
	/// The behaviours are disabled and the same array is returned. This lets a group's controlls
	/// start switched off until the state controller enables that group.
	/// </summary>
	static Behaviour[] Off(params Behaviour[] behaviours) {
		foreach (var behaviour in behaviours) behaviour.enabled = false;
		return behaviours;
	}

	static void Title() {
		var loader = Add<LevelLoaderCustom>("loader", Vector3.zero);
		loader.switchingTime = 0.2f;
		loader.spend = 0.1f;
		loader.parts = new[] { new LevelLoaderCustom.Part { texture = Blank("fade-black"), weight = 3 }, new LevelLoaderCustom.Part { texture = Blank("fade-stripes"), weight = 1 } };
		var title = Add<TitleController>("title", Vector3.zero);
		title.start = KeyCode.Return;
		title.rank = KeyCode.R;
		title.quit = KeyCode.Escape;
		title.titleRect = new Rect(100, 100, 600, 200);
		title.titleTexture = Blank("title");
		title.subRect1 = new Rect(250, 400, 300, 40);
		title.subTexture1 = Blank("return-to-start");
		title.subRect2 = new Rect(250, 450, 300, 40);
		title.subTexture2 = Blank("r-for-ranking");
		title.subColor = new Color(1, 1, 1, 0.8f);
		title.game = "Game";
		title.ranking = "Ranking";
	}

	/// <summary>
	/// The member walks the floor until it leaves it; the player's team stays alive, so the rules
	/// (priority Lose) end the match then and send the player's team a Win.
	/// </summary>
	static void Game() {
		Add<BoxCollider>("floor", new Vector3(0, -0.5f, 0)).size = new Vector3(10, 1, 10);
		var member = Add<StrikeMember>("member", new Vector3(0, 1, 0));
		member.standard = new GameObject("standard").transform;
		member.standard.position = new Vector3(0, 1, 2);
		member.max = 100;
		member.radius = 5;
		member.magnitude = 0.1f;
		member.attach = Add<Renderer>("body", member.transform.position);
		member.attach.transform.parent = member.transform;
		member.root = member.attach.transform;
		member.doll = Engine.Prefab(Add<Rigidbody>("body", Vector3.zero)).transform;
		var camera = Add<LinearMovment>("camera", new Vector3(0, 3, -10));
		camera.target = member.root;
		camera.axis = Vector3.right;
		member.movements = new[] { camera };
		var player = Add<PlayerMovementController>("player", new Vector3(0, 1, -3));
		player.groundMovement = new HorizonMovement { maxForwardSpeed = 5, maxBackwardSpeed = 3, maxSidewaySpeed = 4, synchroTime = 0.1f };
		player.flyingMovement = new HorizonMovement { maxForwardSpeed = 5, maxBackwardSpeed = 3, maxSidewaySpeed = 4, synchroTime = 0.5f };
		var health = player.gameObject.AddComponent<HealthController>();
		health.maxHealth = 1;
		// controlls is set before health because setting health switches those behaviours on or
		// off. An empty array leaves nothing to switch.
		health.controlls = new Behaviour[0];
		health.health = 1;

		var manager = Add<GameManager>("manager", Vector3.zero);
		var ready = manager.gameObject.AddComponent<ReadyController>();
		ready.toGame = Clip("toGame", 1);
		manager.toResult = Clip("toResult", 2);
		manager.animation.AddClip(ready.toGame, ready.toGame.name);
		manager.animation.AddClip(manager.toResult, manager.toResult.name);
		var readyDrawer = manager.gameObject.AddComponent<ReadyDrawer>();
		readyDrawer.window = new Rect(200, 200, 400, 200);
		readyDrawer.image = Blank("ready");
		var result = manager.gameObject.AddComponent<ResultController>();
		result.next = "Ranking";
		result.member = member;
		var resultDrawer = manager.gameObject.AddComponent<ResultDrawer>();
		resultDrawer.window = new Rect(200, 250, 400, 100);
		resultDrawer.style = new GUIStyle { name = "score" };
		resultDrawer.member = member;
		// GameRuleController and GameStateController are never added in this method. GetComponent
		// gives null unless adding GameManager brought them along.
		var rules = manager.GetComponent<GameRuleController>();
		rules.match = Match.Survival;
		rules.priority = Priority.Lose;
		rules.teams = new[] { new Team { name = "member", members = new Member[] { member } }, new Team { name = "player", members = new Member[] { health } } };
		var state = manager.GetComponent<GameStateController>();
		state.effectGroup = new ControllGroup[0];
		// The group indexes are 0 ready, 1 game and 2 result. Clip("toGame", 1) and
		// Clip("toResult", 2) depend on this order.
		state.systemGroup = new[] {
			new ControllGroup { name = "ready", controlls = new Behaviour[] { ready, readyDrawer } },
			new ControllGroup { name = "game", controlls = Off(rules, member, player) },
			new ControllGroup { name = "result", controlls = Off(result, resultDrawer) } };
	}

	static void Ranking() {
		var ranking = Add<RankingController>("ranking", Vector3.zero);
		ranking.area = new Rect(250, 60, 300, 400);
		ranking.normal = new GUIStyle { name = "normal" };
		ranking.newStyle = new GUIStyle { name = "new" };
		ranking.rect = new Rect(0, 0, 800, 600);
		ranking.texture = Blank("ranking-frame");
		ranking.color = Color.white;
		ranking.back = KeyCode.Return;
		ranking.next = "Title";
	}

	public static void Main() {
		Engine.Register("Title", Title);
		Engine.Register("Game", Game);
		Engine.Register("Ranking", Ranking);
		Engine.Load("Title");
		string line;
		// quit is checked before reading, so a quit during the last line ends the program without
		// waiting for more input. End of input also ends it.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			int frames = 1;
			foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				var axis = word.Split('=');
				// A number is tried before KeyCode because Enum.TryParse also accepts numeric text
				// and would turn a frame count into a key. With several numbers the last one wins.
				// Zero or a negative count runs no frame and prints an empty screen.
				if (int.TryParse(word, out var count)) frames = count;
				else if (axis.Length == 2) Engine.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
				else if (Enum.TryParse<KeyCode>(word, out var key)) Engine.keys.Add(key);
				else Engine.buttons.Add(word);
			}
			var screen = new List<string>();
			// Only the last frame's output is kept. A quit stops the remaining frames of the line.
			for (int i = 0; i < frames && !Engine.quit; i++) screen = Engine.Frame();
			// Buttons and axes hold only for the frames of their own line.
			Engine.buttons.Clear();
			Engine.axes.Clear();
			Console.WriteLine("-- " + Engine.loadedLevel);
			screen.ForEach(Console.WriteLine);
		}
	}
}
