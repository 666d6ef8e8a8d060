/*
 * Builds small physics scenes in Scene.Build callbacks, advances them with Scene.Run and checks
 * positions, logs and spawned objects against worked values. Several results rely on components
 * with a time setting of 0.1 moving 20% of the remaining gap, or of the fade, per frame. Objects
 * registered with Engine.Prefab are not found by FindObjectsOfType, so only their spawned copies
 * are counted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests {
	/// <summary>
	/// The floor's top lies at y = 0 (centre −0.5, height 1), and it spans ±10 in x and z.
	/// </summary>
	static BoxCollider Floor() {
		return Scene.Box<BoxCollider>("floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
	}

	[Fact]
	public void StrikeMemberRecordsItsFirstHitDropsAPosedDollAndPassesWhileGrounded() {
		StrikeMember member = null;
		LinearMovment follower = null;
		Renderer body = null;
		Transform arm = null;
		Scene.Build(() => {
			Floor();
			// Two passes place walls at x = ±3 and z = ±3, boxing the member in so that it must
			// hit something.
			foreach (var x in new[] { -3, 3 }) {
				Scene.Box<Recorder>("wall", new Vector3(x, 1, 0), new Vector3(1, 4, 10));
				Scene.Box<Recorder>("wall", new Vector3(0, 1, x), new Vector3(10, 4, 1));
			}
			member = Scene.Add<StrikeMember>("member");
			member.transform.position = new Vector3(0, 1, 0);
			member.gameObject.AddComponent<Recorder>();
			member.standard = new GameObject("standard").transform;
			member.max = 10;
			member.radius = 5;
			member.magnitude = 0.25f;
			member.multiplier = 2;
			body = Scene.Add<Renderer>("body");
			member.attach = body;
			member.root = new GameObject("root").transform;
			arm = new GameObject("arm").transform;
			arm.parent = member.root;
			arm.localPosition = new Vector3(1, 2, 3);
			var doll = new GameObject("doll").transform;
			new GameObject("arm").AddComponent<Rigidbody>().transform.parent = doll;
			member.doll = Engine.Prefab(doll);
			follower = Scene.Add<LinearMovment>("follower");
			follower.target = member.root;
			member.movements = new[] { follower };
		});
		Scene.Run(1);
		// After one frame the member has moved exactly its magnitude of 0.25 from the start.
		Assert.Equal(0.25f, Vector3.Distance(member.transform.position, new Vector3(0, 1, 0)), 4);
		Assert.True(member.GetPass());
		var hits = member.GetComponent<Recorder>().hits;
		while (hits.Count == 0) Scene.Run(1);
		var contact = hits[0].point;
		var copies = Object.FindObjectsOfType(typeof(Rigidbody));
		Assert.False(body.enabled);
		// The single ragdoll copy takes the controller's velocity times the multiplier 2; the doll
		// prefab itself is not counted.
		Assert.Equal(member.GetComponent<CharacterController>().velocity * 2, Assert.IsType<Rigidbody>(Assert.Single(copies)).velocity);
		Assert.Equal(arm.position, ((Rigidbody)copies[0]).transform.position);
		// The follower's target has moved from member.root to the spawned doll, which is the
		// parent of the copied arm.
		Assert.Equal(((Rigidbody)copies[0]).transform.parent, follower.target);

		Scene.Run(5);
		// Further hits are recorded but no second doll appears, so only the first hit drops one.
		Assert.True(hits.Count > 1);
		Assert.Single(Object.FindObjectsOfType(typeof(Rigidbody)));
		// Height is ignored: a point 7 straight above the contact still scores the full max of 10,
		// even though 7 exceeds the radius.
		member.standard.position = contact + new Vector3(0, 7, 0);
		Assert.Equal(10, member.GetScore(), 4);
		// Half the radius away sideways halves the max, so 10 becomes 5; 6 away, past the radius
		// of 5, gives 0.
		member.standard.position = contact + new Vector3(2.5f, 0, 0);
		Assert.Equal(5, member.GetScore(), 4);
		member.standard.position = contact + new Vector3(0, 0, 6);
		Assert.Equal(0, member.GetScore(), 4);

		// Removing the walls lets the member travel past the floor, which reaches only 10 from the
		// centre, and 100 frames later GetPass has turned false.
		foreach (Recorder wall in Object.FindObjectsOfType(typeof(Recorder)).Where(r => r.name == "wall")) Object.Destroy(wall.gameObject);
		Scene.Run(100);
		Assert.False(member.GetPass());
	}

	[Fact]
	public void PlayerWalksOnTheGroundJumpsAndLands() {
		CharacterController player = null;
		Scene.Build(() => {
			Floor();
			var movement = Scene.Add<PlayerMovementController>("player");
			movement.transform.position = new Vector3(0, 1, 0);
			movement.groundMovement = new HorizonMovement { maxForwardSpeed = 5, maxBackwardSpeed = 5, maxSidewaySpeed = 5, synchroTime = 0.1f };
			// flyingMovement is not controllable, so the sideways axis held during the jump leaves
			// x at 0 until the player lands.
			movement.flyingMovement = new HorizonMovement { controllable = false };
			player = movement.GetComponent<CharacterController>();
		});
		Scene.Run(1);
		Assert.True(player.isGrounded);
		Engine.buttons.Add("Jump");
		Scene.Run(1);
		Assert.False(player.isGrounded);
		Engine.axes["Horizontal"] = 1;
		Scene.Run(20);
		Assert.Equal(4.30, player.transform.position.y, 2);
		Assert.Equal(0, player.transform.position.x);
		Engine.buttons.Clear();
		while (!player.isGrounded) Scene.Run(1);
		Assert.Equal(1, player.transform.position.y, 4);
		Scene.Run(3);
		// Only once grounded does the held axis move the player, and x reaches 0.105 after three
		// frames.
		Assert.Equal(0.105, player.transform.position.x, 3);
		Assert.Equal(1, player.transform.position.y, 4);
		Engine.axes.Clear();
		// A one-frame Jump press from rest lifts y to 1.196 within that same frame.
		Engine.buttons.Add("Jump");
		Scene.Run(1);
		Engine.buttons.Clear();
		Assert.Equal(1.196, player.transform.position.y, 3);
	}

	[Fact]
	public void DamagePointHurtsOnEachEntry() {
		CharacterController hero = null;
		HealthController health = null;
		Scene.Build(() => {
			hero = Scene.Add<CharacterController>("hero");
			health = hero.gameObject.AddComponent<HealthController>();
			health.maxHealth = 10;
			health.controlls = new Behaviour[0];
			health.health = 10;
			hero.gameObject.AddComponent<ApplyPoint>().healthController = health;
			var trap = Scene.Box<DamagePoint>("trap", new Vector3(3, 0, 0), Vector3.one);
			trap.GetComponent<BoxCollider>().isTrigger = true;
			trap.damage = 3;
		});
		// The hero's x runs 1 to 6, back to 3, then 4 and 5, while the trigger spans x 2.5 to 3.5;
		// the final health of 4 is 10 less two hits of 3.
		foreach (var step in new[] { 1, 1, 1, 1, 1, 1, -1, -1, -1, 1, 1 }) {
			hero.Move(new Vector3(step, 0, 0));
			Scene.Run(1);
		}
		Assert.Equal(4, health.health);
	}

	[Fact]
	public void AsistPositionComesInToAWallAndEasesBackOut() {
		Transform child = null;
		BoxCollider wall = null;
		Scene.Build(() => {
			var asist = Scene.Add<AsistPosition>("camera");
			asist.transform.parent = new GameObject("pivot").transform;
			asist.transform.localPosition = new Vector3(0, 0, -5);
			asist.shiftTime = 0.1f;
			// Mask value 1 selects layer 0, where the wall box sits by default.
			asist.layer.value = 1;
			child = asist.transform;
			wall = Scene.Box<BoxCollider>("wall", new Vector3(0, 0, -2), new Vector3(4, 4, 1));
		});
		Scene.Run(1);
		// The wall's far face is at z = −1.5, so one frame closes 20% of the 3.5 gap from −5,
		// giving −4.3, and 50 frames settle on −1.5.
		Assert.Equal(-4.3f, child.localPosition.z, 3);
		Scene.Run(50);
		Assert.Equal(-1.5f, child.localPosition.z, 3);
		Object.Destroy(wall.gameObject);
		// Without the wall, the camera eases back to its starting z of −5.
		Scene.Run(50);
		Assert.Equal(-5, child.localPosition.z, 3);
	}

	[Fact]
	public void BulletEffectDrawsToTheHitOrTheFogAndFadesEachCopy() {
		BulletEffectController bullet = null;
		BoxCollider target = null;
		Scene.Build(() => {
			bullet = Scene.Add<BulletEffectController>("bullet");
			bullet.renderer.sharedMaterial = new Material("line");
			bullet.property = "_Alpha";
			bullet.effectiveTime = 0.1f;
			bullet.layer.value = 1;
			// Registering the flash and the bullet as prefabs keeps both templates out of
			// FindObjectsOfType, so only the spawned copies are counted below.
			bullet.flash = Engine.Prefab(Scene.Add<ParticleSystem>("flash"));
			Engine.Prefab(bullet);
			target = Scene.Box<BoxCollider>("target", new Vector3(0, 0, 10), new Vector3(2, 2, 2));
			RenderSettings.fogEndDistance = 50;
		});
		// The forward shot hits the 2-unit box, whose near face is at z = 9, and returns that
		// collider; the upward shot hits nothing and returns null.
		Assert.Same(target, bullet.Fire(new Ray(Vector3.zero, Vector3.forward)));
		Assert.Null(bullet.Fire(new Ray(Vector3.zero, Vector3.up)));
		var lines = Object.FindObjectsOfType(typeof(LineRenderer)).Cast<LineRenderer>().ToArray();
		// A hit line ends at the hit point, and a miss line ends at fogEndDistance (50) along the
		// ray.
		Assert.Equal(new[] { Vector3.zero, new Vector3(0, 0, 9), Vector3.zero, new Vector3(0, 50, 0) },
			lines.SelectMany(l => new[] { l.GetPosition(0), l.GetPosition(1) }));
		var flash = Assert.IsType<ParticleSystem>(Assert.Single(Object.FindObjectsOfType(typeof(ParticleSystem))));
		Assert.Equal(new Vector3(0, 0, 9), flash.transform.position);
		// Only the hit spawns a flash, placed at the hit point with its up axis along the face
		// normal (0, 0, −1).
		Assert.Equal(new Vector3(0, 0, -1), flash.transform.rotation * Vector3.up);

		// Each frame lowers the line's own material alpha by 0.2 with effectiveTime 0.1, from 1
		// down to 0 over six reads; the frame after that removes the lines.
		var fade = Enumerable.Range(0, 6).Select(i => { Scene.Run(1); return lines[0].material.GetFloat("_Alpha"); }).ToArray();
		Assert.Equal(new[] { 1, 0.8f, 0.6f, 0.4f, 0.2f, 0 }, fade.Select(v => (float)System.Math.Round(v, 3)));
		Scene.Run(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(LineRenderer)));
		Assert.Equal(0, bullet.renderer.sharedMaterial.GetFloat("_Alpha"));
	}

	[Fact]
	public void WalkReachesItsTargetInTimeBetweenItsMessages() {
		CharacterMovementControll walker = null;
		Scene.Build(() => {
			walker = Scene.Add<CharacterMovementControll>("walker");
			walker.gameObject.AddComponent<Recorder>();
		});
		Scene.Run(1);
		// OnWalk is sent at once with the target, before any frame runs.
		walker.StartCoroutine(walker.Walk(new Vector3(1, 0, 0), 0.1f));
		Assert.Equal(new[] { "OnWalk (1.00, 0.00, 0.00)" }, walker.GetComponent<Recorder>().log);
		// Four frames are enough to arrive within the walk time of 0.1, and after two more frames
		// OnWalked is the latest message.
		Scene.Run(4);
		Assert.Equal(new Vector3(1, 0, 0), walker.transform.position);
		Scene.Run(2);
		Assert.Equal("OnWalked (1.00, 0.00, 0.00)", walker.GetComponent<Recorder>().log.Last());

		// Random points stay within half of each size around the centre (±1, ±2, ±3), and more
		// than 90 of 100 must differ.
		var points = Enumerable.Range(0, 100).Select(i => CharacterMovementControll.GetRandomField(new Vector3(10, 0, 0), new Vector3(2, 4, 6))).ToArray();
		Assert.All(points, p => Assert.True(System.Math.Abs(p.x - 10) <= 1 && System.Math.Abs(p.y) <= 2 && System.Math.Abs(p.z) <= 3));
		Assert.True(points.Distinct().Count() > 90);
	}

	[Fact]
	public void LegAnimatorTurnsEachFootToTheGroundUnderIt() {
		LegAnimator legs = null;
		BoxCollider ground = null;
		Scene.Build(() => {
			legs = Scene.Add<LegAnimator>("legs");
			legs.characterController = legs.gameObject.AddComponent<CharacterController>();
			legs.mask.value = 1;
			LegChain Leg(float x) {
				var leg = new LegChain { hip = new GameObject("hip").transform, knee = new GameObject("knee").transform, foot = new GameObject("foot").transform };
				leg.hip.position = new Vector3(x, 3, 0);
				leg.knee.parent = leg.hip;
				leg.knee.localPosition = new Vector3(0, -1, 0);
				leg.knee.localRotation = Quaternion.AngleAxis(30, Vector3.forward);
				leg.foot.parent = leg.knee;
				leg.foot.position = new Vector3(x, 1.1f, 0);
				return leg;
			}
			legs.left = Leg(-0.5f);
			legs.right = Leg(0.5f);
			// The ground box is 3 high around y = 0, so its top at 1.5 lies above the feet placed
			// at 1.1.
			ground = Scene.Box<BoxCollider>("ground", Vector3.zero, new Vector3(10, 3, 10));
			ground.gameObject.layer = 0;
		});
		Scene.Run(1);
		// After one frame each foot's up axis points straight up, matching the flat ground,
		// despite the knee's 30° tilt.
		foreach (var leg in new[] { legs.left, legs.right }) Assert.Equal(Vector3.up, leg.foot.rotation * Vector3.up);
		Object.Destroy(ground.gameObject);
		Scene.Run(2);
		// With no ground below, two frames return each foot's local rotation to identity (w = 1).
		foreach (var leg in new[] { legs.left, legs.right }) Assert.Equal(Quaternion.identity.w, leg.foot.localRotation.w);
	}
}
