using UnityEngine;

/// <summary>
/// Class for holding the strings for purchases on the shop screen for jack
/// </summary>
public class ShopProperties
{
	/// <summary>
	/// Traincharacter price for Scientist
	/// </summary>
	public const int CHAR_SCIENTIST_PRICE = 6000;

	/// <summary>
	/// Traincharacter price for Marathoner
	/// </summary>
	public const int CHAR_PARKOUR_PRICE = 12000;

	/// <summary>
	/// Traincharacter price for Baseballer
	/// </summary>
	public const int CHAR_BASEBALLER_PRICE = 16000;

	/// <summary>
	/// Traincharacter price for Diesel
	/// </summary>
	public const int CHAR_DIESEL_PRICE = 24000;

	/// <summary>
	/// Traincharacter price for Robot
	/// </summary>
	public const int CHAR_ROBOT_PRICE = 25000;

	/// <summary>
	/// Traincharacter price for Rugbier
	/// </summary>
	public const int CHAR_RUGBIER_PRICE = 28000;

	/// <summary>
	/// Traincharacter price for Irish
	/// </summary>
	public const int CHAR_IRISH_PRICE = 32000;

	/// <summary>
	/// The name of the jack character
	/// </summary>
	public const string CHAR_JACK_ID = "Jack";

	/// <summary>
	/// The display name of the jack character
	/// </summary>
	public const string CHAR_JACK_NAME = "Jack";

	/// <summary>
	/// The desc of the jack character
	/// </summary>
	public const string CHAR_JACK_DESC = "";

	/// <summary>
	/// The desc mod of the jack character
	/// </summary>
	public const string CHAR_JACK_DESC_MOD = "";

	/// <summary>
	/// The name of the Scientist character
	/// </summary>
	public const string CHAR_SCIENTIST_ID = "Scientist";

	/// <summary>
	/// The display name of the Scientist character
	/// </summary>
	public const string CHAR_SCIENTIST_NAME = "Dr. Jekyll";

	/// <summary>
	/// The desc of the Scientist character
	/// </summary>
	public const string CHAR_SCIENTIST_DESC = "Dr. Jekyll’s scientific has the formula to improve the stand up recovery time!";

	/// <summary>
	/// The desc mod of the Scientist character
	/// </summary>
	public const string CHAR_SCIENTIST_DESC_MOD = "Fast Recovery";

	/// <summary>
	/// The name of the Baseballer character
	/// </summary>
	public const string CHAR_BASEBALLER_ID = "Baseballer";

	/// <summary>
	/// The display name of the Baseballer character
	/// </summary>
	public const string CHAR_BASEBALLER_NAME = "'Home Run' John";

	/// <summary>
	/// The desc of the Baseballer character
	/// </summary>
	public const string CHAR_BASEBALLER_DESC = "Johnny Dash has the most amazing sweep moves.";

	/// <summary>
	/// The desc mod of the Baseballer character
	/// </summary>
	public const string CHAR_BASEBALLER_DESC_MOD = "Slide Duration";

	/// <summary>
	/// The name of the Robot character
	/// </summary>
	public const string CHAR_ROBOT_ID = "Robot";

	/// <summary>
	/// The display name of the Robot character
	/// </summary>
	public const string CHAR_ROBOT_NAME = "Jax-3000";

	/// <summary>
	/// The desc of the Robot character
	/// </summary>
	public const string CHAR_ROBOT_DESC = "The JAX-3000 model has an integrated magnet booster upgrade.";

	/// <summary>
	/// The desc mod of the Robot character
	/// </summary>
	public const string CHAR_ROBOT_DESC_MOD = "Magnet";

	/// <summary>
	/// The name of the Parkour character
	/// </summary>
	public const string CHAR_PARKOUR_ID = "Parkour";

	/// <summary>
	/// The display name of the Parkour character
	/// </summary>
	public const string CHAR_PARKOUR_NAME = "'Wall Runner' Jagger";

	/// <summary>
	/// The desc of the Parkour character
	/// </summary>
	public const string CHAR_PARKOUR_DESC = "Jagger's special skills enable him to run on walls like no one else!";

	/// <summary>
	/// The desc mod of the Parkour character
	/// </summary>
	public const string CHAR_PARKOUR_DESC_MOD = "Wall Run";

	/// <summary>
	/// The name of the Irish character
	/// </summary>
	public const string CHAR_IRISH_ID = "Irish";

	/// <summary>
	/// The display name of the Irish character
	/// </summary>
	public const string CHAR_IRISH_NAME = "Lucky Jarlath";

	/// <summary>
	/// The desc of the Irish character
	/// </summary>
	public const string CHAR_IRISH_DESC = "Jarlath has a keen eye for treasure. It just keeps popping in his way!";

	/// <summary>
	/// The desc mod of the Irish character
	/// </summary>
	public const string CHAR_IRISH_DESC_MOD = "Luck";

	/// <summary>
	/// The name of the Diesel character
	/// </summary>
	public const string CHAR_DIESEL_ID = "Diesel";

	/// <summary>
	/// The display name of the Diesel character
	/// </summary>
	public const string CHAR_DIESEL_NAME = "Jake Diesel";

	/// <summary>
	/// The desc of the Diesel character
	/// </summary>
	public const string CHAR_DIESEL_DESC = "Jake’s acrobatic abilities allow him to perform an extra mid air jump.";

	/// <summary>
	/// The desc mod of the Diesel character
	/// </summary>
	public const string CHAR_DIESEL_DESC_MOD = "Extra Jump";

	/// <summary>
	/// The name of the Rugbier character
	/// </summary>
	public const string CHAR_RUGBIER_ID = "Rugbier";

	/// <summary>
	/// The display name of the Rugbier character
	/// </summary>
	public const string CHAR_RUGBIER_NAME = "'Stiff-Arm' Josh";

	/// <summary>
	/// The desc of the Rugbier character
	/// </summary>
	public const string CHAR_RUGBIER_DESC = "Josh’s agility grants him an astonishing flying dash!";

	/// <summary>
	/// The desc mod of the Rugbier character
	/// </summary>
	public const string CHAR_RUGBIER_DESC_MOD = "Flying Dash";

	/// <summary>
	/// The skill ID for DoubleJump
	/// </summary>
	public const string SKILL_DOUBLEJUMP_ID = "DoubleJump";

	/// <summary>
	/// Character resurrect price at phase1
	/// </summary>
	public const int CHAR_RESURRECT_P1 = 0;

	/// <summary>
	/// Character resurrect price at phase2
	/// </summary>
	public const int CHAR_RESURRECT_P2 = 600;

	/// <summary>
	/// Character resurrect price at phase3
	/// </summary>
	public const int CHAR_RESURRECT_P3 = 2000;

	/// <summary>
	/// Skill price DoubleJump at level 1
	/// </summary>
	public const int SKILL_DOUBLEJUMP_LVL1 = 50;

	/// <summary>
	/// Skill price wallrun at level 1
	/// </summary>
	public const int SKILL_WALLRUN_LVL1 = 500;

	/// <summary>
	/// Skill price wallrun at level 2
	/// </summary>
	public const int SKILL_WALLRUN_LVL2 = 2500;

	/// <summary>
	/// Skill price wallrun at level 3
	/// </summary>
	public const int SKILL_WALLRUN_LVL3 = 10000;

	/// <summary>
	/// Skill price wallrun at level 4
	/// </summary>
	public const int SKILL_WALLRUN_LVL4 = 30000;

	/// <summary>
	/// Skill price wallrun at level 5
	/// </summary>
	public const int SKILL_WALLRUN_LVL5 = 60000;

	/// <summary>
	/// Skill price sweep at level 1
	/// </summary>
	public const int SKILL_SWEEP_LVL1 = 500;

	/// <summary>
	/// Skill price sweep at level 2
	/// </summary>
	public const int SKILL_SWEEP_LVL2 = 2500;

	/// <summary>
	/// Skill price sweep at level 3
	/// </summary>
	public const int SKILL_SWEEP_LVL3 = 10000;

	/// <summary>
	/// Skill price sweep at level 4
	/// </summary>
	public const int SKILL_SWEEP_LVL4 = 30000;

	/// <summary>
	/// Skill price sweep at level 5
	/// </summary>
	public const int SKILL_SWEEP_LVL5 = 60000;

	/// <summary>
	/// Skill price Luck at level 1
	/// </summary>
	public const int SKILL_LUCK_LVL1 = 1000;

	/// <summary>
	/// Skill price Luck at level 2
	/// </summary>
	public const int SKILL_LUCK_LVL2 = 5000;

	/// <summary>
	/// Skill price Luck at level 3
	/// </summary>
	public const int SKILL_LUCK_LVL3 = 20000;

	/// <summary>
	/// Skill price Luck at level 4
	/// </summary>
	public const int SKILL_LUCK_LVL4 = 60000;

	/// <summary>
	/// Skill price Luck at level 5
	/// </summary>
	public const int SKILL_LUCK_LVL5 = 120000;

	/// <summary>
	/// Skill price extra jump at level 1
	/// </summary>
	public const int SKILL_EXTRAJUMP_LVL1 = 750;

	/// <summary>
	/// Skill price extra jump at level 2
	/// </summary>
	public const int SKILL_EXTRAJUMP_LVL2 = 3750;

	/// <summary>
	/// Skill price extra jump at level 3
	/// </summary>
	public const int SKILL_EXTRAJUMP_LVL3 = 15000;

	/// <summary>
	/// Skill price extra jump at level 4
	/// </summary>
	public const int SKILL_EXTRAJUMP_LVL4 = 45000;

	/// <summary>
	/// Skill price extra jump at level 5
	/// </summary>
	public const int SKILL_EXTRAJUMP_LVL5 = 90000;

	/// <summary>
	/// Skill price magnet at level 1
	/// </summary>
	public const int SKILL_MAGNET_LVL1 = 750;

	/// <summary>
	/// Skill price magnet at level 2
	/// </summary>
	public const int SKILL_MAGNET_LVL2 = 3750;

	/// <summary>
	/// Skill price magnet at level 3
	/// </summary>
	public const int SKILL_MAGNET_LVL3 = 15000;

	/// <summary>
	/// Skill price magnet at level 4
	/// </summary>
	public const int SKILL_MAGNET_LVL4 = 45000;

	/// <summary>
	/// Skill price magnet at level 5
	/// </summary>
	public const int SKILL_MAGNET_LVL5 = 90000;

	/// <summary>
	/// Skill price emp at level 1
	/// </summary>
	public const int SKILL_EMP_LVL1 = 500;

	/// <summary>
	/// Skill price emp at level 2
	/// </summary>
	public const int SKILL_EMP_LVL2 = 2500;

	/// <summary>
	/// Skill price emp at level 3
	/// </summary>
	public const int SKILL_EMP_LVL3 = 12500;

	/// <summary>
	/// Skill price emp at level 4
	/// </summary>
	public const int SKILL_EMP_LVL4 = 62500;

	/// <summary>
	/// Skill price emp at level 5
	/// </summary>
	public const int SKILL_EMP_LVL5 = 312500;

	/// <summary>
	/// Skill price Climbspeed at level 1
	/// </summary>
	public const int SKILL_CLIMBSPEED_LVL1 = 250;

	/// <summary>
	/// Skill price Climbspeed at level 2
	/// </summary>
	public const int SKILL_CLIMBSPEED_LVL2 = 1250;

	/// <summary>
	/// Skill price Climbspeed at level 3
	/// </summary>
	public const int SKILL_CLIMBSPEED_LVL3 = 5000;

	/// <summary>
	/// Skill price Climbspeed at level 4
	/// </summary>
	public const int SKILL_CLIMBSPEED_LVL4 = 15000;

	/// <summary>
	/// Skill price Climbspeed at level 5
	/// </summary>
	public const int SKILL_CLIMBSPEED_LVL5 = 30000;

	/// <summary>
	/// Skill price Fastrecovery at level 1
	/// </summary>
	public const int SKILL_FASTRECOVERY_LVL1 = 250;

	/// <summary>
	/// Skill price Fastrecovery at level 2
	/// </summary>
	public const int SKILL_FASTRECOVERY_LVL2 = 1250;

	/// <summary>
	/// Skill price Fastrecovery at level 3
	/// </summary>
	public const int SKILL_FASTRECOVERY_LVL3 = 5000;

	/// <summary>
	/// Skill price Fastrecovery at level 4
	/// </summary>
	public const int SKILL_FASTRECOVERY_LVL4 = 15000;

	/// <summary>
	/// Skill price Fastrecovery at level 5
	/// </summary>
	public const int SKILL_FASTRECOVERY_LVL5 = 30000;

	/// <summary>
	/// Skill price dive at level 1
	/// </summary>
	public const int SKILL_DIVE_LVL1 = 750;

	/// <summary>
	/// Skill price dive at level 2
	/// </summary>
	public const int SKILL_DIVE_LVL2 = 3750;

	/// <summary>
	/// Skill price dive at level 3
	/// </summary>
	public const int SKILL_DIVE_LVL3 = 15000;

	/// <summary>
	/// Skill price dive at level 4
	/// </summary>
	public const int SKILL_DIVE_LVL4 = 45000;

	/// <summary>
	/// Skill price dive at level 5
	/// </summary>
	public const int SKILL_DIVE_LVL5 = 90000;

	/// <summary>
	/// Skill  double jump name
	/// </summary>
	public const string DOUBLE_JUMP_NAME = "DOUBLE JUMP";

	/// <summary>
	/// Skill  double jump desc
	/// </summary>
	public const string DOUBLE_JUMP_DESC = "Double jumping! For those who don’t very much care for physics.";

	/// <summary>
	/// Skill  wall run name
	/// </summary>
	public const string WALL_RUN_NAME = "WALL RUN";

	/// <summary>
	/// Skill  wall run desc
	/// </summary>
	public const string WALL_RUN_DESC = "Jump and hold against a wall to perform a neat wall run.";

	/// <summary>
	/// Skill  sweep name
	/// </summary>
	public const string SWEEP_NAME = "SLIDE DURATION";

	/// <summary>
	/// Skill  sweep desc
	/// </summary>
	public const string SWEEP_DESC = "Left tap and hold to perform a slide to dodge high obstacles.";

	/// <summary>
	/// Skill  luck name
	/// </summary>
	public const string LUCK_NAME = "LUCK";

	/// <summary>
	/// Skill  luck desc
	/// </summary>
	public const string LUCK_DESC = "Improve your chances to find better prizes!";

	/// <summary>
	/// Skill  extra jump name
	/// </summary>
	public const string EXTRA_JUMP_NAME = "EXTRA JUMP";

	/// <summary>
	/// Skill  extra jump desc
	/// </summary>
	public const string EXTRA_JUMP_DESC = "Multi-Jumping! Tap repeatedly to keep in the air.";

	/// <summary>
	/// Skill  magnet name
	/// </summary>
	public const string MAGNET_NAME = "MAGNET";

	/// <summary>
	/// Skill  magnet desc
	/// </summary>
	public const string MAGNET_DESC = "Nearby valuables are attracted - get more treasure from each run!";

	/// <summary>
	/// Skill EMP Duration name
	/// </summary>
	public const string EMP_DURATION_NAME = "EMP DURATION";

	/// <summary>
	/// Skill EMP Duration desc
	/// </summary>
	public const string EMP_DURATION_DESC = "EMP Desc";

	/// <summary>
	/// Skill climbspeed name
	/// </summary>
	public const string CLIMB_SPEED_NAME = "CLIMB SPEED";

	/// <summary>
	/// Skill climbspeed desc
	/// </summary>
	public const string CLIMB_SPEED_DESC = "Boost your elevator tube climb speed!";

	/// <summary>
	/// Skill Fast Recovery name
	/// </summary>
	public const string FAST_RECOVERY_NAME = "FAST RECOVERY";

	/// <summary>
	/// Skill Fast Recovery desc
	/// </summary>
	public const string FAST_RECOVERY_DESC = "Get back on your feet faster after falling.";

	/// <summary>
	/// Skill Dive name
	/// </summary>
	public const string DIVE_NAME = "FLYING DASH";

	/// <summary>
	/// Skill Dive desc
	/// </summary>
	public const string DIVE_DESC = "Left tap while in the air to perform a flying dash!";
}
