/*
 * Builds and rearranges a row of coin pickups that are children of this object, laid out between
 * its own position and a child named "EndPoint". Generate creates evenly spaced coins.
 * Set5CoinJump and SetPlainCoinsPath move the existing children into an arc or a straight row, and
 * Clear destroys them. GetCoinsPosList and SetCoinsPos save and restore the line's local position
 * and each coin's local position through the shared baseLinePos and coinPosArray fields. endPoint
 * is assigned only in Start, so Generate and the gizmo drawing rely on Start having run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets Start and OnDrawGizmos run in the editor as well, so the path can be built and viewed
/// outside play mode.
/// </summary>
[ExecuteInEditMode]
public class CurrencyLinePath : MonoBehaviour
{
    public int numberOfCoins = 5;

    /// <summary>
    /// Generate uses it as the far end of the interpolation, and the gizmo uses it as the end of
    /// the drawn line.
    /// </summary>
    private Transform endPoint;
    private Vector3 baseLinePos;
    /// <summary>
    /// A snapshot of child coin local positions, refreshed by populateCoinPosArray and overwritten
    /// by SetCoinsPos.
    /// </summary>
    private Vector3[] coinPosArray;
    
    void Start()
    {
        // Looked up once by name among the children; every later read goes through this cached
        // reference.
        endPoint = transform.FindChild("EndPoint");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3 GetPoint(int step)
    {
        return transform.position;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(gameObject.transform.position, new Vector3(0.1f, 0.1f, 0.1f));
        Gizmos.DrawCube(endPoint.transform.position, new Vector3(0.1f, 0.1f, 0.1f));
        Gizmos.DrawLine(gameObject.transform.position, endPoint.transform.position);
    }

    /// <summary>
    /// Coin i is placed at fraction i/(numberOfCoins-1) of the way to EndPoint. With 5 coins and
    /// EndPoint at local (0,0,20) that gives z = 0, 5, 10, 15, 20. EndPoint is a child, so its
    /// localPosition is in the same space as the coins' localPosition.
    /// </summary>
    public void Generate(GameObject coinPrefab)
    {
        for (int i = 0; i < numberOfCoins; i++)
        {
            GameObject go = Instantiate(coinPrefab);
            go.transform.parent = transform;

            // Coin 0 is set directly, so a single coin never evaluates 0/0 in the fraction below.
            if (i == 0)
            {
                go.transform.localPosition = Vector3.zero;
            }
            else
            {
                go.transform.localPosition = Vector3.Lerp(Vector3.zero, endPoint.transform.localPosition, (float)i / (float)(numberOfCoins - 1));
            }

            // Reuses the prefab's name instead of the instantiated clone's name.
            go.name = coinPrefab.name;

            // The prefab must carry a PickeableItemGenerator, because each new coin is switched to
            // single-coin mode through it.
            PickeableItemGenerator gen = go.GetComponent<PickeableItemGenerator>();
            gen.SetAsOneCoin();
        }
    }

    /// <summary>
    /// Only the first five children in hierarchy order are moved, forming heights 0, 3, 5, 3, 0 at
    /// z offsets 0, 5, 10, 15, 20 from coin 0. With fewer than five children nothing changes.
    /// </summary>
    public void Set5CoinJump()
    {
        PickeableItemGenerator[] pickeables = transform.GetComponentsInChildren<PickeableItemGenerator>();
        if (pickeables.Length >= 5)
        {
            pickeables[0].transform.localPosition = Vector3.zero;
            pickeables[1].transform.localPosition = new Vector3(pickeables[0].transform.localPosition.x, 3, pickeables[0].transform.localPosition.z + 5);
            pickeables[2].transform.localPosition = new Vector3(pickeables[0].transform.localPosition.x, 5, pickeables[0].transform.localPosition.z + 10);
            pickeables[3].transform.localPosition = new Vector3(pickeables[0].transform.localPosition.x, 3, pickeables[0].transform.localPosition.z + 15);
            pickeables[4].transform.localPosition = new Vector3(pickeables[0].transform.localPosition.x, 0, pickeables[0].transform.localPosition.z + 20);
        }
    }

    /// <summary>
    /// Lays every child on the ground plane of the line, 5 units apart in z. For example, 4 coins
    /// go to z = 0, 5, 10, 15.
    /// </summary>
    public void SetPlainCoinsPath()
    {
        PickeableItemGenerator[] pickeables = transform.GetComponentsInChildren<PickeableItemGenerator>();
        for (int i = 0; i < pickeables.Length; i++)
        {
            if (i == 0)
            {
                pickeables[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                pickeables[i].transform.localPosition = new Vector3(pickeables[0].transform.localPosition.x, 0, pickeables[0].transform.localPosition.z + (i*5));
            }
        }
    }

    public void Clear()
    {
		PickeableItemGenerator[] pickeables = transform.GetComponentsInChildren<PickeableItemGenerator>();
        if (pickeables != null)
		{
			for (int i = 0; i < pickeables.Length; i++)
			{
				// DestroyImmediate is used because this can run in edit mode through
				// ExecuteInEditMode.
				DestroyImmediate(pickeables[i].gameObject);
            }

        }
    }

    private void populateCoinPosArray()
    {
        baseLinePos = transform.localPosition;
        PickeableItemGenerator[] pickeables = transform.GetComponentsInChildren<PickeableItemGenerator>();
        if (pickeables != null)
        {
            coinPosArray = new Vector3[pickeables.Length];
            for (int i = 0; i < pickeables.Length; i++)
            {
                coinPosArray[i] = pickeables[i].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// The out parameter hides the field of the same name, which is why the field is read through
    /// this. The list returned is a fresh copy of the refreshed snapshot.
    /// </summary>
    public List<Vector3> GetCoinsPosList(out Vector3 baseLinePos)
    {
        populateCoinPosArray();

        baseLinePos = this.baseLinePos;
        List<Vector3> posList = new List<Vector3>(this.coinPosArray.Length);

        for (int i = 0; i < this.coinPosArray.Length; i ++)
        {
            posList.Add(this.coinPosArray[i]);
        }

        return posList;
    }

    /// <summary>
    /// All given positions are stored, but only as many are applied as there are children. For
    /// example, 5 positions and 3 coins move 3 coins, store 5 positions, and leave any extra coins
    /// where they were.
    /// </summary>
    public void SetCoinsPos(Vector3 baseLinePos, List<Vector3> coinPos)
    {
        this.baseLinePos = baseLinePos;
        transform.localPosition = baseLinePos;
        coinPosArray = new Vector3[coinPos.Count];

        PickeableItemGenerator[] pickeables = transform.GetComponentsInChildren<PickeableItemGenerator>();
        if (pickeables != null)
        {
            for (int i = 0; i < coinPos.Count; i ++ )
            {
                coinPosArray[i] = coinPos[i];
                if (i < pickeables.Length)
                {
                    pickeables[i].transform.localPosition = coinPos[i];
                }
            }
        }
    }
}
