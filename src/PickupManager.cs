/*
 * Creates pickups from pools. There are six gem pools, looked up by number, and one coin pool.
 * GetItemByToken picks a gem pool from the token value and passes the token to the spawned
 * PickeableItem.
 */
using UnityEngine;
using torvaDor.Data;

class PickupManager : MonoBehaviorSingleton<PickupManager>
{
    Pool[] containersPickupsGemPools;
    float[] gemRanges = new float[]{
        0f, 0.5f, 1f, 2.5f, 5f, 10f
    };

    const int GEMS_COUNT = 6;
	Pool goldPool;
    protected override void Initialize()
    {
        containersPickupsGemPools = new Pool[GEMS_COUNT];

        for(int i=0;i<containersPickupsGemPools.Length;i++)
        {
            // The pool names are numbered from 1, so index 0 maps to "ContainersPickupsGem1Pool".
            containersPickupsGemPools[i] = PoolManager.Instance.GetPool("ContainersPickupsGem" + (i+1) + "Pool");
        }
		
		goldPool =  PoolManager.Instance.GetPool("CoinsPool");
    }

    private int GetIndexByToken(Token token)
    {

        // The result is the index of the highest threshold not above the value. A value of 3 first
        // meets a larger threshold at 5 (i=4) and returns 3. Values of 10 or more return 5.
        // Negative values return 0 through Mathf.Max.
        for(int i=0;i<gemRanges.Length;i++)
        {
            if(gemRanges[i] > token.value)
            {
                return Mathf.Max(0,i-1);
            }
        }

        return gemRanges.Length-1;
    }
    public PoolGameObject GetItemByToken(Transform tran,  Token token)
    {
		
        PoolGameObject go = containersPickupsGemPools[GetIndexByToken(token)].Create(tran);
		
        if(go != null)
        {
            PickeableItem pick = go.GetComponent<PickeableItem>();

            if(pick != null)
            {
                pick.SetToken(token);   
            }
        }
		
        return go;
    }

    public PoolGameObject GetRandomItem(Transform tran)
    {
        // Always uses the first gem pool.
        PoolGameObject go = containersPickupsGemPools[0].Create(tran);
		
        if(go != null)
        {

        }
		
        return go;
    }
	
	public PoolGameObject GetGold(Transform tran)
    {
		
        // Returns whatever the coin pool's Create gives back.
        return goldPool.Create(tran);
    }
}
