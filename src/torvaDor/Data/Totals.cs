/*
 * Holds one row of token totals, a type, a denomination and a count, read from server JSON;
 * DataIsValid checks that all three keys exist, and UpdateFromJSON reads them without checking.
 */
using torvaDor.Utilities;

namespace torvaDor.Data
{
    public class Totals : JSONBasedObject
    {
        public string tokenType;
        public float tokenDenomination;
        public int count;

        private const string JSON_KEY_TOKENTYPE = "tokenType";
        private const string JSON_KEY_DENOMINATION = "tokenDenomination";
        private const string JSON_KEY_COUNT = "count";

        /// <summary>
        /// Clears all data currently stored in the totals.
        /// </summary>
        public override void ClearData()
        {
            tokenType = string.Empty;
            tokenDenomination = 0f;
            count = 0;
        }

        /// <summary>
        /// Precondition: jsonData is non-null and passes DataIsValid; there is no null guard here.
        /// </summary>
        public override void UpdateFromJSON(JSONObject jsonData)
        {
            tokenType = jsonData.GetField(JSON_KEY_TOKENTYPE).str;
            tokenDenomination = jsonData.GetField(JSON_KEY_DENOMINATION).f;
            // The cast truncates, so a count of 2.9 becomes 2.
            count = (int)jsonData.GetField(JSON_KEY_COUNT).n;
        }

        public static bool DataIsValid(JSONObject jsonData)
        {
            return jsonData.HasField(JSON_KEY_TOKENTYPE) && jsonData.HasField(JSON_KEY_DENOMINATION) && jsonData.HasField(JSON_KEY_COUNT);
        }
    }
}
