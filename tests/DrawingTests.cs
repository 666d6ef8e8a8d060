/*
 * Tests of what behaviours draw. Scene.Run returns one line per draw: the texture or text, its
 * rectangle as "[x,y wxh]", then an alpha or a style name. Tests build scenes, feed keys or call
 * methods, and compare those lines frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawingTests {
	/// <summary>
	/// Makes a clip whose one event, at time 0, calls SetSystemGroup with the given group, so
	/// playing the clip switches the game state.
	/// </summary>
	static AnimationClip Clip(string name, int group) {
		var clip = new AnimationClip { name = name };
		clip.AddEvent(new AnimationEvent { time = 0, functionName = "SetSystemGroup", intParameter = group });
		return clip;
	}

	[Fact]
	public void TitleDrawsItsTitleThenItsSubTexturesInSubColor() {
		Scene.Build(() => {
			var title = Scene.Add<TitleController>("title");
			title.baseWidth = 400;
			title.baseHeight = 300;
			title.titleRect = new Rect(0, 0, 100, 50);
			title.titleTexture = new Texture { name = "title" };
			title.subRect1 = new Rect(0, 100, 50, 10);
			title.subTexture1 = new Texture { name = "start" };
			title.subTexture2 = new Texture { name = "rank" };
			title.subColor = new Color(1, 1, 1, 0.5f);
		});
		// The layout is 400x300 while the screen draws at 800x600, so each rect doubles:
		// (0,100,50,10) becomes [0,200 100x20]. subRect2 is never set and draws empty.
		Assert.Equal(new[] { "title [0,0 200x100]", "start [0,200 100x20] alpha 0.50", "rank [0,0 0x0] alpha 0.50" }, Scene.Run(1));
	}

	[Fact]
	public void LoaderFadesItsWeightedPartInLoadsAndFadesOutAsTheOnlyLoader() {
		LevelLoaderCustom Loader(string texture) {
			var loader = Scene.Add<LevelLoaderCustom>("loader");
			loader.switchingTime = 0.1f;
			loader.spend = 0.1f;
			// The "never" part keeps the default weight while the other has weight 2, and every
			// drawn line must show the weighted texture.
			loader.parts = new[] { new LevelLoaderCustom.Part { texture = new Texture { name = "never" } }, new LevelLoaderCustom.Part { texture = new Texture { name = texture }, weight = 2 } };
			return loader;
		}
		LevelLoaderCustom first = null, second = null;
		Engine.Register("next", () => second = Loader("other"));
		Scene.Build(() => first = Loader("fade"));
		Scene.Run(1);
		first.StartCoroutine(first.LoadLevel("next"));
		// Each tuple reads the loaded level before running its frame, because C# evaluates tuple
		// elements left to right.
		var frames = Enumerable.Range(0, 40).Select(i => (scene: Engine.loadedLevel, lines: Scene.Run(1))).ToList();
		float Alpha(List<string> lines) {
			// A frame with nothing drawn counts as alpha 0, and a line without an alpha counts as
			// 1.
			return lines.Count == 0 ? 0 : lines[0].Contains("alpha") ? float.Parse(lines[0].Split(' ').Last()) : 1;
		}
		var fadeIn = frames.Where(f => f.scene == "test").Select(f => Alpha(f.lines)).ToArray();
		var fadeOut = frames.Where(f => f.scene == "next").Select(f => Alpha(f.lines)).ToArray();
		Assert.Equal(fadeIn.OrderBy(a => a), fadeIn);
		Assert.Equal(1, fadeIn.Last());
		Assert.Equal(fadeOut.OrderByDescending(a => a), fadeOut);
		// The fade-out starts at 0.8, then 0.6, falling 0.2 each frame to 0.
		Assert.Equal(new[] { 0.8f, 0.6f }, fadeOut.Take(2));
		Assert.Equal(0, fadeOut.Last());
		Assert.All(frames.SelectMany(f => f.lines), line => Assert.StartsWith("fade [0,0 800x600]", line));
		// second compares equal to null, which the stub's == also reports for a destroyed object.
		// The next level's own loader either was never made or did not survive, and first carries
		// on as the loader.
		Assert.True(first != null && second == null);
		Assert.Same(first, LevelLoaderCustom.GetLoader());
	}

	[Fact]
	public void ReadyKeyStartsTheGameAndTheMatchsWinShowsTheResult() {
		GameStateController state = null;
		GameRuleController rules = null;
		HealthController runner = null;
		Scene.Build(() => {
			var manager = Scene.Add<GameManager>("manager");
			var ready = manager.gameObject.AddComponent<ReadyController>();
			var drawer = manager.gameObject.AddComponent<ReadyDrawer>();
			drawer.image = new Texture { name = "ready" };
			ready.toGame = Clip("toGame", 1);
			manager.toResult = Clip("toResult", 2);
			manager.animation.AddClip(ready.toGame, "toGame");
			manager.animation.AddClip(manager.toResult, "toResult");
			runner = Scene.Add<HealthController>("runner");
			runner.maxHealth = 1;
			runner.controlls = new Behaviour[0];
			runner.health = 1;
			// A GameRuleController and a GameStateController are found here although the test
			// never adds them, so they come with GameManager.
			rules = manager.GetComponent<GameRuleController>();
			rules.enabled = false;
			rules.match = Match.Survival;
			rules.priority = Priority.Lose;
			rules.teams = new[] { new Team { members = new Member[] { runner } }, new Team { liveAtAll = true, members = new Member[0] } };
			state = manager.GetComponent<GameStateController>();
			state.systemGroup = new[] { new ControllGroup { controlls = new Behaviour[] { ready, drawer } }, new ControllGroup { controlls = new Behaviour[] { rules } }, new ControllGroup { controlls = new Behaviour[0] } };
		});
		Assert.Equal(new[] { "ready [0,0 0x0]" }, Scene.Run(1));
		Engine.keys.Add(KeyCode.Space);
		// Space plays toGame, whose event switches to group 1: the match rules turn on and the
		// ready drawer, in group 0, stops drawing.
		Scene.Run(3);
		Assert.Equal(1, state.GetSystemGroup());
		Assert.True(rules.enabled);
		Assert.Empty(Scene.Run(1));
		runner.health = 0;
		// The runner dies with priority Lose, so the survival match ends and toResult's event
		// switches to group 2.
		Scene.Run(3);
		Assert.False(rules.enabled);
		Assert.Equal(2, state.GetSystemGroup());
	}

	[Fact]
	public void ResultDrawsTheMembersScore() {
		Scene.Build(() => {
			var drawer = Scene.Add<ResultDrawer>("result");
			drawer.member = Scene.Add<StrikeMember>("member");
			drawer.member.standard = new GameObject("standard").transform;
			drawer.member.standard.position = new Vector3(1, 5, 0);
			drawer.member.max = 10;
			drawer.member.radius = 5;
			drawer.window = new Rect(10, 20, 30, 40);
			drawer.style = new GUIStyle { name = "score" };
		});
		// The member's score is drawn as text with two decimals in the window rect and the given
		// style.
		Assert.Equal(new[] { "Score:8.00 [10,20 30x40] score" }, Scene.Run(1));
	}

	[Fact]
	public void RankingListsTheTenBestWithTheNewOneInItsStyle() {
		Scene.Build(() => {
			PlayerPrefs.DeleteAll();
			RankingManager.AddScore(2.5f);
			// 2.5 takes rank 0, so the new score 1 lands at index 1 and is drawn in the new style.
			RankingController.newScore = RankingManager.AddScore(1);
			var ranking = Scene.Add<RankingController>("ranking");
			ranking.area = new Rect(100, 0, 200, 400);
			ranking.normal = new GUIStyle { name = "normal" };
			ranking.newStyle = new GUIStyle { name = "new" };
			ranking.texture = new Texture { name = "frame" };
			ranking.color = new Color(1, 1, 1, 0.5f);
		});
		var screen = Scene.Run(1);
		Assert.Equal(new[] { "Rank1:2.50 [100,0 200x20] normal", "Rank2:1.00 [100,20 200x20] new", "Rank3:0.00 [100,40 200x20] normal" }, screen.Take(3));
		// Rows are 20 high down the area from its top, so the tenth starts at y 180. Unused ranks
		// show 0.00, and the frame texture is drawn last with the colour's alpha.
		Assert.Equal(new[] { "Rank10:0.00 [100,180 200x20] normal", "frame [0,0 0x0] alpha 0.50" }, screen.Skip(9));
	}

	[Fact]
	public void AnimationsStepThroughTheirFramesAndTheMeterEases() {
		var materials = new[] { new Material("first"), new Material("second") };
		TextureAnimation texture = null;
		Skybox sky = null;
		Meter meter = null;
		Scene.Build(() => {
			texture = Scene.Add<Renderer>("texture").gameObject.AddComponent<TextureAnimation>();
			texture.frames = materials.Select(m => new TextureAnimation.Frame { material = m, clock = 0.05f }).ToArray();
			var animation = Scene.Add<SkyBoxAnimation>("sky");
			animation.frames = materials.Select(m => new SkyBoxAnimation.Frame { material = m, clock = 0.05f }).ToArray();
			sky = animation.GetComponent<Skybox>();
			meter = Scene.Add<Meter>("meter");
			meter.material = new Material("meter");
			meter.material.SetTexture("_MainTex", new Texture { name = "gauge" });
			meter.textureProperty = "_MainTex";
			meter.effectProperty = "_Fill";
			meter.parameter = 2;
			meter.synchro = 0.5f;
			meter.area = new Rect(0, 0, 10, 10);
		});
		var shown = Enumerable.Range(0, 8).Select(i => {
			var screen = Scene.Run(1);
			Assert.Same(texture.renderer.sharedMaterial, sky.material);
			return sky.material.name + " " + meter.material.GetFloat("_Fill") + " " + string.Join(",", screen);
		}).ToArray();
		// The meter's _Fill goes 0.5, 0.75, 0.875, closing half of the remaining gap to 1 each
		// frame.
		Assert.Equal(new[] { "first 0.5 gauge [0,0 10x10]", "first 0.75 gauge [0,0 10x10]", "first 0.875 gauge [0,0 10x10]" }, shown.Take(3));
		// With a 0.05 clock the sky stays on each material for three frames and then goes back to
		// the first.
		Assert.Equal(new[] { "second", "second", "second", "first", "first" }, shown.Skip(3).Select(s => s.Split(' ')[0]));
	}

	[Fact]
	public void StoryDrawsItsLineOverItsBackgroundAndTheMenuPagesIt() {
		MenuController menu = null;
		StoryManager story = null, other = null;
		Scene.Build(() => {
			StoryManager Story(string text) {
				var manager = Scene.Add<StoryManager>("story");
				manager.story = new TextAsset(text);
				manager.GetComponent<MenuController>().controllers = new GameObject[0];
				manager.fieldRect = new Rect(0, 400, 800, 200);
				return manager;
			}
			story = Story("first\nsecond");
			story.background = new Texture { name = "paper" };
			story.style = new GUIStyle { name = "story" };
			other = Story("other");
			menu = story.GetComponent<MenuController>();
			menu.controllers = new[] { story.gameObject, other.gameObject };
		});
		Assert.Equal(new[] { "paper [0,400 800x200] story", "first [0,400 800x200] story" }, Scene.Run(1).Take(2));
		var shown = new List<string>();
		foreach (var key in new[] { KeyCode.Space, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow }) {
			Engine.keys.Add(key);
			Scene.Run(1);
			shown.Add(story.text + " " + story.isReading);
		}
		// Space advances to "second", Up goes back, Right advances again, and Down ends reading
		// with empty text.
		Assert.Equal(new[] { "second True", "first True", "second True", " False" }, shown);
		menu.controll = 1;
		Scene.Run(1);
		Assert.True(other.isReading);
		menu.controll = 0;
		Scene.Run(1);
		// Switching the menu back to 0 stops the other story and restarts this one at its first
		// line.
		Assert.Equal(new[] { " False", "first True" }, new[] { other.text + " " + other.isReading, story.text + " " + story.isReading });
	}
}
