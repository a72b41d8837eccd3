/// <summary>
/// Enums for level generation. LevelRandomUnitType runs CON0, then GRP0 to GRP9, then PRIZES, as 0
/// to 11.
/// </summary>
public enum LevelRandomUnitType {
	CON0 = 0,
	GRP0 = 1,
	GRP1 = 2,
	GRP2 = 3,
	GRP3 = 4,
	GRP4 = 5,
	GRP5 = 6,
	GRP6 = 7,
	GRP7 = 8,
	GRP8 = 9,
	GRP9 = 10,
	PRIZES = 11
}

public enum LevelTileChunk {
	/// <summary>
	/// UNKNOWN is -1, so default(LevelTileChunk) is PLANE, not UNKNOWN.
	/// </summary>
	UNKNOWN = -1,
	PLANE = 0,
	START_RAMP = 1,
	HALF_ELEVATED = 2,
	NARROW_PLANE_MIDDLE = 3,
	NARROW_PLANE_SIDE = 4,
	START_NARROWER = 5,
	START_NARROW_TUNNEL = 6,
	NARROW_TUNNEL_1 = 7,
	NARROW_TUNNEL_2 = 8,
	START_BRIDGE = 9,
	BRIDGE_1 = 10,
	BRIDGE_2 = 11,
	BRIDGE_BROKEN = 12,
	STAIRS = 13
}

public enum LevelTileTex {
	FLAVOR1 = 0,
	FLAVOR2 = 1,
	FLAVOR3 = 2,
	/// <summary>
	/// FLAVOR2_1 has the same value as FLAVOR3. The two compare equal, ToString of 2 may print
	/// either name, and a switch cannot have a separate case for each.
	/// </summary>
	FLAVOR2_1 = 2,
	FLAVOR1_2 = 3
}

public enum SettingId {
	ROOFTOP = 0,
	CASTLE = 1,
	CAVE = 2,
	TRAIN = 3
}
