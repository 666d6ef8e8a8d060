/*
 * Checks two networking components inside built scenes. Forwarding sends each engine callback to
 * its OnServer variant and then to its OnMine variant, but only when the object is both on the
 * server and owned. Motion copies ease toward the owner that shares their view ID, and copies with
 * other IDs stay put.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NetworkTests {
	/// <summary>
	/// Logs every forwarded variant, adding the collider name for the two callbacks that carry one,
	/// so both order and arguments can be compared.
	/// </summary>
	class Forwarded : MonoBehaviour {
		public List<string> log = new List<string>();
		void AwakeOnServer() { log.Add("Awake server"); }
		void AwakeOnMine() { log.Add("Awake mine"); }
		void StartOnServer() { log.Add("Start server"); }
		void StartOnMine() { log.Add("Start mine"); }
		void FixedUpdateOnServer() { log.Add("FixedUpdate server"); }
		void FixedUpdateOnMine() { log.Add("FixedUpdate mine"); }
		void OnTriggerEnterOnServer(Collider other) { log.Add("OnTriggerEnter server " + other.name); }
		void OnTriggerEnterOnMine(Collider other) { log.Add("OnTriggerEnter mine " + other.name); }
		void UpdateOnServer() { log.Add("Update server"); }
		void UpdateOnMine() { log.Add("Update mine"); }
		void LateUpdateOnServer() { log.Add("LateUpdate server"); }
		void LateUpdateOnMine() { log.Add("LateUpdate mine"); }
		void OnControllerColliderHitOnServer(ControllerColliderHit hit) { log.Add("OnControllerColliderHit server " + hit.collider.name); }
		void OnControllerColliderHitOnMine(ControllerColliderHit hit) { log.Add("OnControllerColliderHit mine " + hit.collider.name); }
	}

	[Fact]
	public void NetworkBehaviourForwardsToTheServerThenTheOwner() {
		// Both flags are set from host together, so the true pass expects every callback twice and
		// the false pass expects an empty log.
		foreach (var host in new[] { true, false }) {
			Forwarded forwarded = null;
			Network.isServer = host;
			Scene.Build(() => {
				var peer = Scene.Add<NetworkBehaviour>("peer");
				peer.networkView.isMine = host;
				peer.gameObject.AddComponent<CharacterController>();
				forwarded = peer.gameObject.AddComponent<Forwarded>();
				Scene.Box<BoxCollider>("trap", Vector3.zero, Vector3.one).isTrigger = true;
				Scene.Box<BoxCollider>("wall", new Vector3(2, 0, 0), Vector3.one);
			});
			Scene.Run(1);
			// The peer starts inside the trigger at the origin; moving 2 along x runs it into the
			// wall centred there, giving the one controller hit after the frame's callbacks.
			forwarded.GetComponent<CharacterController>().Move(new Vector3(2, 0, 0));
			// Reset so later tests that read Network.isServer start as a non-server.
			Network.isServer = false;
			var names = new[] { "Awake", "Start", "FixedUpdate", "OnTriggerEnter", "Update", "LateUpdate", "OnControllerColliderHit" };
			var expected = new List<string>();
			foreach (var name in host ? names : new string[0]) {
				var argument = name == "OnTriggerEnter" ? " trap" : name == "OnControllerColliderHit" ? " wall" : "";
				expected.AddRange(new[] { name + " server" + argument, name + " mine" + argument });
			}
			Assert.Equal(expected, forwarded.log);
		}
	}

	[Fact]
	public void SynchroMotionEasesTheOtherCopiesTowardTheOwner() {
		SynchroMotion owner = null, copy = null, other = null;
		Scene.Build(() => {
			SynchroMotion View(int id, bool mine) {
				var view = Scene.Add<SynchroMotion>("view");
				view.networkView.viewID = id;
				view.networkView.isMine = mine;
				view.synchroTime = 0.1f;
				return view;
			}
			owner = View(7, true);
			owner.transform.position = new Vector3(10, 0, 0);
			copy = View(7, false);
			other = View(8, false);
		});
		Scene.Run(1);
		// With synchroTime 0.1 each frame closes 20% of the gap to the owner: 0 + 0.2 × 10 = 2,
		// then 2 + 0.2 × (10 − 2) = 3.6.
		Assert.Equal(new Vector3(2, 0, 0), copy.transform.position);
		Scene.Run(1);
		Assert.Equal(new Vector3(3.6f, 0, 0), copy.transform.position);
		Assert.Equal(new Vector3(10, 0, 0), owner.transform.position);
		// The copy with view 8 has no owner at 10, so it stays at the origin.
		Assert.Equal(Vector3.zero, other.transform.position);
	}
}
