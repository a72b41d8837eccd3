/*
 * Finds the single player character (the scene's Character component) and hands out its parts.
 * The player is looked up once and kept until it is destroyed or ReloadPlayer builds a new one
 * for the selected skin through CharacterFactory.
 */
using UnityEngine;

public static class CharHelper
{
	private static Character character;

	public static Character GetPlayerCharacter()
	{
		if (character == null)
		{
			character = Object.FindObjectOfType<Character>();
		}
		return character;
	}

	public static GameObject GetPlayer()
	{
		Character c = GetPlayerCharacter();
		return c != null ? c.gameObject : null;
	}

	public static bool IsPlayerAvailable()
	{
		return GetPlayer() != null;
	}

	public static Transform GetPlayerTransform()
	{
		return GetPlayer().transform;
	}

	public static CharacterController GetCharacterController()
	{
		return GetPlayerCharacter().CharacterController;
	}

	public static Animator GetAnimator()
	{
		return GetPlayerCharacter().CharacterAnimator;
	}

	public static Renderer GetRenderer()
	{
		return GetPlayerCharacter().CharacterRenderer;
	}

	public static CharacterProperties GetProps()
	{
		return GetPlayerCharacter().CharacterProperties;
	}

	public static CharEffects GetEffects()
	{
		return GetPlayer().GetComponent<CharEffects>();
	}

	public static CharacterRagdoll GetRagdoll()
	{
		return GetPlayerCharacter().Ragdoll;
	}

	public static CharacterBlinker GetCharSkin()
	{
		return GetPlayerCharacter().Blinker;
	}

	public static CharStateMachine GetCharStateMachine()
	{
		return GetPlayerCharacter().CharacterStateMachine;
	}

	/// <summary>
	/// True for any collider on the player or below it (the controller, the ragdoll bones).
	/// </summary>
	public static bool IsColliderFromPlayer(Collider c)
	{
		if (!IsPlayerAvailable())
		{
			return false;
		}
		Transform playerT = GetPlayerTransform();
		for (Transform t = c.transform; t != null; t = t.parent)
		{
			if (t == playerT)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the player with a new instance of the selected skin's prefab, in the same place.
	/// When the prefab is missing (CharacterFactory logs it) the current player stays.
	/// </summary>
	public static void ReloadPlayer()
	{
		GameObject old = GetPlayer();
		Character loaded = CharacterFactory.Instance.LoadCharacter(PlayerAccount.Instance.CurrentCharacterSkin);
		if (loaded == null)
		{
			return;
		}
		if (old != null)
		{
			loaded.transform.parent = old.transform.parent;
			loaded.transform.position = old.transform.position;
			loaded.transform.rotation = old.transform.rotation;
			old.SetActive(false);
			Object.Destroy(old);
		}
		character = loaded;
	}

	public static void ForceStateRun()
	{
		GetCharStateMachine().SwitchTo(ActionCode.RUNNING);
	}

	/// <summary>
	/// Clears every action trigger still pending on the animator.
	/// </summary>
	public static void ResetAnimationFlags()
	{
		Animator animator = GetAnimator();
		for (int i = 0; i < CharAnimManager.TRIGGERS.Length; i++)
		{
			animator.ResetTrigger(CharAnimManager.TRIGGERS[i]);
		}
	}
}
