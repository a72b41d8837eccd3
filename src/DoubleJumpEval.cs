/*
 * Returns true only while the DoubleJump skill is still unbought and the shop says the player can
 * buy it; no state is kept between calls.
 */
using UnityEngine;


public class DoubleJumpEval : PriorityEvaluatorBase { 
    //-------------------------------------------------------------------------
    public override bool Evaluate() {
        ShopItem item = Shop.Instance.GetItem(ShopItemType.SKILL, "DoubleJump");
        if(!Shop.Instance.HasBoughtItem(item) && Shop.Instance.CanBuyItem(item)) { 
            return true;
        }
        return false;
    } // Evaluate 



} // DoubleJumpEval
