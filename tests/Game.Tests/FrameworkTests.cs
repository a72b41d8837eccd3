using System.Collections.Generic;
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
		GameEventDispatcher.RemoveListener("SoftCurrencyPickup", removed);

		GameEventDispatcher.Dispatch("pickup", new GameEvent("SoftCurrencyPickup"));

		Assert.Equal(new[] { "coin pickup" }, heard);
	}

	[Fact]
	public void SingletonIsTheSceneObjectOrOneMadeOnFirstUse()
	{
		TestEnv.Reset();
		PoolManager inScene = new GameObject("Managers").AddComponent<PoolManager>();
		Assert.Same(inScene, PoolManager.Instance);
		Assert.True(MonoBehaviorSingleton<PoolManager>.IsAvailable());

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
		first.Recycle();
		Assert.False(first.gameObject.activeSelf);
		Assert.Same(manager.transform, first.transform.parent);

		Assert.Same(first, pool.Create(spawner));
		Assert.NotSame(first, pool.Create(spawner));
	}

	[Fact]
	public void MusicFadeEndsInRealTimeAndItsCallbackStartsTheNextMusic()
	{
		TestEnv.Reset();
		new GameObject("Sounds").AddComponent<SoundListJack>();
		Engine.Frame();
		Assert.Equal(1000, SoundManager.CurrentMusicId);
		Time.timeScale = 0f;

		SoundManager.FadeOutAll(0.5f, () => SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_PAUSE));
		Engine.Frame();
		Assert.Equal(1000, SoundManager.CurrentMusicId);
		Engine.Frames(40);
		Assert.Equal(1004, SoundManager.CurrentMusicId);
		Assert.True(SoundManager.IsPlayingMusic());

		SoundManager.FadeOutMusic(0.5f, null);
		Engine.Frames(40);
		Assert.False(SoundManager.IsPlayingMusic());
	}
}
