/*
 * Connects the shop to the SolnoLioInApp store plugin for real-money coin purchases. Purchase
 * stores one callback and either starts a store buy or defers it until product data arrives; the
 * store answers through PurchaseRes, PurchaseError or PurchaseCancel. A successful buy is followed
 * by receipt validation with retries. Every outcome goes to ActionCallOnPurchase, which closes the
 * processing overlay and fires the stored callback. Only one purchase is tracked at a time, in
 * lastProductId, lastReceipt and onPurchase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopInAppsBilling : MonoBehaviorSingleton<ShopInAppsBilling>
{
    /// <summary>
    /// At most three validation attempts in total, spaced half a second apart by Invoke.
    /// </summary>
    private const int RECEIPT_VALIDATION_MAX_NUMBER = 3;
    private const float RECEIPT_VALIDATION_RETRY_TIME = 0.5f;

    public bool DebugMode;

    public delegate void OnRefreshItems();
    public delegate void OnPurchase(string productId, PurchaseResult res, string error);

    public delegate void OnPurchaseEvent(UnityEngine.Object item, bool isPurchase);

    private const float TimeBetweenConnectionCheck = 10f;

    private OnPurchase onPurchase;
    /// <summary>
    /// A product requested before isReadToBuy was set; OnProductInfo buys it once product data
    /// arrives, and OnRequestProductError drops it.
    /// </summary>
    private string nextProductIDToPurchase = null;

    private bool isReadToBuy = false;

    private string lastProductId;
    private string lastReceipt;

    private int receiptValidateTryNumber;

    public string AndroidKey;

    /// <summary>
    /// The Android key is passed only when running on Android; other platforms initialise with an
    /// empty string.
    /// </summary>
    public void InitSolnoLioInApp(){

        string androidKey = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            androidKey = this.AndroidKey;
        }

		SolnoLioInApp.Instance.Init(androidKey);
    }


    /// <summary>
    /// Joins the COIN items' InAppsIDs with a comma and space, then marks the store ready to buy
    /// regardless of what the list contains.
    /// </summary>
    public void CreateProductIds()
    {
        string missingProductIds;

        missingProductIds = string.Empty;
        List<ShopItem> itemsList = Shop.Instance.GetItems(ShopItemType.COIN);
        if (itemsList != null)
        {
            bool first = true;
            foreach (ShopItem item in itemsList)
            {
                if (item != null)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        missingProductIds += ", ";
                    }
                    missingProductIds += item.InAppsID;
                }
            }
        }
        
        isReadToBuy = true;
    }

    /// <summary>
    /// In the editor or with DebugMode set, the store is bypassed and PurchaseRes runs at once with
    /// an empty receipt; outside the editor, DebugMode still sends that receipt to
    /// ReceiptValidator. Otherwise the processing overlay is shown and the buy starts now or is
    /// deferred.
    /// </summary>
    public void Purchase(string productID, OnPurchase onPurchase)
    {
        this.onPurchase = onPurchase;
        if (Application.isEditor || DebugMode)
        {
            this.PurchaseRes(productID, string.Empty, 1);
        } else
        {
        GameManager.Instance.ShowProcessing();
        if (isReadToBuy)
        {
        
			SolnoLioInApp.Instance.Buy(productID, 1, this.PurchaseRes, PurchaseError, PurchaseCancel);
                
        }
        else
        {
            nextProductIDToPurchase = productID;
        }
        }
    }

    /// <summary>
    /// Keeps the product and receipt for retries and resets the attempt counter; in the editor
    /// validation is skipped and the receipt is reported valid.
    /// </summary>
    void PurchaseRes(string productId, string receipt, int quantity)
    {
        lastProductId = productId;
        lastReceipt = receipt;
        receiptValidateTryNumber = 0;

        if (Application.isEditor)
            this.onValidateReceiptPurchaseRes(true, true);
        else
            ReceiptValidator.Instance.ValidateReceipt(receipt, true, onValidateReceiptPurchaseRes);
    }

    private void onValidateReceiptPurchaseRes(bool res, bool receiptIsValid)
    {
        // Upper-cased because the shop lookup compares case-sensitively against ids such as
        // COIN_PACK_1.
        lastProductId = lastProductId.ToUpper();
        if (!res)
        {
            // A false res means the validation call itself failed. After failures one and two a
            // retry is scheduled, and the third failure reports an error.
            receiptValidateTryNumber++;
            if (receiptValidateTryNumber < RECEIPT_VALIDATION_MAX_NUMBER)
            {
                Debug.Log(string.Format("Purchase receipt validation retry: {0}", receiptValidateTryNumber));

                // Invoke finds PurchaseRetry by its name string, so renaming that method would
                // stop retries without a compile error.
                Invoke("PurchaseRetry", RECEIPT_VALIDATION_RETRY_TIME);
            }
            else
            {
                ActionCallOnPurchase(lastProductId, PurchaseResult.Error, "Receipt verification failed");
            }
        }
        else
        {
            if (receiptIsValid)
            {
                ShopItem coinItem = Shop.Instance.GetItemByInAppsID(ShopItemType.COIN, lastProductId);
                if (coinItem != null)
                    StatsManager.Transaction(coinItem.InAppsID, coinItem.AnalyticsCostInDollars, "USD", lastReceipt, null);
                else
                    Debug.LogError("onValidateReceiptPurchaseRes: Item \"" + lastProductId + "\" is null!");

                ActionCallOnPurchase(lastProductId, PurchaseResult.Ok, string.Empty);
            }
            else
            {
                ActionCallOnPurchase(lastProductId, PurchaseResult.Error, "Purchase validation failed...");
            }
        }
    }

    void PurchaseRetry()
    {
        ReceiptValidator.Instance.ValidateReceipt(lastReceipt, true, onValidateReceiptPurchaseRes);
    }

    void PurchaseError(string error)
    {
        Debug.Log("ShopInAppsBilling.PurchaseError() Error:" + error);
        ActionCallOnPurchase(lastProductId, PurchaseResult.Error, error);
    }

    void PurchaseCancel(string error)
    {
        Debug.Log("ShopInAppsBilling.PurchaseCancel() Error:" + error);
        if (Application.isEditor)
        {
            ActionCallOnPurchase(lastProductId, PurchaseResult.Cancel, string.Empty);
        }
        else
        {
            ActionCallOnPurchase(lastProductId, PurchaseResult.Cancel, string.Empty);
            // Outside the editor, a cancelled purchase also shows the free coins popup after
            // reporting Cancel.
            GameManager.Instance.ShowPopupFreeCoins();
        }
    }

    /// <summary>
    /// Copies store title, description, price text and product info onto matching coin items, marks
    /// the store ready, then starts or abandons any deferred purchase.
    /// </summary>
    void OnProductInfo(List<SolnoLioProductInfo> products)
    {
        Debug.Log("Product data received...");
        if (products != null)
        {
            foreach (SolnoLioProductInfo prod in products)
            {
                Debug.Log(string.Format("product id: {0}, CurrencySymbol: {1}, Price: {2}, Title: {3}, Description: {4}", 
                                        prod.Id, prod.CurrencySymbol, prod.Price, prod.Title, prod.Description));
               string id = prod.Id;
                ShopItem itemCoin = Shop.Instance.GetItemByInAppsID(ShopItemType.COIN, id);
                if (itemCoin != null)
                {
                    itemCoin.Description = prod.Description;
                    itemCoin.CustomTextCost = prod.CurrencySymbol + " " + prod.Price;
                    itemCoin.TitleText = prod.Title;
                    itemCoin.InAppItem = prod;
                }
            }
            isReadToBuy = true;
        }

        if (nextProductIDToPurchase != null)
        {
            if (isReadToBuy)
            {
				SolnoLioInApp.Instance.Buy(nextProductIDToPurchase, 1, this.PurchaseRes, PurchaseError, PurchaseCancel);
            }
            else
            {
				GameManager.Instance.CloseProcessing();
            }

            nextProductIDToPurchase = null;
        }
    }

    void OnRequestProductError(string error)
    {
        Debug.Log(error);
        if (nextProductIDToPurchase != null)
        {
            GameManager.Instance.CloseProcessing();
            nextProductIDToPurchase = null;
        }
    }

    void OnApplicationQuit()
    {
		SolnoLioInApp.Instance.Shutdown();
    }

    /// <summary>
    /// Clearing onPurchase after the call means each callback runs at most once per Purchase.
    /// </summary>
    void ActionCallOnPurchase(string productId, PurchaseResult res, string error)
    {
		GameManager.Instance.CloseProcessing();
        if (onPurchase != null)
            onPurchase(productId, res, error);

        onPurchase = null;

        if (GameManager.Instance.ShopScreen.GetCurrentSate() == ShopState.COINS)
            GameManager.Instance.ActionBackShop();

    }
    
    void Update()
    {
    }
}
