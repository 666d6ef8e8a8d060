/*
 * Unit tests of the game's core behaviours. Each test builds objects inside Scene.Build, advances
 * whole frames with Scene.Run, and then checks fields, return values or a Recorder's log. The
 * tests set static input on Engine (axes, buttons) and clear it afterwards, so later tests start
 * with no input held.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests {
	/// <summary>
	/// Makes a team member with a maximum of 10 and no controls to switch, then gives it its
	/// starting health.
	/// </summary>
	static HealthController Member(int health) {
		var member = Scene.Add<HealthController>("member");
		member.maxHealth = 10;
		member.controlls = new Behaviour[0];
		member.health = health;
		return member;
	}

	[Fact]
	public void RankingKeepsTheTenBestInOrder() {
		// Clears the stored preferences so the list starts empty and the first score ranks first.
		PlayerPrefs.DeleteAll();
		Assert.Equal(0, RankingManager.AddScore(5));
		Assert.Equal(0, RankingManager.AddScore(8));
		// The second 5 returns 2, not 1: a score equal to one already listed goes below it. Ranks
		// that were never filled read back as 0.
		Assert.Equal(2, RankingManager.AddScore(5));
		Assert.Equal(new float[] { 8, 5, 5, 0 }, Enumerable.Range(0, 4).Select(RankingManager.GetScore));
		for (int i = 0; i < 7; i++) RankingManager.AddScore(1);
		// The seven 1s fill the list to ten entries (8, 5, 5 and seven 1s). One more 1 returns
		// MAX_RANKINGS because it does not get in, while 2 takes rank 3 and pushes the last 1 out.
		Assert.Equal(RankingManager.MAX_RANKINGS, RankingManager.AddScore(1));
		Assert.Equal(3, RankingManager.AddScore(2));
		Assert.Equal(new float[] { 8, 5, 5, 2, 1, 1, 1, 1, 1, 1 }, Enumerable.Range(0, 10).Select(RankingManager.GetScore));
	}

	[Fact]
	public void RulesRankTeamsAndEndSurvivalWhenTheirRuleHolds() {
		GameRuleController rules = null;
		Team alive = null, out_ = null;
		Scene.Build(() => {
			rules = Scene.Add<GameRuleController>("rules");
			rules.gameObject.AddComponent<Recorder>();
			// The null slot in alive's members is read by the indexer and by the survival check
			// without failing the test.
			alive = new Team { name = "alive", members = new Member[] { Member(3), Member(0), null } };
			out_ = new Team { name = "out", members = new Member[] { Member(0) }, liveAtAll = true };
			rules.teams = new[] { alive, out_ };
			rules.match = Match.Survival;
		});
		// The indexer gives alive 1 and out 0, and turning priority to Lose swaps the two values.
		Assert.Equal(new[] { 1, 0 }, new[] { rules[alive], rules[out_] });
		rules.priority = Priority.Lose;
		Assert.Equal(new[] { 0, 1 }, new[] { rules[alive], rules[out_] });

		// With one team still holding a living member, a single Survival frame ends the match. The
		// rules disable themselves and send one message per team.
		Scene.Run(1);
		Assert.False(rules.enabled);
		Assert.Equal(new[] { "Win alive", "Lose out" }, rules.GetComponent<Recorder>().log);

		// With both slots the same team, the match goes on under either priority and whether that
		// team lives or not; only the mixed pair ends it again.
		rules.teams = new[] { alive, alive };
		rules.enabled = true;
		Scene.Run(1);
		Assert.True(rules.enabled);
		rules.priority = Priority.Win;
		Scene.Run(1);
		Assert.True(rules.enabled);
		rules.teams = new[] { out_, out_ };
		Scene.Run(1);
		Assert.True(rules.enabled);
		rules.teams = new[] { alive, out_ };
		Scene.Run(1);
		Assert.False(rules.enabled);
	}

	[Fact]
	public void HealthClampsDiesOnceAndSwitchesControls() {
		HealthController member = null;
		PoseController control = null;
		Scene.Build(() => {
			member = Member(5);
			member.gameObject.AddComponent<Recorder>();
			control = Scene.Add<PoseController>("control");
			member.controlls = new Behaviour[] { control };
		});
		Scene.Run(1);
		var log = member.GetComponent<Recorder>().log;
		member.health = 15;
		// Values above maxHealth are clamped to 10, and negative values are clamped to 0.
		Assert.Equal(10, member.health);
		member.health = -5;
		member.health = -1;
		Assert.Equal(0, member.health);
		Assert.False(control.enabled);
		Assert.False(member.GetPass());
		// Health goes non-positive twice, once at -5 and once at -1, but "Die " appears only once.
		// The log was fetched before these changes and is still the live list.
		Assert.Single(log, "Die ");
		member.health = 4;
		// Raising health from 0 to 4 revives the member: its control is enabled again and its
		// score equals its health.
		Assert.Equal("OnHealthChanged 4", log.Last());
		Assert.True(control.enabled);
		Assert.Equal(4, member.GetScore());
	}

	[Fact]
	public void LookTargetTurnsTowardItsTargetWithinItsPlaneAndLimits() {
		LookTarget free = null, limited = null, locked = null;
		Scene.Build(() => {
			var target = new GameObject("target").transform;
			target.position = new Vector3(10, 10, 0);
			LookTarget Look() {
				var look = Scene.Add<LookTarget>("look");
				look.target = target;
				look.view = Vector3.forward;
				return look;
			}
			free = Look();
			limited = Look();
			limited.limitter = true;
			limited.maxLimit = 45;
			locked = Look();
			locked.normalLock = true;
			locked.planeNormal = Vector3.up;
		});
		Scene.Run(1);
		// The target is at (10, 10, 0), so the unlimited look faces (1, 1, 0) normalized.
		Assert.Equal(new Vector3(1, 1, 0).normalized, free.transform.rotation * Vector3.forward);
		// maxLimit 45 stops the turn partway: the forward vector is 45° from its start (z = cos
		// 45° ≈ 0.7071), split evenly between x and y.
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.7071f), limited.transform.rotation * Vector3.forward);
		// Locking to the up normal projects the target onto the horizontal plane, giving (10, 0,
		// 0), so the look faces straight right.
		Assert.Equal(Vector3.right, locked.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void AimTurnsByItsAxisEasedAndWithinItsLimit() {
		AimController aim = null;
		Scene.Build(() => {
			aim = Scene.Add<AimController>("aim");
			aim.limit = true;
		});
		Engine.axes["Mouse X"] = 1;
		Scene.Run(1);
		// One frame of Mouse X at 1 turns about 3°. Precision 1 means the values are compared
		// after rounding to one decimal place.
		Assert.Equal(3, Vector3.Angle(Vector3.up, aim.transform.rotation * Vector3.up), 1);
		Scene.Run(100);
		// The axis is cleared before the assertion so no later test inherits it.
		Engine.axes.Clear();
		Assert.Equal(60, Vector3.Angle(Vector3.up, aim.transform.rotation * Vector3.up), 1);
	}

	[Fact]
	public void LinearMovmentFollowsItsTargetAlongItsAxis() {
		LinearMovment follower = null;
		Scene.Build(() => {
			follower = Scene.Add<LinearMovment>("follower");
			follower.target = new GameObject("target").transform;
			follower.target.position = new Vector3(5, 5, 0);
			follower.axis = Vector3.right;
		});
		for (int i = 0; i < 3; i++) {
			Scene.Run(1);
			follower.target.position += new Vector3(1, 1, 0);
		}
		Scene.Run(1);
		// The target moves from (5, 5, 0) to (8, 8, 0), but the follower ends at (3, 0, 0). It
		// copies the target's displacement since the start, projected on x, not the target's
		// position.
		Assert.Equal(new Vector3(3, 0, 0), follower.transform.position);
	}

	[Fact]
	public void LinearRotationSpinsOnlyAboutItsAxis() {
		LinearRotation rotation = null;
		Scene.Build(() => {
			rotation = Scene.Add<LinearRotation>("rotation");
			rotation.target = new GameObject("target").transform;
			rotation.target.position = new Vector3(10, 5, 0);
			rotation.axis = Vector3.up;
		});
		Scene.Run(1);
		// The target is at (10, 5, 0); spinning only about up ignores its height, so the forward
		// vector ends at right.
		Assert.Equal(Vector3.right, rotation.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void TimeLimiterReportsItsPercentAndDestroysItsObjectAfterItsTime() {
		TimeLimiter limiter = null;
		Scene.Build(() => {
			limiter = Scene.Add<TimeLimiter>("limiter");
			limiter.living = 0.1f;
		});
		Scene.Run(3);
		// After three frames, 0.6 of the 0.1-second life has passed.
		Assert.Equal(0.6f, limiter.GetPercent(), 3);
		Scene.Run(3);
		Assert.True(limiter.gameObject != null);
		Scene.Run(1);
		// The object is still there after six frames and gone after seven; == reports a destroyed
		// object as null.
		Assert.True(limiter.gameObject == null);
	}

	[Fact]
	public void PoseFlipsItsBehavioursOnTheButton() {
		PoseController pose = null;
		Recorder on = null, off = null;
		Scene.Build(() => {
			pose = Scene.Add<PoseController>("pose");
			pose.button = "Fire1";
			on = Scene.Add<Recorder>("on");
			off = Scene.Add<Recorder>("off");
			off.enabled = false;
			pose.monoBehaviours = new Behaviour[] { on, off };
		});
		Engine.buttons.Add("Fire1");
		Scene.Run(2);
		Engine.buttons.Clear();
		Assert.False(on.enabled);
		// The button stays held for both frames, yet each behaviour ends opposite to how it
		// started.
		Assert.True(off.enabled);
	}

	[Fact]
	public void TweensReachTheirGoalsOverTheirTimeWithTheirMessages() {
		ObjectControll controll = null;
		Scene.Build(() => {
			controll = Scene.Add<ObjectControll>("controll");
			controll.gameObject.AddComponent<Recorder>();
		});
		Scene.Run(1);
		var spin = Quaternion.AngleAxis(90, Vector3.up);
		controll.Move(new Vector3(10, 0, 0), 0.1f);
		controll.Spin(spin, 0.1f);
		controll.Zoom(new Vector3(3, 3, 3), 0.1f);
		// The position has already moved a fifth of the way, from 0 to 2 of 10, when Move returns.
		// Four more frames reach the goal, and two more let all three processing flags clear.
		Assert.Equal(new Vector3(2, 0, 0), controll.transform.position);
		Assert.True(controll.moveProcessing);
		Scene.Run(4);
		Assert.Equal(new Vector3(10, 0, 0), controll.transform.position);
		Assert.Equal(Vector3.right, controll.transform.rotation * Vector3.forward);
		Assert.Equal(new Vector3(3, 3, 3), controll.transform.localScale);
		Scene.Run(2);
		Assert.False(controll.moveProcessing || controll.spinProcessing || controll.zoomProcessing);
		// All three start messages come before any finish message, each carrying its goal.
		Assert.Equal(new[] { "OnMove (10.00, 0.00, 0.00)", "OnSpin " + spin, "OnZoom (3.00, 3.00, 3.00)",
			"OnMoved (10.00, 0.00, 0.00)", "OnSpined " + spin, "OnZoomed (3.00, 3.00, 3.00)" }, controll.GetComponent<Recorder>().log);
	}

	[Fact]
	public void CurvesFollowTheBernsteinForm() {
		// Fact drops the fraction, so 3.5 gives 3! = 6. Permutation(4, 2) = 4·3 = 12, and
		// Combination divides that by 2! to get 6.
		Assert.Equal(6, Bezier.Fact(3.5f));
		Assert.Equal(12, Bezier.Permutation(4, 2));
		Assert.Equal(6, Bezier.Combination(4, 2));
		// Quadratic Bernstein form at t = 0.5: 2·0.5·0.5·10 = 5. The two-point form at t = 0.25
		// gives 0.25·10 = 2.5.
		Assert.Equal(5, Bezier.Evaluate(0.5f, 0, 10, 0));
		Assert.Equal(2.5f, Bezier.Evaluate(0.25f, 0, 10), 4);
		// At t = 2 the raw quadratic form would give 1 + 4 = 5. The expected 1 shows t is held
		// within 0..1, where both end points are 1.
		Assert.Equal(1, Bezier.Evaluate(2, 1, 0, 1));
	}

	[Fact]
	public void StateGroupsEnableExactlyTheChosenOne() {
		GameStateController state = null;
		Recorder ready = null, game = null, effect = null;
		Scene.Build(() => {
			state = Scene.Add<GameStateController>("state");
			state.gameObject.AddComponent<Recorder>();
			ready = Scene.Add<Recorder>("ready");
			game = Scene.Add<Recorder>("game");
			effect = Scene.Add<Recorder>("effect");
			state.systemGroup = new[] { new ControllGroup { controlls = new Behaviour[] { ready } }, new ControllGroup { controlls = new Behaviour[] { game } } };
			state.effectGroup = new[] { new ControllGroup { controlls = new Behaviour[] { effect } } };
		});
		Scene.Run(1);
		Assert.True(ready.enabled && !game.enabled && effect.enabled);
		state.SetSystemGroup(1);
		// Index 5 matches no effect group, so all effect groups are turned off, yet GetEffectGroup
		// still reports 5.
		state.SetEffectGroup(5);
		Assert.True(!ready.enabled && game.enabled && !effect.enabled);
		Assert.Equal(new[] { 1, 5 }, new[] { state.GetSystemGroup(), state.GetEffectGroup() });
		Assert.Equal("ChangeSystemControll 1 while 0", state.GetComponent<Recorder>().log.Last());
		Assert.False(state.systemGroup[0].enable);
	}
}
