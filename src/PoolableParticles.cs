/*
 * A particle effect handed out by EffectsFactory from its pool. SetPos places it at a point;
 * Move makes it fly from one point to another over its life. When lifeTime has passed it goes back
 * to the pool it came from.
 */
using UnityEngine;

public class PoolableParticles : MonoBehaviour, PoolableObject<PoolableParticles>
{
	public float lifeTime = 1f;

	private ExtendablePool<PoolableParticles> pool;
	private float age;
	private bool moving;
	private Vector3 from;
	private Vector3 to;

	public void OnRetrieve(ExtendablePool<PoolableParticles> pool)
	{
		this.pool = pool;
		age = 0f;
		moving = false;
	}

	public void OnReturn()
	{
		moving = false;
	}

	public void SetPos(Vector3 pos)
	{
		transform.position = pos;
	}

	public void Move(Vector3 from, Vector3 to)
	{
		this.from = from;
		this.to = to;
		moving = true;
		transform.position = from;
	}

	void Update()
	{
		age += Time.deltaTime;
		if (moving)
		{
			transform.position = Vector3.Lerp(from, to, age / lifeTime);
		}
		if (age >= lifeTime)
		{
			pool.Return(this);
		}
	}
}
