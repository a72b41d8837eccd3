/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using torvaDor.Data;
using torvaDor.Utilities;
using torvaDor.Utilities.Debugging;

namespace torvaDor.Example.SimpleTest.GUI
{
	public class LoginPanel : MonoBehaviour
	{

	}
}
