/*
 * Base ScriptableObject for data holders that ClearData empties and UpdateFromJSON refills from
 * server JSON.
 */
using UnityEngine;
using torvaDor.Utilities;

namespace torvaDor.Data
{
    public abstract class JSONBasedObject : ScriptableObject
    {
        public virtual void Initialize() { }
        public abstract void ClearData();
        public abstract void UpdateFromJSON(JSONObject jsonData);
    }
}
