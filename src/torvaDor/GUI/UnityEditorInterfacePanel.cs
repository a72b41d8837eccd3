/*
 * An empty MonoBehaviour with only a parameterless constructor and no behaviour of its own.
 */
using UnityEngine;

namespace torvaDor.GUI
{
    public class UnityEditorInterfacePanel : MonoBehaviour
    {
        public UnityEditorInterfacePanel()
        {
        }
    }
}
