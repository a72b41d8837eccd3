/*
 * Platform that slides along world x on a sine wave around offset, starting rightward, leftward or
 * at random when initialised.
 */
using UnityEngine;

public class ItemMovablePlatform : ItemPlatform
{
    public float offset = 0f;
    public float deltaMov = 5f;
    public float speed = 0.2f;
	private float accumTime = 0f;

	public MoveBehaviour moveBehaviour = MoveBehaviour.FirstRandom;

	public enum MoveBehaviour
	{
		FirstToRight,
		FirstToLeft,
		FirstRandom
	}

	//---------------------------------------------------------
    public override ItemType ItemType {
		get {
			return ItemType.PLATFORM;
		}
	}

	//---------------------------------------------
    public override int ItemLayer
    {
        get { return Layer.PlatformNum; }
    }

		//---------------------------------------------
		protected override void SetItemLayerRecursively()
		{
	}

		//---------------------------------------------
		protected override void OnInitialize()
		{
		    base.OnInitialize();
			// Random.Range(0, 2) gives 0 or 1; for FirstRandom a 1 starts leftward.
			if(moveBehaviour == MoveBehaviour.FirstToRight || (moveBehaviour == MoveBehaviour.FirstRandom && Random.Range(0, 2) == 0))
			{
				accumTime = 0f;
			}
			else
			{
				// Half a period: with speed 0.2 a cycle takes 5 seconds, so starting at 2.5
				// seconds begins at phase π, heading left.
				accumTime = 0.5f / speed;
			}
		}

    //---------------------------------------------------------
    protected override void OnUpdate() {
        base.OnUpdate();
        accumTime += Time.deltaTime;
        float deltaX = Mathf.Sin(accumTime * speed * 2f * Mathf.PI);
        // Sets x absolutely, overriding the x that Item.Update just copied from the target; with
        // deltaMov 5 and offset 0, x spans -5 to 5.
        transform.position = new Vector3(deltaX * deltaMov + offset, transform.position.y, transform.position.z);
    }

}
