/*
 * Runs a pickup item (coin, coin pack, gem, or power-up) that can be collected by player contact
 * or drawn in by the player's magnet. Update rotates the item, halves its distance to the player
 * each frame while in magnet range, deactivates it 0.5 s after pickup, and deactivates it once the
 * player is more than 3 units past it. pickItem plays sounds, dispatches currency events, shows
 * effects and floating text, then marks the item picked and exploding. OnEnable and OnDisable
 * reset the item's state so it can be reused from a pool. A token passed to SetToken is handed
 * back to the token manager on disable, destroy, or replacement, unless it is consumed at pickup.
 * A blob shadow child is placed under the item by a downward raycast.
 */
using UnityEngine;
using torvaDor.Data;

public class PickeableItem : MonoBehaviour
{
    public PickeableItemType itemType;
    public string pickEffect;

    public bool rotate = true;
    public float rotateSpeed = 1.0f;
    public bool generateShadow = true;
    public int coinPackCoinCount = 5;
    public bool disableWhenLeftBehind = true;

    /// <summary>
    /// Set by pickItem. Update then counts accumTime and deactivates the object once 0.5 s have
    /// passed.
    /// </summary>
    private bool exploding;
    private float accumTime;
    /// <summary>
    /// Blocks a second pickup through OnTriggerEnter or the refund in OnDisable.
    /// </summary>
    private bool picked;
    private Transform transf;

    /// <summary>
    /// checkMagnetAction sets STARTING, and Update moves the item one step before setting ENABLE.
    /// Any value other than DISABLE at disable time credits the item.
    /// </summary>
    private AttractStatus attractStatus;
    
    private Token token = null;
    
    private GameObject shadow = null;
    
    /// <summary>
    /// The money value of a consumed gem token, shown as floating text. It is reset to 0 whenever
    /// coins are paid instead.
    /// </summary>
    private float tokenValue;
    
    /// <summary>
    /// The renderer is turned back on here because pickItem hides it. The shadow is placed through
    /// Invoke instead of a direct call, and items at world z 0 skip shadow placement.
    /// </summary>
    void OnEnable()
    {
        picked = false;
        
        if (transf == null)
        {
            transf = transform;
        }
        if (renderer != null)
        {
            renderer.enabled = true;
        }

        if (generateShadow)
        {
            if (transform.position.z != 0)
            {
                Invoke("PlaceShadow", 0);
            }
        }
        
    }

    // Called on destroy or pool array hidding action
    void OnDisable()
    {
        // An item that is being attracted but is disabled before contact, for example by the
        // left-behind check, is still credited to the player.
        if (attractStatus != AttractStatus.DISABLE && !picked)
        {
            // Refund
            pickItem();
        }
        
        // Hands an unconsumed token back to the manager. Clearing it afterwards stops OnDestroy
        // from pushing it a second time.
        if (token != null)
        {
            TorvaDorTokenManager.Instance.PushToken(token);
        }
        
        token = null;
        
        picked = false;
        attractStatus = AttractStatus.DISABLE;
        exploding = false;
        accumTime = 0;

        // Forces the next PlaceShadow call to reposition the shadow after the item is reused
        // elsewhere.
        InvalidateShadowPlacing();
    }
    
    /// <summary>
    /// Unity runs OnDisable before OnDestroy on an active object, and OnDisable has already nulled
    /// the token, so this only returns a token when OnDisable did not clear it.
    /// </summary>
    void OnDestroy()
    {
        if (token != null)
        {
            TorvaDorTokenManager.Instance.PushToken(token);
        }
        
        token = null;
    }

    void Update()
    {
        // Without a player nothing advances, including the post-pickup countdown.
        if (!CharHelper.IsPlayerAvailable())
        {
            return;
        }


        if (exploding)
        {
            accumTime += Time.deltaTime;

            if (accumTime > 0.5f)
            {
                exploding = false;
                gameObject.SetActive(false);
            }
        }

        if (rotate)
        {
            // All rotating pickups copy the same angle from PickupRotatorManager each frame.
            transf.localRotation = PickupRotatorManager.angle;
        }

        // Only currency items respond to the magnet.
        if (itemType == PickeableItemType.COIN || itemType == PickeableItemType.GEM || PickeableItemType.COIN_PACK == itemType)
        {
            if (CharHelper.IsPlayerAvailable() &&
                CharHelper.GetProps().CharacterPropsDynamic.MagnetLevel > 0)
            {
                checkMagnetAction();
            }
        }

        // Moves half the remaining distance toward a point offset (0, 1/3, 1/3) from the player.
        // checkMagnetAction sets STARTING again each frame while the item is in range, so a gap of
        // 4 units shrinks to 2, then 1, until the trigger fires.
        if (attractStatus == AttractStatus.STARTING && !picked)
        {
            transf.position = Vector3.Lerp(transf.position, 
                                           CharHelper.GetPlayerTransform().position + (Vector3.forward + Vector3.up) / 3,
                                           0.5f);

            attractStatus = AttractStatus.ENABLE;
        }
        
        if (disableWhenLeftBehind)
        {
            Transform PlayerTransform = CharHelper.GetPlayerTransform();
            if (null != PlayerTransform)
            {
                // The item is deactivated once the player is more than 3 units ahead in z. That
                // runs OnDisable, which may credit an attracted item.
                if (PlayerTransform.position.z - 3 > transf.position.z)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (picked)
        {
            return;
        }

        if (CharHelper.IsColliderFromPlayer(c))
        {
            pickItem();
        }
    }


    private void checkMagnetAction()
    {
        if (!CharHelper.IsPlayerAvailable())
        {
            return;
        }
        // The magnet range is MagnetLevel + 1 units. At level 2, items closer than 3 units start
        // being attracted.
        float distance = Vector3.Distance(CharHelper.GetPlayerTransform().position, transf.position);

        if (CharHelper.IsPlayerAvailable() &&
                distance < (CharHelper.GetProps().CharacterPropsDynamic.MagnetLevel + 1))
        {
            attractStatus = AttractStatus.STARTING;
        }
    }

    private void pickItem()
    {
        // Coins stay active with their renderer hidden until Update's 0.5 s timer deactivates
        // them. The other cases deactivate the object here at once.
        switch (itemType)
        {
            case PickeableItemType.COIN:
                SoundManager.PlaySound(transform.position, (int)SndId.SND_PICKUP_COIN);

                GameEventDispatcher.Dispatch(this, SoftCurrencyPickup.Instance);
                break;
            case PickeableItemType.COIN_PACK:
                // A pack credits its coinPackCoinCount through its own event instance.
                GameEventDispatcher.Dispatch(this, new SoftCurrencyPackPickup(coinPackCoinCount));
                
                gameObject.SetActive(false);
                break;
            case PickeableItemType.GEM:
                // The money sound plays only when the gem carries a token with a positive value.
                if (token != null
                    && token.value > 0)
                {
                    SoundManager.PlaySound(transform.position, (int)SndId.SND_PICKUP_GEM_MONEY);
                }
                else
                {
                    SoundManager.PlaySound(transform.position, (int)SndId.SND_PICKUP_GEM);   
                }                

                // pickMetal decides whether coins are paid. If the manager accepts the token, the
                // token is consumed: coins are paid only when its value is 0 or less, and
                // otherwise tokenValue keeps the money amount. If the manager refuses the token,
                // coins are paid and the token stays attached, so OnDisable later returns it.
                bool pickMetal = true;
                if (token != null)
                {
                    bool refund = TorvaDorTokenManager.Instance.PickupToken(token);
                    if (refund)
                    {
                        pickMetal = token.value <= 0;
                        tokenValue = token.value;
                        token = null;
                    }
                    else
                    {
                        pickMetal = true;
                    }
                }

                if (pickMetal)
                {
                    // This reuses the shared event instance, so SoftCurrency must be set before
                    // dispatch. With coinPackCoinCount 5 the reward is 5 in PLAY_FOR_FREE and 10
                    // otherwise.
                    if(GameManager.Instance.CurrentGameSubState == GameSubState.PLAY_FOR_FREE)
                    {
                        SoftCurrencyPackPickup.Instance.SoftCurrency = CalculateReward();
                    }
                    else
                    {
                        SoftCurrencyPackPickup.Instance.SoftCurrency = CalculateReward() * 2;
                    }

                    // Resetting tokenValue makes the effect code below show the coin amount rather
                    // than money.
                    tokenValue = 0f;

                    GameEventDispatcher.Dispatch(this, SoftCurrencyPackPickup.Instance);
                }
                
                gameObject.SetActive(false);
                break;
            case PickeableItemType.POWERUP_EMP:

                // The sound is selected by a raw id here, not by an SndId constant.
                SoundManager.PlaySound(transform.position, 26);

                gameObject.SetActive(false);

                EMPManager.Instance.Activate();
                break;
            case PickeableItemType.POWERUP_RESURRECT:

                PlayerAccount.Instance.ResurrectCount++;
                
                gameObject.SetActive(false);
                break;


        }

        if (!string.IsNullOrEmpty(pickEffect))
        {
            // Gem effects fly toward the earned-money HUD when it exists and the gem paid money;
            // otherwise they fly toward the money HUD.
            if (itemType == PickeableItemType.GEM)
            {
                Vector3 targetFloatingValuePos = transf.position;
                if (tokenValue > 0)
                {
                    Vector3 targetScreenPos = MonoBehaviorSingleton<HUDEarnedMoneyText>.IsAvailable() ? MonoBehaviorSingleton<HUDEarnedMoneyText>.Instance.GetScreenPos():
                                                                                                       MonoBehaviorSingleton<HUDMoneyText>.Instance.GetScreenPos();

                    MonoBehaviorSingleton<EffectsFactory>.Instance.GetEffect(pickEffect, transf.position, targetScreenPos);
                    // The "0.00" format shows 0.5 as "$ 0.50".
                    MonoBehaviorSingleton<FloatingValue>.Instance.SetValue(targetFloatingValuePos, "$ " + tokenValue.ToString("0.00"), Color.green);
                }
                else
                {
                    Vector3 targetScreenPos = MonoBehaviorSingleton<HUDMoneyText>.Instance.GetScreenPos();
                    MonoBehaviorSingleton<EffectsFactory>.Instance.GetEffect(pickEffect, transf.position, targetScreenPos);
                    // Shows the SoftCurrency value just set on the shared event, for example "10
                    // COINS".
                    MonoBehaviorSingleton<FloatingValue>.Instance.SetValue(targetFloatingValuePos, SoftCurrencyPackPickup.Instance.SoftCurrency.ToString() + " COINS", Color.white);
                }
            }
            else if (itemType == PickeableItemType.COIN)
            {
                // Only the coin branch checks the singletons for null before use.
                if (MonoBehaviorSingleton<HUDMoneyText>.Instance != null)
                {
                    MonoBehaviorSingleton<HUDMoneyText>.Instance.IncreseValueEffect();
                }

                if (MonoBehaviorSingleton<EffectsFactory>.Instance != null)
                {
                    MonoBehaviorSingleton<EffectsFactory>.Instance.GetEffect(pickEffect, transf.position, Vector3.zero, false);
                }             
            }
            else if (itemType == PickeableItemType.COIN_PACK)
            {
                MonoBehaviorSingleton<EffectsFactory>.Instance.GetEffect(pickEffect, transf.position, Vector3.zero, false);

                Vector3 mtargetFloatingValuePos = transf.position;
                MonoBehaviorSingleton<FloatingValue>.Instance.SetValue(mtargetFloatingValuePos, coinPackCoinCount + " COINS", Color.white);                
            }
            else if (itemType == PickeableItemType.POWERUP_RESURRECT)
            {
                Vector3 resurrectPos = transf.position;
                MonoBehaviorSingleton<FloatingValue>.Instance.SetValue(resurrectPos, "+1 RESURRECT", Color.white);                
            }
        }

        // Disable meshRender
        if (renderer != null)
        {
            renderer.enabled = false;
        }
        
        if (shadow != null)
        {
            shadow.SetActive(false);
        }

        accumTime = 0;
        // Starts the 0.5 s countdown that Update uses to deactivate the item.
        exploding = true;
        picked = true;
        attractStatus = AttractStatus.DISABLE;
    }

    private void changeGameObjectParent()
    {
    }
    

    /// <summary>
    /// The base gem reward before the doubling applied outside PLAY_FOR_FREE.
    /// </summary>
    private int CalculateReward()
    {
        return coinPackCoinCount;
    }
    
    /// <summary>
    /// A replaced token is pushed back to the manager rather than dropped.
    /// </summary>
    public void SetToken(Token token)
    {
        if (this.token != null)
        {
            TorvaDorTokenManager.Instance.PushToken(this.token);
        }
        this.token = token;
    }
    
    /// <summary>
    /// Place a Blob shadow under this item.
    /// </summary>
    public void PlaceShadow()
    {
        // If the shadow already sits at the item's x and z, the raycast is skipped.
        // InvalidateShadowPlacing breaks this match to force a recompute.
        if (shadow != null)
        {
            // Hack: Check if dynamic items is moving their position in order to update the shadow position.
            if ((transform.position.x == shadow.transform.position.x) &&
                (transform.position.z == shadow.transform.position.z))
                return;
            
        }
        
        RaycastHit hitInfo;
        // Casts up to 100 units straight down, hitting only the layers in the given mask.
        if (Physics.Raycast(transform.position, Vector3.down, out hitInfo, 100, 37376))
        {
            // The shadow is created once from Resources and parented to the item, so it travels
            // with the item and is reused across pooling.
            if (shadow == null)
            {
                GameObject pickupBlob = Resources.Load("Prefabs/PickupBlob", typeof(GameObject)) as GameObject;
                shadow = GameObject.Instantiate(pickupBlob);
                shadow.name = "shadow";
                shadow.transform.parent = transform;
                shadow.transform.localPosition = Vector3.zero;
            }
            else
            {
                shadow.SetActive(true);
            }
            
            // The shadow sits 0.1 above the hit point to keep it off the ground surface.
            shadow.transform.position = new Vector3(transform.position.x, hitInfo.point.y + 0.1f, transform.position.z);
        }
        else
        {
            // When no ground is below the item, any existing shadow is hidden.
            if (shadow != null)
            {
                shadow.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Requests a Blob shadow placing in the current frame+1.
    /// </summary>
    public void PlaceShadowDeferred()
    {
        if (shadow != null)
        {
            // Hack: Check if dynamic items is moving their position in order to update the shadow position.
            if ((transform.position.x == shadow.transform.position.x) &&
                (transform.position.z == shadow.transform.position.z))
                return;
        }

        // Uses the same early exit as PlaceShadow, then schedules the placement through Invoke
        // with zero delay.
        Invoke("PlaceShadow", 0.0f);
    }

    /// <summary>
    /// Unplaces the shadow.
    /// It will prevent a next update to pre-check the shadow position, forcing the recalculation.
    /// It must be invoked before activating and placing the item in a new position after the OnDisable call.
    /// </summary>
    public void InvalidateShadowPlacing()
    {
        if (shadow != null)
        {
            // Move shadow to a invalid position.
            shadow.transform.position = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
        }
    }
}
