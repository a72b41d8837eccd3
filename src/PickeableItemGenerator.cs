/*
 * Spawns one pickup at this spawn point using two weighted draws. GenerateItem first picks a
 * category: coin, gem, power-up or mystery box. A per-category method then picks the pool and
 * creates an instance from it. Each option has an enable flag and a weight, and a cleared flag
 * zeroes that weight. The last pool and created object are kept in fields so Recycle can return
 * the object later.
 */
using System;
using UnityEngine;

public class PickeableItemGenerator : MonoBehaviour
{
	public bool coin;

	public bool gem;

	public bool powerup;

	public bool mysteryBox;

	public bool coinPack1;

	public bool coinPack5;

	public bool coinPack10;

	public bool coinPack20;

	public bool coinPack50;

	public bool coinPack100;

	public bool coinPack250;

	public bool coinPack500;

	public bool powerupNone;

	public bool emp;

	public bool resurrect;

	public float coinProb = 1f;

	public float gemProb = 1f;

	public float powerupProb = 1f;

	public float mysteryBoxProb = 1f;

	public float coinPack1Prob = 1f;

	public float coinPack5Prob = 1f;

	public float coinPack10Prob = 1f;

	public float coinPack20Prob = 1f;

	public float coinPack50Prob = 1f;

	public float coinPack100Prob = 1f;

	public float coinPack250Prob = 1f;

	public float coinPack500Prob = 1f;

	public float powerupNoneProb = 1f;

	public float empProb = 1f;

	public float resurrectProb = 1f;

	private Pool pool;

	private PoolGameObject pgo;

	/// <summary>
	/// Lower bounds of the six gem tiers by token value. GetIndexByToken maps a value to the tier
	/// whose bound it reaches, and that index plus one names the gem pool.
	/// </summary>
	private float[] gemRanges = new float[]
	{
		0f,
		0.5f,
		1f,
		2.5f,
		5f,
		10f
	};

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void GenerateItem()
	{
		// The zero is written into the weight field itself, so it stays zero on later calls even
		// if the flag is set true again.
		if (!this.coin)
		{
			this.coinProb = 0f;
		}
		if (!this.gem)
		{
			this.gemProb = 0f;
		}
		if (!this.powerup)
		{
			this.powerupProb = 0f;
		}
		if (!this.mysteryBox)
		{
			this.mysteryBoxProb = 0f;
		}
		float totalWeight = this.coinProb + this.gemProb + this.powerupProb + this.mysteryBoxProb;
		float coinAndGemWeight = this.coinProb + this.gemProb;
		float coinGemAndPowerupWeight = this.coinProb + this.gemProb + this.powerupProb;
		// A draw in [0, totalWeight] falls into consecutive slices of the four weights. With weights
		// 1,1,1,1, a draw of 2.4 is past coin (1) and gem (2) but below 3, so a power-up is
		// chosen. If all weights are zero the draw is 0, no slice matches and the mystery box
		// branch runs.
		float draw = UnityEngine.Random.Range(0f, totalWeight);
		if (draw < this.coinProb)
		{
			this.generateCoin();
		}
		else if (draw < coinAndGemWeight)
		{
			this.generateGem();
		}
		else if (draw < coinGemAndPowerupWeight)
		{
			this.generatePowerup();
		}
		else
		{
			this.generateMysteryBox();
		}
	}

	private void generateCoin()
	{
		if (!this.coinPack1)
		{
			this.coinPack1Prob = 0f;
		}
		if (!this.coinPack5)
		{
			this.coinPack5Prob = 0f;
		}
		if (!this.coinPack10)
		{
			this.coinPack10Prob = 0f;
		}
		if (!this.coinPack20)
		{
			this.coinPack20Prob = 0f;
		}
		if (!this.coinPack50)
		{
			this.coinPack50Prob = 0f;
		}
		if (!this.coinPack100)
		{
			this.coinPack100Prob = 0f;
		}
		if (!this.coinPack250)
		{
			this.coinPack250Prob = 0f;
		}
		if (!this.coinPack500)
		{
			this.coinPack500Prob = 0f;
		}
		// This uses the same cumulative-slice selection over the eight coin packs. upTo5Weight to
		// upTo250Weight are running sums, and a draw at or past upTo250Weight takes the 500 pack.
		float totalWeight = this.coinPack1Prob + this.coinPack5Prob + this.coinPack10Prob + this.coinPack20Prob + this.coinPack50Prob + this.coinPack100Prob + this.coinPack250Prob + this.coinPack500Prob;
		float upTo5Weight = this.coinPack1Prob + this.coinPack5Prob;
		float upTo10Weight = upTo5Weight + this.coinPack10Prob;
		float upTo20Weight = upTo10Weight + this.coinPack20Prob;
		float upTo50Weight = upTo20Weight + this.coinPack50Prob;
		float upTo100Weight = upTo50Weight + this.coinPack100Prob;
		float upTo250Weight = upTo100Weight + this.coinPack250Prob;
		float draw = UnityEngine.Random.Range(0f, totalWeight);
		if (draw < this.coinPack1Prob)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPool");
		}
		else if (draw < upTo5Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack5Pool");
		}
		else if (draw < upTo10Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack10Pool");
		}
		else if (draw < upTo20Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack20Pool");
		}
		else if (draw < upTo50Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack50Pool");
		}
		else if (draw < upTo100Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack100Pool");
		}
		else if (draw < upTo250Weight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack250Pool");
		}
		else
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("CoinsPack500Pool");
		}
		this.pgo = this.pool.Create(base.transform);
		if (this.pgo != null)
		{
			this.pgo.transform.localRotation = Quaternion.identity;
		}
	}

	private void generateGem()
	{
		CharacterProperties props = CharHelper.GetProps();
		float luck = props.CharacterPropsDynamic.Luck;
		float draw = UnityEngine.Random.Range(0f, 1f);
		// Luck acts as the chance of spawning any gem, so luck 0.3 passes about 30 percent of
		// draws. On failure pgo is cleared and nothing is created.
		if (draw <= luck)
		{
			torvaDor.Data.Token token = null;
			// A token is taken only in play-for-money mode with tokens available; otherwise the
			// random tier table below is used.
			if (GameManager.Instance.CurrentGameSubState == GameSubState.PLAY_FOR_MONEY && TorvaDorTokenManager.Instance.TokensCount > 0)
			{
				token = TorvaDorTokenManager.Instance.PopToken();
			}
			if (token != null)
			{
				int indexByToken = this.GetIndexByToken(token);
				this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem" + (indexByToken + 1) + "Pool");
				this.pgo = this.pool.Create(base.transform);
				if (this.pgo)
				{
					PickeableItem pickeableItem = this.pgo.GetComponent<PickeableItem>();
					if (pickeableItem != null)
					{
						pickeableItem.SetToken(token);
					}
					else
					{
						// If the instance cannot hold the token, the token goes back to the
						// manager instead of being consumed.
						TorvaDorTokenManager.Instance.PushToken(token);
						token = null;
					}
				}
				else
				{
					TorvaDorTokenManager.Instance.PushToken(token);
					token = null;
				}
			}
			else
			{
				// The thresholds give tier odds of 25, 25, 20, 15, 10 and 5 percent for gems 1 to
				// 6.
				float tierDraw = UnityEngine.Random.Range(0f, 1f);
				if (tierDraw <= 0.25f)
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem1Pool");
				}
				else if (tierDraw <= 0.5f)
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem2Pool");
				}
				else if (tierDraw <= 0.7f)
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem3Pool");
				}
				else if (tierDraw <= 0.85f)
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem4Pool");
				}
				else if (tierDraw <= 0.95f)
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem5Pool");
				}
				else
				{
					this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("ContainersPickupsGem6Pool");
				}
				this.pgo = this.pool.Create(base.transform);
			}
		}
		else
		{
			this.pgo = null;
		}
	}

	/// <summary>
	/// Returns the index of the last bound not above token.value. For a value of 3, the first bound
	/// above it is 5 at index 4, so 3 is returned and Gem4Pool is used. Values of 10 or more give
	/// 5, and values below 0 clamp to 0.
	/// </summary>
	private int GetIndexByToken(torvaDor.Data.Token token)
	{
		for (int i = 0; i < this.gemRanges.Length; i++)
		{
			if (this.gemRanges[i] > token.value)
			{
				return Mathf.Max(0, i - 1);
			}
		}
		return this.gemRanges.Length - 1;
	}

	private void generatePowerup()
	{
		if (!this.powerupNone)
		{
			this.powerupNoneProb = 0f;
		}
		if (!this.emp)
		{
			this.empProb = 0f;
		}
		if (!this.resurrect)
		{
			this.resurrectProb = 0f;
		}
		float totalWeight = this.powerupNoneProb + this.empProb + this.resurrectProb;
		float noneAndEmpWeight = this.powerupNoneProb + this.empProb;
		float noneEmpAndResurrectWeight = noneAndEmpWeight + this.resurrectProb;
		float draw = UnityEngine.Random.Range(0f, totalWeight);
		this.pool = null;
		this.pgo = null;
		// A draw in the powerupNone slice, or in no slice, leaves pool and pgo null, so the check below creates nothing.
		if (draw < this.powerupNoneProb)
		{
			this.pool = null;
		}
		else if (draw < noneAndEmpWeight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("PickupEMP");
		}
		else if (draw < noneEmpAndResurrectWeight)
		{
			this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("PickupResurrect");
		}
		if (this.pool != null)
		{
			this.pgo = this.pool.Create(base.transform);
		}
	}

	private void generateMysteryBox()
	{
		this.pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool("PickupMysteryBox");
		this.pgo = this.pool.Create(base.transform);
	}

	/// <summary>
	/// Sets the flags, and gives back the coin and one-coin weights that an earlier GenerateItem call may have zeroed.
	/// </summary>
	public void SetAsOneCoin()
	{
		this.coin = true;
		this.coinProb = 1f;
		this.coinPack1Prob = 1f;
		this.gem = false;
		this.powerup = false;
		this.mysteryBox = false;
		this.coinPack1 = true;
		this.coinPack5 = false;
		this.coinPack10 = false;
		this.coinPack20 = false;
		this.coinPack50 = false;
		this.coinPack100 = false;
		this.coinPack250 = false;
		this.coinPack500 = false;
	}

	/// <summary>
	/// Recycles only the most recently created pickup, since each generation overwrites pgo.
	/// </summary>
	public void Recycle()
	{
		if (this.pgo != null)
		{
			this.pgo.Recycle();
		}
	}
}
