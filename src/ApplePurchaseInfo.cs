/*
 * Turns a base64 App Store receipt into an ApplePurchaseInfo and offers simple checks on it.
 * ParseReceiptBase64 decodes the outer receipt and rewrites its key = value; text into JSON with
 * AppleJsonToJson. It then pulls out the signature and the inner purchase-info, which is itself
 * base64 in the same format, and hands the converted inner text to ParsePurchaseInfo.
 * ParsePurchaseInfo reads fields from the JSON object under either hyphenated receipt keys or
 * underscored keys, parsing dates through GetDateTime. Both parsers log errors and return null
 * instead of throwing, and Valid combines a date check with a bundle identifier check.
 */
using UnityEngine;
using System;
using System.Collections;

public class ApplePurchaseInfo {

	/// <summary>
	/// When true, ParseReceiptBase64 logs the raw input, each decoded and converted stage and the
	/// decoded signature.
	/// </summary>
	public static bool showDebugInfo = true;

	public int quantity = new int();
	public string product_id;
	public string transaction_id;
	public DateTime purchase_date = new DateTime();
	public string original_transaction_id;
	public DateTime original_purchase_date = new DateTime();
	public string app_item_id;
	public int version_external_identifier = new int();
	public string bid;
	public string bvrs;

	public static ApplePurchaseInfo ParseReceiptBase64(string receiptBase64)
	{
		try
		{
			string receipt = StringUtil.DecodeFrom64(receiptBase64);
			// Both decoded layers use key = value; pairs, so each one is rewritten before MiniJSON
			// can read it.
			string receiptJson = AppleJsonToJson(receipt);

			// These stay empty when the receipt lacks the keys or is not a JSON object; an empty
			// purchaseInfoJson makes ParsePurchaseInfo return null.
			string purchaseInfo = string.Empty;
			string purchaseInfoJson = string.Empty;
			string signature = string.Empty;

			object jsonObject = MiniJSON.jsonDecode(receiptJson);
			if(MiniJSON.lastDecodeSuccessful() && jsonObject is Hashtable)
			{
				Hashtable ht = (Hashtable)jsonObject;
				if(ht.ContainsKey("signature") && ht["signature"] is string)
				{
					// The signature is decoded only for the debug log below; it is neither checked
					// nor returned.
					signature = StringUtil.DecodeFrom64((string)ht["signature"]);
				}
				if(ht.ContainsKey("purchase-info") && ht["purchase-info"] is string)
				{
					purchaseInfo = StringUtil.DecodeFrom64((string)ht["purchase-info"]);
					purchaseInfoJson = AppleJsonToJson(purchaseInfo);
				}
			}

			if(showDebugInfo)
            {
                Debug.Log("---------------------");
                Debug.Log("---------------------");
                Debug.Log("receiptBase64:");
				Debug.Log(receiptBase64);
				Debug.Log("---------------------");
				Debug.Log("Receipt No Json:");
				Debug.Log(receipt);
                Debug.Log("---------------------");
                Debug.Log("Receipt Json:");
                Debug.Log(receiptJson);
                Debug.Log("---------------------");
                Debug.Log("Purchase Info No Json:");
                Debug.Log(purchaseInfo);
                Debug.Log("---------------------");
                Debug.Log("Purchase Info Json:");
                Debug.Log(purchaseInfoJson);
                Debug.Log("---------------------");
                Debug.Log("Signature:");
                Debug.Log(signature);
                Debug.Log("---------------------");
                Debug.Log("---------------------");
                Debug.Log("---------------------");
            }

			// false selects the hyphenated key names used inside the receipt's purchase-info.
			return ParsePurchaseInfo(purchaseInfoJson, false); 
		}
		catch(Exception e) 
		{
			// Any failure along the way, such as invalid base64 input, is logged and reported as
			// null rather than thrown.
			Debug.LogError("Error parsing receipt: " + e.ToString());
			return null;
		}
	}

	/// <summary>
	/// useValidateReceiptIds picks underscored keys such as product_id instead of receipt keys such
	/// as product-id; bid and bvrs are read under the same name either way, and app_item_id maps to
	/// item-id in the hyphenated form. Missing fields fall back to zero, an empty string or
	/// DateTime.MinValue. An empty input, a failed decode or non-object JSON gives null.
	/// </summary>
	public static ApplePurchaseInfo ParsePurchaseInfo(string purchaseInfoJson, bool useValidateReceiptIds)
	{
		try
		{
			if(string.IsNullOrEmpty(purchaseInfoJson))
				return null;

			object jsonDecoded = MiniJSON.jsonDecode(purchaseInfoJson);
			if(!MiniJSON.lastDecodeSuccessful())
				return null;

			Hashtable ht = jsonDecoded as Hashtable;
			if(ht == null)
				return null;

			ApplePurchaseInfo result = new ApplePurchaseInfo();
			result.quantity = MiniJSONUtils.GetInt32(ht, "quantity", 0);
			result.product_id = MiniJSONUtils.GetString(ht, useValidateReceiptIds ? "product_id" : "product-id", string.Empty);
			result.transaction_id = MiniJSONUtils.GetString(ht, useValidateReceiptIds ? "transaction_id" : "transaction-id", string.Empty);
			result.purchase_date = GetDateTime(ht, useValidateReceiptIds ? "purchase_date" : "purchase-date", DateTime.MinValue);
			result.original_transaction_id = MiniJSONUtils.GetString(ht, useValidateReceiptIds ? "original_transaction_id" : "original-transaction-id", string.Empty);
			result.original_purchase_date = GetDateTime(ht, useValidateReceiptIds ? "original_purchase_date" : "original-purchase-date", DateTime.MinValue);
			result.app_item_id = MiniJSONUtils.GetString(ht, useValidateReceiptIds ? "app_item_id" : "item-id", string.Empty);
			result.version_external_identifier = MiniJSONUtils.GetInt32(ht, useValidateReceiptIds ? "version_external_identifier" : "version-external-identifier", 0);
			result.bid = MiniJSONUtils.GetString(ht, "bid", string.Empty);
			result.bvrs = MiniJSONUtils.GetString(ht, "bvrs", string.Empty);

			return result;
		}
		catch(Exception e)
		{
			Debug.LogError("Error parsing purchase info: " + e.ToString());
			return null;
		}
	}

	private static DateTime GetDateTime(Hashtable ht, string key, DateTime defaultValue)
	{
		DateTime result;
		// Quotes and the Etc/GMT suffix are removed first so DateTime.TryParse accepts the text; a
		// missing key, a non-string value or unparseable text gives defaultValue.
		if(ht.ContainsKey(key) && ht[key] is string && DateTime.TryParse(((string)ht[key]).Replace("\"", string.Empty).Replace("Etc/GMT", string.Empty), out result))
		{
			// SpecifyKind only labels the parsed clock time as UTC; it does not shift it.
			result = DateTime.SpecifyKind(result, DateTimeKind.Utc);
			return result;
		}
		return defaultValue;
	}

	private static string AppleJsonToJson(string noJson)
    {
        // Rewrites only the separators and adds no quoting: for example "quantity" = "1"; becomes
        // "quantity" : "1", while an = without a space on both sides is left as is.
        return noJson.Replace(';', ',').Replace(" = ", " : ");
    }

    public override string ToString ()
    {
        return 
			"quantity: " + quantity +
			"\nproduct_id: " + product_id +
			"\ntransaction_id: " + transaction_id +
			"\npurchase_date: " + purchase_date +
			"\noriginal_transaction_id: " + original_transaction_id +
			"\noriginal_purchase_date: " + original_purchase_date +
			"\napp_item_id: " + app_item_id +
			"\nversion_external_identifier: " + version_external_identifier +
			"\nbid: " + bid +
			"\nbvrs: " + bvrs + "\n";
    }

	public bool ValidPurchaseDate()
	{
		// Passes when the date was missing (MinValue) or is less than 24 hours ahead of the
		// current UTC time. Past dates give a negative difference and pass, while a date 30 hours
		// ahead fails.
		return (purchase_date == DateTime.MinValue || (purchase_date - DateTime.UtcNow).TotalHours < 24);
	}

	public bool ValidBundleIdentifier()
	{
		// An absent bid passes; otherwise it must equal one fixed bundle identifier exactly.
		return string.IsNullOrEmpty(bid) || bid == "com.telvenia.supersonicjack";
	}

	public bool Valid()
	{
		return ValidPurchaseDate() && ValidBundleIdentifier();
	}

}
