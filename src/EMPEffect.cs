/*
 * Each frame it compares its cached flag with EMPManager's current state. Only on a change does it
 * act: it deactivates the listed objects and disables the listed components while the state is
 * true, and restores them when it turns false.
 */
using UnityEngine;

public class EMPEffect : MonoBehaviour
{
	public GameObject[] GameObjectsToDisable;
	public MonoBehaviour[] MonoBehaviorsToDisable;

	private bool EMPEffectEnable;

	//---------------------------------------------
	private void Update()
	{
		// With no manager present nothing is touched and the cached flag keeps its value.
		if(EMPManager.Instance == null)
		{
			return;
		}

		if(EMPEffectEnable != EMPManager.Instance.CurrentState)
		{
			EMPEffectEnable = EMPManager.Instance.CurrentState;
			bool enableObjects = !EMPEffectEnable; //EMPEffectEnable = true -> Renderers disabled
			SetActiveGameObjectsToDisable(enableObjects);
			SetEnableMonoBehaviorsToDisable(enableObjects);
		}
	}

	//---------------------------------------------
	private void SetActiveGameObjectsToDisable(bool isActive)
	{
		if(GameObjectsToDisable != null)
		{
			foreach(GameObject go in GameObjectsToDisable)
			{
				// Null entries are skipped, and objects already in the wanted state are left
				// alone.
				if(go != null && go.activeSelf != isActive)
				{
					go.SetActive(isActive);
				}
			}
		}
	}

	//---------------------------------------------
	private void SetEnableMonoBehaviorsToDisable(bool enable)
	{
		if(MonoBehaviorsToDisable != null)
		{
			foreach(MonoBehaviour mb in MonoBehaviorsToDisable)
			{
				if(mb != null && mb.enabled != enable)
				{
					mb.enabled = enable;
				}
			}
		}
	}
}
