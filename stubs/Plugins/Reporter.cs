// Stand-in for the "Unity Logs Viewer" asset's Reporter, the in-game log viewer that ReporterGUI draws each OnGUI pass.
// Here the log goes to the console, so there is no viewer to draw.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public void OnGUIDraw()
	{
	}
}
