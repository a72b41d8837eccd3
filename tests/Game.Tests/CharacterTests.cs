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
		Assert.Equal(1, impact);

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

	// Level pieces as a wagon holds them: an item frozen off its reference, a floating barrel, a platform
	// that starts either way at random, and a background that follows the camera.
	[Fact]
	public void LevelPiecesKeepTheirPlaceAsTheyMove()
	{
		TestEnv.Reset();
		Transform target = null, barrel = null, background = null;
		Item item = null;
		ItemMovablePlatform platform = null;
		Camera cam = null;
		Engine.Build(() =>
		{
			target = new GameObject("ItemReference").transform;
			item = new GameObject("Item").AddComponent<Item>();
			item.itemParticles = new ParticleSystem[0];
			platform = new GameObject("Platform").AddComponent<ItemMovablePlatform>();
			platform.itemParticles = new ParticleSystem[0];
			barrel = new GameObject("Barrel").transform;
			barrel.position = new Vector3(0f, 3f, 0f);
			barrel.gameObject.AddComponent<FloatingBarrel>();
			cam = new GameObject("Camera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0f, 0f, -10f);
			background = new GameObject("Background").transform;
			background.position = new Vector3(0f, 0f, 50f);
			background.gameObject.AddComponent<BackgroundFollowCamera>().cam = cam;
		});

		item.Initialize(target, 0);
		item.transform.position = new Vector3(1f, 2f, 3f);
		item.FreezePositionWithRespectToReference();
		target.position = new Vector3(0f, 0f, -5f);
		Engine.Frame();
		Assert.Equal(new Vector3(1f, 2f, -2f), item.transform.position);
		Assert.Equal(50f, background.position.z);
		cam.transform.position = new Vector3(1f, 2f, 5f);
		Engine.Frame();
		Assert.Equal(new Vector3(1f, 2f, 65f), background.position);

		bool left = false;
		for (int i = 0; i < 20; i++)
		{
			platform.Initialize(target, 0);
			Engine.Frame();
			Assert.InRange(platform.transform.position.x, -1f, 1f);
			left |= platform.transform.position.x < 0f;
			Engine.Wait(1f);
			Assert.InRange(barrel.position.y, 2.89f, 3.11f);
		}
		Assert.True(left);
	}

	// A wagon's look: a wall given the material it has still flickers its decorations, and the door's
	// number shows each of its digits.
	[Fact]
	public void WagonWallsFlickerAndDoorNumbersShowTheirDigits()
	{
		TestEnv.Reset();
		LevelWall wall = null;
		Material lvl = null;
		WagonDigitController number = null;
		Engine.Build(() =>
		{
			wall = new GameObject("Wall").AddComponent<LevelWall>();
			lvl = wall.gameObject.AddComponent<MeshRenderer>().material;
			GameObject dec = new GameObject("Decoration");
			dec.transform.parent = wall.transform;
			dec.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { lvl, lvl };
			dec.AddComponent<LevelWallDec>().levelMatIndex = 1;
			number = new GameObject("Digits").AddComponent<WagonDigitController>();
			number.digit1 = new GameObject("Digit1").AddComponent<MeshRenderer>();
			number.digit2 = new GameObject("Digit2").AddComponent<MeshRenderer>();
			number.digit3 = new GameObject("Digit3").AddComponent<MeshRenderer>();
			number.digits = new Texture[10];
			for (int i = 0; i < 10; i++)
				number.digits[i] = new Texture2D(1, 1);
		});

		wall.ChangeMaterialToLvlMaterial(lvl);
		wall.SetFlickerLevel(0.5f);

		number.SetValue(7);
		number.SetValue(42);
		Assert.True(number.digit1.enabled && number.digit2.enabled && !number.digit3.enabled);
		number.SetValue(123);
		Assert.True(number.digit1.enabled && number.digit2.enabled && number.digit3.enabled);
	}
}
