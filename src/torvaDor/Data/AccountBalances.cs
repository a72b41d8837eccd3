using System.Globalization;
using UnityEngine;
using torvaDor.Utilities;

/// <summary>
/// Represents a player's current balances stored in memory in the client application. This data object is written to by the
/// HTTP Requests, processed in some way, and then used to update the client's configurable account balances display.
/// </summary>
namespace torvaDor.Data
{
    public class AccountBalances : JSONBasedObject
    {
        public float cashBalance { get; private set; }
        public float heldCashBalance { get; private set; }
        public float availableCashBalance { get; private set; }

        public float pendingGameplayBalance { get; private set; }
        public float availableGameplayBalance { get; private set; }
        public float reservedGameplayBalance { get; private set; }

        private static string JSON_KEY_CASH_BALANCE = "cashBalance";
        private static string JSON_KEY_HELD_CASH_BALANCE = "heldCashBalance";
        private static string JSON_KEY_AVAILABLE_CASH_BALANCE = "availableCashBalance";
        
        private static string JSON_KEY_PENDING_GAMEPLAY_BALANCE = "pendingGameplayBalance";
        private static string JSON_KEY_AVAILABLE_GAMEPLAY_BALANCE = "availableGameplayBalance";
        private static string JSON_KEY_RESERVED_GAMEPLAY_BALANCE = "reservedGameplayBalance";
        
        /// <summary>
        /// Clears all data currently stored in the object. This method is called prior to the object updating itself to reflect account balance information as provided
        /// by the latest HTTP response.
        /// </summary>
        public override void ClearData()
        {
            cashBalance = 0f;
            heldCashBalance = 0f;
            availableCashBalance = 0f;

            pendingGameplayBalance = 0f;
            availableGameplayBalance = 0f;
            reservedGameplayBalance = 0f;
        }
        
        /// <summary>
        /// Called when a valid HTTP response object is received in response to a request to update the account balances. This method initializes the object's state so that
        /// it reflects the balance values passed in the server response.
        /// </summary>
        /// <param name="jsonData">The JSON response data provided by the server in response to an HTTP request.</param>
        public override void UpdateFromJSON(JSONObject jsonData)
        {
            if(jsonData != null)
            {
                float money;

                string cashBalanceAsString = jsonData.GetField(JSON_KEY_CASH_BALANCE).str;
                if(float.TryParse(cashBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                    cashBalance = money;

                string heldCashBalanceAsString = jsonData.GetField(JSON_KEY_HELD_CASH_BALANCE).str;
                if (float.TryParse(heldCashBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                    heldCashBalance = money;

                string availableCashBalanceAsString = jsonData.GetField(JSON_KEY_AVAILABLE_CASH_BALANCE).str;
                if (float.TryParse(availableCashBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                    availableCashBalance = money;

                string pendingGameplayBalanceAsString = jsonData.GetField(JSON_KEY_PENDING_GAMEPLAY_BALANCE).str;
                if (float.TryParse(pendingGameplayBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                    pendingGameplayBalance = money;

                string availableGameplayBalanceAsString = jsonData.GetField(JSON_KEY_AVAILABLE_GAMEPLAY_BALANCE).str;
                if (float.TryParse(availableGameplayBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                    availableGameplayBalance = money;

                if (jsonData.HasField(JSON_KEY_RESERVED_GAMEPLAY_BALANCE))
                {
                    string reservedGameplayBalanceAsString = jsonData.GetField(JSON_KEY_RESERVED_GAMEPLAY_BALANCE).str;
                    if (float.TryParse (reservedGameplayBalanceAsString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out money))
                        reservedGameplayBalance = money;
                }
            }
        }

        public static bool DataIsValid(JSONObject jsonData)
        {
            return jsonData.HasField(JSON_KEY_CASH_BALANCE) && jsonData.HasField(JSON_KEY_HELD_CASH_BALANCE) && jsonData.HasField(JSON_KEY_AVAILABLE_CASH_BALANCE) &&
                    jsonData.HasField(JSON_KEY_PENDING_GAMEPLAY_BALANCE) && jsonData.HasField(JSON_KEY_AVAILABLE_GAMEPLAY_BALANCE);
        }

        public void PayForPlayToken(Token token)
        {
            availableGameplayBalance -= token.denomination;
        }
    }
}
