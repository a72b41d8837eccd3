/*
 * Shows a loading message with a dot animation that changes every half second while a flag stays
 * set. StartLoadingPanel sets the flag, falls back to "loading" for a null or empty message, and
 * starts the coroutine again; StopLoadingPanel only clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using torvaDor.Data;
using torvaDor.Utilities;

namespace torvaDor.Example.SimpleTest.GUI
{
	public class LoadingPanel : MonoBehaviour 
	{
		public Text loadingText;
		public Text loadingSpinnerText;

		private bool showLoading;

		public void StartLoadingPanel (string loadingMessage)
		{
			this.showLoading = true;
			loadingText.text = string.IsNullOrEmpty(loadingMessage) ? "loading" : loadingMessage;
			this.StopAllCoroutines();
			this.StartCoroutine(this.SetLoadingSpinnerText());
		}

		public void StopLoadingPanel()
		{
			this.showLoading = false;
		}

		private IEnumerator SetLoadingSpinnerText()
		{
			// The flag is checked once per two-second cycle, so after StopLoadingPanel the dots
			// keep changing until the current cycle ends.
			while (this.showLoading)
			{
				this.loadingSpinnerText.text = "...";
				yield return new WaitForSeconds(0.5f);
				this.loadingSpinnerText.text = "....";
				yield return new WaitForSeconds(0.5f);
				this.loadingSpinnerText.text = ".";
				yield return new WaitForSeconds(0.5f);
				this.loadingSpinnerText.text = "..";
				yield return new WaitForSeconds(0.5f);
			}
		}
	}
}
