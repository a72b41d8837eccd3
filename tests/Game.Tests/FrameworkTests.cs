/*
 * Tests the game's framework pieces directly on small hand-built scenes. These are the event
 * dispatcher, the scene singleton, the object pool, coin spawners, the bet wheels driven by faked
 * touches, and the sound manager's fades under a stopped clock. Each test starts from
 * TestEnv.Reset, because the game keeps static state between tests.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void DispatchReachesTheListenersOfTheEventNameOnly()
	{
		TestEnv.Reset();
		List<string> heard = new List<string>();
		OnGameEvent coin = (sender, e) => heard.Add("coin " + sender);
		OnGameEvent reset = (sender, e) => heard.Add("reset " + sender);
		OnGameEvent removed = (sender, e) => heard.Add("removed " + sender);
		GameEventDispatcher.AddListener("SoftCurrencyPickup", coin);
		GameEventDispatcher.AddListener("SoftCurrencyPickup", removed);
		GameEventDispatcher.AddListener("OnActionGameReset", reset);
		// The removed listener and the listener under another event name must both stay silent.
		GameEventDispatcher.RemoveListener("SoftCurrencyPickup", removed);

		GameEventDispatcher.Dispatch("pickup", new GameEvent("SoftCurrencyPickup"));

		// The sender passed to Dispatch reaches each listener as its first argument.
		Assert.Equal(new[] { "coin pickup" }, heard);
	}

	[Fact]
	public void SingletonIsTheSceneObjectOrOneMadeOnFirstUse()
	{
		TestEnv.Reset();
		// Added outside Engine.Build, yet Instance must find this existing scene object rather
		// than make one.
		PoolManager inScene = new GameObject("Managers").AddComponent<PoolManager>();
		Assert.Same(inScene, PoolManager.Instance);
		Assert.True(MonoBehaviorSingleton<PoolManager>.IsAvailable());

		// Nothing of this type exists yet. Instance must create one on first use, and that object
		// is then the one FindObjectOfType finds in the scene.
		Assert.False(MonoBehaviorSingleton<HUDEarnedMoneyText>.IsAvailable());
		HUDEarnedMoneyText made = MonoBehaviorSingleton<HUDEarnedMoneyText>.Instance;
		Assert.NotNull(made);
		Assert.Same(made, Object.FindObjectOfType<HUDEarnedMoneyText>());
	}

	[Fact]
	public void RecycledPoolObjectIsHandedOutAgain()
	{
		TestEnv.Reset();
		GameObject coinPrefab = Engine.NewPrefab("Coin");
		PoolManager manager = null;
		Engine.Build(() =>
		{
			manager = new GameObject("PoolManager").AddComponent<PoolManager>();
			manager.pools = new Pool[] { new Pool { name = "CoinsPool", prefab = coinPrefab, size = 1 } };
		});
		Transform spawner = new GameObject("Spawner").transform;
		Pool pool = PoolManager.Instance.GetPool("CoinsPool");

		PoolGameObject first = pool.Create(spawner);
		Assert.True(first.gameObject.activeSelf);
		Assert.Same(spawner, first.transform.parent);

		first.Recycle();
		// The second Recycle must be a no-op. Had it queued the object twice, both Create calls
		// below would return the same object.
		first.Recycle();
		Assert.False(first.gameObject.activeSelf);
		Assert.Same(manager.transform, first.transform.parent);

		// With one object in a pool of size 1, the first Create returns the recycled object and
		// the second returns a different one.
		Assert.Same(first, pool.Create(spawner));
		Assert.NotSame(first, pool.Create(spawner));
	}

	[Fact]
	public void AOneCoinSpawnerGivesOneCoinAfterAnEarlierDraw()
	{
		TestEnv.Reset();
		GameObject coinPrefab = Engine.NewPrefab("Coin");
		GameObject packPrefab = Engine.NewPrefab("CoinPack500");
		GameObject boxPrefab = Engine.NewPrefab("MysteryBox");
		PickeableItemGenerator nothingOn = null;
		PickeableItemGenerator coinOn = null;
		Engine.Build(() =>
		{
			new GameObject("PoolManager").AddComponent<PoolManager>().pools = new Pool[]
			{
				new Pool { name = "CoinsPool", prefab = coinPrefab, size = 1 },
				new Pool { name = "CoinsPack500Pool", prefab = packPrefab, size = 1 },
				new Pool { name = "PickupMysteryBox", prefab = boxPrefab, size = 1 }
			};
			nothingOn = new GameObject("SpawnA").AddComponent<PickeableItemGenerator>();
			coinOn = new GameObject("SpawnB").AddComponent<PickeableItemGenerator>();
			coinOn.coin = true;
		});
		// Drawn once as a spawner with no category on, and as one with coins but no pack on.
		nothingOn.GenerateItem();
		coinOn.GenerateItem();
		nothingOn.Recycle();
		coinOn.Recycle();

		foreach (PickeableItemGenerator spawner in new[] { nothingOn, coinOn })
		{
			spawner.SetAsOneCoin();
			spawner.GenerateItem();
			Assert.Equal("Coin", spawner.transform.GetChild(0).name);
		}
	}

	// A finger on the screen at these points (none: lifted); the input stand-in has no hook for touches.
	static void Fingers(params Vector2[] points)
	{
		// Touch is a struct, so each array element is set in place. An empty array stands for
		// lifted fingers.
		Touch[] touches = new Touch[points.Length];
		for (int i = 0; i < points.Length; i++)
			touches[i].position = points[i];
		typeof(Input).GetField("currentTouches", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, touches);
	}

	/// <summary>
	/// Gives a point on a circle of radius 170 around the origin. For example, 90 degrees gives (0,
	/// 170), the top, and 89 degrees gives about (2.97, 169.97), just clockwise of it.
	/// </summary>
	static Vector2 OnRing(float degrees)
	{
		double r = degrees * System.Math.PI / 180.0;
		return new Vector2((float)(170.0 * System.Math.Cos(r)), (float)(170.0 * System.Math.Sin(r)));
	}

	[Fact]
	public void TheBetWheelsTakeTheSlotAtTheTopAndTurnOnFromWhereTheyRest()
	{
		TestEnv.Reset();
		TestEnv.MakeGameManager();
		CircleOfBet wheel = null;
		CircleOfBet2 wheel2 = null;
		Engine.Build(() =>
		{
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			wheel = new GameObject("Wheel").AddComponent<CircleOfBet>();
			wheel2 = new GameObject("Wheel2").AddComponent<CircleOfBet2>();
			foreach (GameObject go in new[] { wheel.gameObject, wheel2.gameObject })
				go.transform.SetParent(canvas.transform, false);
			wheel.canvas = wheel2.canvas = canvas.AddComponent<Canvas>();
			wheel.Pivot = wheel2.Pivot = new GameObject("Pivot").transform;
			// Ten bets make 36 degrees per slot, which is why 72 degrees below is two slots.
			wheel.Bets = wheel2.Bets = new float[] { 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f };
		});
		// Disabled so that only the first wheel reads the faked fingers.
		wheel2.enabled = false;

		// Dragged a degree clockwise from the first slot: the wheel rests a hair under a full turn, on the first slot.
		Fingers(OnRing(90f));
		Engine.Frame();
		Fingers(OnRing(89f));
		Engine.Frame();
		Assert.Equal(1f, GameManager.Instance.CurrentBet);

		// The other wheel, turned two slots, eases on from there when a slot is tapped.
		wheel.enabled = false;
		wheel2.enabled = true;
		wheel2.transform.rotation = Quaternion.Euler(0f, 0f, 72f);
		Fingers(OnRing(54f));
		Engine.Frame();
		// A finger down on one frame and lifted on the next counts as the tap.
		Fingers();
		Engine.Frame();
		// After one frame the wheel has only begun easing from 72 towards the next slot.
		Assert.InRange(wheel2.transform.eulerAngles.z, 72f, 80f);
		Engine.Wait(1.1f);
		// 108 is 72 plus one 36-degree slot. The assertion compares to 2 decimal places.
		Assert.Equal(108f, wheel2.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void MusicFadeEndsInRealTimeAndItsCallbackStartsTheNextMusic()
	{
		TestEnv.Reset();
		new GameObject("Sounds").AddComponent<SoundListJack>();
		Engine.Frame();
		// One frame with SoundListJack in the scene is enough for music 1000 to be playing.
		Assert.Equal(1000, SoundManager.CurrentMusicId);
		// With the clock stopped, the fades below can only finish if they run on real time.
		Time.timeScale = 0f;

		SoundManager.FadeOutAll(0.5f, () => SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_PAUSE));
		Engine.Frame();
		// A single frame is too short for the 0.5 s fade, so the old music is still current.
		Assert.Equal(1000, SoundManager.CurrentMusicId);
		Engine.Frames(40);
		// The fade's callback has run and started the music the test asserts.
		Assert.Equal(1004, SoundManager.CurrentMusicId);
		Assert.True(SoundManager.IsPlayingMusic());

		// A null callback is accepted, and the music must still stop.
		SoundManager.FadeOutMusic(0.5f, null);
		Engine.Frames(40);
		Assert.False(SoundManager.IsPlayingMusic());
	}
}
