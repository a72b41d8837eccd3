/*
 * Writes a fixed plugin version string into its label once, when the component starts, with
 * "Plugin v" in front.
 */
using UnityEngine;
using UnityEngine.UI;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	public class VersionNumberTextWidget : MonoBehaviour 
	{
		private const string VERSION_NUMBER_FORMAT = "Plugin v{0}";

		public Text versionNumberLabel;

		public void Start()
		{
			versionNumberLabel.text = string.Format(VERSION_NUMBER_FORMAT, TorvaDorManager.version);
		}
	}
}
