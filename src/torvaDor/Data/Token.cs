using System.Globalization;
using torvaDor.Utilities;

namespace torvaDor.Data
{
    public class Token : JSONBasedObject
    {
        public string id;
        public string tokenType;
        public string status;
        public string expiration;
        public float denomination;
        public float value;
        public string group;

        private const string JSON_KEY_ID = "id";
        private const string JSON_KEY_TOKENTYPE = "tokenType";
        private const string JSON_KEY_STATUS = "status";
        private const string JSON_KEY_EXPIRATION = "expiration";
        private const string JSON_KEY_DENOMINATION = "denomination";
        private const string JSON_KEY_VALUE = "value";
        private const string JSON_KEY_GROUP = "group";

        /// <summary>
        /// Clears all data currently stored in the token.
        /// </summary>
        public override void ClearData()
        {
            id = string.Empty;
            tokenType = string.Empty;
            status = string.Empty;
            expiration = string.Empty;
            denomination = 0f;
            value = 0f;
        }
        
        /// <summary>
        /// Updates the token's stored data from a JSON Object that was provided by the backend, in response to an HTTP request. The jsonData
        /// parameter's contents are not verified.
        /// </summary>
        /// <param name="jsonData">The JSON object, supplied in a server response, which should contain token data.</param>
        public override void UpdateFromJSON(JSONObject jsonData)
        {
            if (jsonData != null)
            {
                id = jsonData.GetField(JSON_KEY_ID).str;
                tokenType = jsonData.GetField(JSON_KEY_TOKENTYPE).str;
                status = jsonData.GetField(JSON_KEY_STATUS).str;
                expiration = jsonData.GetField(JSON_KEY_EXPIRATION).str;
                denomination = float.Parse(jsonData.GetField(JSON_KEY_DENOMINATION).str, CultureInfo.InvariantCulture);
                value = float.Parse(jsonData.GetField(JSON_KEY_VALUE).str, CultureInfo.InvariantCulture);
                if (jsonData.HasField(JSON_KEY_GROUP))
                    group = jsonData.GetField(JSON_KEY_GROUP).str;
                else
                    group = null;
            }
        }

        public static bool DataIsValid(JSONObject jsonData)
        {
            return jsonData.HasField(JSON_KEY_ID) && jsonData.HasField(JSON_KEY_TOKENTYPE) && jsonData.HasField(JSON_KEY_STATUS) && jsonData.HasField(JSON_KEY_EXPIRATION) && jsonData.HasField(JSON_KEY_DENOMINATION) && jsonData.HasField(JSON_KEY_VALUE);
        }
    }
}
