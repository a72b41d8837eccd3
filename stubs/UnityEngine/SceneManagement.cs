// Stand-in for the Unity engine: the UnityEngine.SceneManagement namespace, which the game imports without using its members.
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
	}
}
