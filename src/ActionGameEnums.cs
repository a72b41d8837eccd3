/// <summary>
/// Gameplay enums for the runner: player actions, attraction state, Bezier point modes, deaths,
/// events, floor and item kinds, laser setup, scores, pickups, triggers and tutorials. ActionCode
/// numbers its states 0 to 17 with no gaps.
/// </summary>
public enum ActionCode {
	RUNNING = 0,
	JUMPING = 1,
	SUPER_SPRINT = 2,
	DRAGGING = 3,
	DOUBLE_JUMP = 4,
	WALL_JUMP = 5,
	BOUNCE = 6,
	ROLL = 7,
	DRAMATIC_JUMP = 8,
	CLIMB = 9,
	CLIMB_END = 10,
	TRIP = 11,
	DIVE = 12,
	DOUBLE_JUMP_SIDE = 13,
	EXTRA_JUMP = 14,
	RESPAWN = 15,
	RAGDOLL = 16,
	STOPPED = 17
}

public enum AttractStatus {
	DISABLE = 0,
	STARTING = 1,
	ENABLE = 2
}

public enum BezierControlPointMode {
	Free = 0,
	Aligned = 1,
	Mirrored = 2
}

/// <summary>
/// NONE is 0, the default value, so a DeathType field that was never set reads as no death.
/// </summary>
public enum DeathType {
	NONE = 0,
	EXPLOSION = 1,
	FALL = 2,
	KILLING_SURFACE = 3
}

/// <summary>
/// EVN_NONE is 0, so an EventCode field that was never set reads as no event; the other codes run
/// from 1 to 49 with no gaps.
/// </summary>
public enum EventCode {
	EVN_NONE = 0,
	EVN_JUMP = 1,
	EVN_TOUCH_GROUND = 2,
	EVN_TOUCH_GROUND_FROM_FLY = 3,
	EVN_SUPER_SPRINT = 4,
	EVN_DRAG = 5,
	EVN_WALL_RUN_PLATFORM = 6,
	EVN_WALL_RUN_PLATFORM_OFF = 7,
	EVN_WAIT_FOR_TIMER = 8,
	EVN_STAGGER = 9,
	EVN_DJUMP = 10,
	EVN_DUCK = 11,
	EVN_DRAG_OUT = 12,
	EVN_DRAG_TIMEOUT = 13,
	EVN_ROLL = 14,
	EVN_DRAMATIC_JUMP = 15,
	EVN_BALANCE = 16,
	EVN_BALANCE_END = 17,
	EVN_DIVE = 18,
	EVN_DIVE_OFF = 19,
	EVN_GLIDE = 20,
	EVN_GLIDE_OFF = 21,
	EVN_NOT_TOUCH_GROUND = 22,
	EVN_CLIMB = 23,
	EVN_CLIMB_OFF = 24,
	EVN_TOUCH_GROUND_TO_EXPLODE = 25,
	EVN_TOUCH_GROUND_TO_DIE = 26,
	EVN_SURF = 27,
	EVN_SURF_OFF = 28,
	EVN_SURF_SIDE = 29,
	EVN_SURF_SIDE_OFF = 30,
	EVN_BOUNCE = 31,
	EVN_WALL_JUMP = 32,
	EVN_CLIMB_JUMP = 33,
	EVN_CARLTROP_TIMEOUT = 34,
	EVN_JETPACK = 35,
	EVN_JETPACK_OFF = 36,
	EVN_JETPACK_SPRINT = 37,
	EVN_SIDE_JUMP = 38,
	EVN_FLY = 39,
	EVN_FLY_AUTO = 40,
	EVN_EXTRA_JUMP = 41,
	EVN_FALL_TO_TRIP = 42,
	EVN_TOUCH_GROUND_FROM_SAF_SPRING = 43,
	EVN_JETPACK_IMMEDIATE = 44,
	EVN_JETPACK_IMMEDIATE_WALL_JUMP = 45,
	EVN_TOUCH_KILLING_SURFACE = 46,
	EVN_DRAG_OFF = 47,
	EVN_FALL_DOWN = 48,
	EVN_TOUCH_GROUND_FROM_DJ = 49
}

public enum FloorType {
	NONE = 0,
	FLOOR = 1,
	PLATFORM = 2,
	BALANCE_BEAM = 3
}

public enum ItemType {
	NONE = 0,
	OBSTACLE = 1,
	TRAP = 2,
	LADDER = 3,
	PLATFORM = 4,
	SPECIAL = 5,
	DECORATION = 6
}

public enum LaserDirection {
	Forward = 0,
	Backward = 1
}

public enum LaserStartPos {
	Begin = 0,
	Mid = 1,
	End = 2,
	Random = 3
}

/// <summary>
/// These values are not ordinals: casting to int gives 0, 1, 5, 8 or 10, so GREAT minus GOOD is 2,
/// and an int such as 3 casts without error to a value that no member names.
/// </summary>
public enum PerformanceScore {
	NC = 0,
	POOR = 1,
	AVERAGE = 5,
	GOOD = 8,
	GREAT = 10
}

/// <summary>
/// COIN is 0, so the default pickup kind is a coin rather than an empty kind.
/// </summary>
public enum PickeableItemType {
	COIN = 0,
	GEM = 1,
	POWERUP_EMP = 2,
	POWERUP_RESURRECT = 3,
	COIN_PACK = 4
}

public enum TriggerType {
	None = 0,
	TutorialJump = 1,
	TutorialDrag = 2
}

public enum TutorialType {
	None = 0,
	Drag = 1,
	Jump = 2,
	Steer = 3,
	Parkour = 4
}
