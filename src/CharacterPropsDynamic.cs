/*
 * Derives ability values from PlayerAccount on every read, so a purchase or skin change takes
 * effect at once. Most values are the purchased level plus one when the selected skin matches the
 * ability's skin name. Some levels map to durations or factors through fixed tables.
 */
using UnityEngine;

public class CharacterPropsDynamic
{
	public bool DoubleJump
	{
		get
		{
			return PlayerAccount.Instance.DoubleJumpLevel > 0;
		}
	}
	
	public int MaxExtraJumps
	{
		get
		{
			// For example, a ChickenFlapsLevel of 2 with the matching skin gives 3 extra jumps.
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Diesel") ? 0 : 1;
			return PlayerAccount.Instance.ChickenFlapsLevel + skinBonus;
		}
	}
	
	public int MagnetLevel
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Robot") ? 0 : 1;
			return PlayerAccount.Instance.MagnetLevel + skinBonus;
		}
	}
	
	public int WallGrip
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Parkour") ? 0 : 1;
			return PlayerAccount.Instance.WallGripLevel + skinBonus;
		}
	}
	
	public int WallBounce
	{
		get
		{
			return PlayerAccount.Instance.WallBounceLevel;
		}
	}
	
	public int DragLevel
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Baseballer") ? 0 : 1;
			return PlayerAccount.Instance.DragLevel + skinBonus;
		}
	}
	
	public int FastRecovery
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Scientist") ? 0 : 1;
			return PlayerAccount.Instance.FastRecoveryLevel + skinBonus;
		}
	}
	
	public float ClimbSpeed
	{
		get
		{
			// Level 0 and any level outside 1 to 5 give 2800, the same as level 5; levels 1 to 4
			// step up by 400 from 1200.
			float result = 2800f;
			if (PlayerAccount.Instance.ClimbSpeedLevel == 1)
			{
				result = 1200f;
			}
			else if (PlayerAccount.Instance.ClimbSpeedLevel == 2)
			{
				result = 1600f;
			}
			else if (PlayerAccount.Instance.ClimbSpeedLevel == 3)
			{
				result = 2000f;
			}
			else if (PlayerAccount.Instance.ClimbSpeedLevel == 4)
			{
				result = 2400f;
			}
			else if (PlayerAccount.Instance.ClimbSpeedLevel == 5)
			{
				result = 2800f;
			}
			return result;
		}
	}
	
	public int DiveLevel
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Rugbier") ? 0 : 1;
			return PlayerAccount.Instance.DiveLevel + skinBonus;
		}
	}
	
	public float GetDiveTime()
	{
		// Uses DiveLevel including its skin bonus, so level 5 plus the skin reaches case 6 and 1
		// second; level 0 or any value above 6 gives 0.
		switch (this.DiveLevel)
		{
		case 1:
			return 0.3f;
		case 2:
			return 0.4f;
		case 3:
			return 0.7f;
		case 4:
			return 0.8f;
		case 5:
			return 0.9f;
		case 6:
			return 1f;
		default:
			return 0f;
		}
	}
	
	public float Luck
	{
		get
		{
			int skinBonus = (PlayerAccount.Instance.CurrentCharacterSkin != "Irish") ? 0 : 1;
			return this.CalculateLuck(PlayerAccount.Instance.LuckLevel + skinBonus);
		}
	}
	
	public float EMPDuration
	{
		get
		{
			return this.CalculateEMP(PlayerAccount.Instance.EMPLevel);
		}
	}
	
	/// <summary>
	/// Luck rises by 0.08 per level, from 0.5 at level 0 to 0.9 at level 5; any other level returns
	/// 0.5.
	/// </summary>
	protected float CalculateLuck(int luck)
	{
		float luckFactor = 0.5f;
		switch (luck)
		{
		case 0:
			luckFactor = 0.5f;
			break;
		case 1:
			luckFactor = 0.58f;
			break;
		case 2:
			luckFactor = 0.66f;
			break;
		case 3:
			luckFactor = 0.74f;
			break;
		case 4:
			luckFactor = 0.82f;
			break;
		case 5:
			luckFactor = 0.9f;
			break;
		}
		return luckFactor;
	}
	
	/// <summary>
	/// 2 seconds at level 0 plus 1 second per level, up to 7 at level 5; any other value gives 2.
	/// </summary>
	public float CalculateEMP(int empLevel)
	{
		float result = 2f;
		switch (empLevel)
		{
		case 0:
			result = 2f;
			break;
		case 1:
			result = 3f;
			break;
		case 2:
			result = 4f;
			break;
		case 3:
			result = 5f;
			break;
		case 4:
			result = 6f;
			break;
		case 5:
			result = 7f;
			break;
		}
		return result;
	}

	/// <summary>
	/// True once accumtime passes 0.5 s times the drag level, from 0.5 at level 1 to 3 at level 6;
	/// level 0 never times out. It reads PlayerAccount's DragLevel directly, so the skin bonus in
	/// the DragLevel property plays no part here.
	/// </summary>
	public bool DragTimeOut(float accumtime)
	{
		int dragLevel = PlayerAccount.Instance.DragLevel;
		
		if (dragLevel != 1)
		{
			if (dragLevel != 2)
			{
				if (dragLevel != 3)
				{
					if (dragLevel != 4)
					{
						if (dragLevel != 5)
						{
							return dragLevel == 6 && accumtime > CharacterProperties.SWEEP_TIME_LVL_6;
						}
						return accumtime > CharacterProperties.SWEEP_TIME_LVL_5;
					}
					else
					{
						return accumtime > CharacterProperties.SWEEP_TIME_LVL_4;
					}
				}
				else
				{
					return accumtime > CharacterProperties.SWEEP_TIME_LVL_3;
				}
			}
			else
			{
				return accumtime > CharacterProperties.SWEEP_TIME_LVL_2;
			}
		}

		return accumtime > CharacterProperties.SWEEP_TIME_LVL_1;
	}
}
