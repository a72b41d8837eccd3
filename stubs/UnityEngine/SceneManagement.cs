// Stand-in for the Unity engine: UnityEngine.SceneManagement (scene loading goes through the stand-in's Engine).
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}
	}
}
