using UnityEngine;
using Xunit;

// The runner through the game's own classes, on a small hand-built scene: a GameManager (disabled, so
// only its Awake runs: Instance and IsPlayerDead) with its run HUD, the DistanceManager and the
// ScoreManager, and the player as the
// character prefab holds it (Character with its model and Animator, CharacterController, the state
// machine, and a ragdoll bone with a BoxCollider and a Rigidbody).
public class CharacterTests
{
	static GameObject BuildRun()
	{
		GameObject player = null;
		Engine.Build(() =>
		{
			GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
			gm.enabled = false;
			gm.actionGameUI = new GameObject("ActionGameUI").AddComponent<ActionGameUI>();
			new GameObject("DistanceManager").AddComponent<DistanceManager>();
			new GameObject("ScoreManager").AddComponent<ScoreManager>();
			player = new GameObject("Player");
			GameObject model = new GameObject("Model");
			model.transform.parent = player.transform;
			model.AddComponent<Animator>();
			GameObject bone = new GameObject("Spine");
			bone.transform.parent = model.transform;
			bone.AddComponent<BoxCollider>();
			bone.AddComponent<Rigidbody>().isKinematic = true;
			player.AddComponent<CharacterController>();
			player.AddComponent<CharStateMachine>();
			player.AddComponent<Character>().model = model;
		});
		CharHelper.GetCharStateMachine().Restart();
		return player;
	}

	[Fact]
	public void KillRagdollsThePlayerOnceAndEndsWithTheImpactEventGameManagerEndsTheRunOn()
	{
		TestEnv.Reset();
		GameObject player = BuildRun();
		int die = 0, impact = 0;
		GameEventDispatcher.AddListener("PlayerDie", (s, e) => die++);
		GameEventDispatcher.AddListener("PlayerDieOnImpact", (s, e) => impact++);
		Engine.Frames(3);

		CharStateMachine sm = CharHelper.GetCharStateMachine();
		sm.KillPlayer(Vector3.up, 1000f, DeathType.KILLING_SURFACE);
		sm.KillPlayer(Vector3.back, 50f, DeathType.EXPLOSION);

		Assert.Equal(1, die);
		Assert.Equal(new Vector3(0f, 1000f, 0f), sm.getKillingVectorResponse());
		Assert.False(player.GetComponentInChildren<Rigidbody>().isKinematic);
		Assert.False(player.GetComponentInChildren<Animator>().enabled);
		Engine.Wait(2.5f);
		Assert.Equal(0, impact);
		Engine.Wait(1f);
		Assert.True(impact > 0);

		// A revive runs again with the bones back under the animator.
		sm.cleanKillingState();
		CharHelper.ForceStateRun();
		Assert.True(player.GetComponentInChildren<Rigidbody>().isKinematic);
		Assert.True(player.GetComponentInChildren<Animator>().enabled);
	}

	[Fact]
	public void RespawnPutsThePlayerBackOnTheLastCheckPointOnlyOnRevive()
	{
		TestEnv.Reset();
		GameObject player = BuildRun();
		GameObject checkPoint = new GameObject("CheckPoint");
		checkPoint.AddComponent<MeshRenderer>();
		checkPoint.AddComponent<CheckPointTrigger>();
		checkPoint.transform.position = new Vector3(0.5f, 2f, 3f);

		Engine.Wait(1f);
		Engine.SendMessage(checkPoint, "OnTriggerEnter", player.GetComponent<CharacterController>());
		Engine.Wait(1f);
		Assert.True(player.transform.position.z > 6f);

		CheckPointManager.RespawnOnLastCheckPoint(true);
		Assert.Equal(new Vector3(0.5f, 0f, 3f), player.transform.position);

		CheckPointManager.RespawnOnLastCheckPoint(false);
		Assert.Equal(Vector3.zero, player.transform.position);
	}
}
