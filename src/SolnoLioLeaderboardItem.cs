/*
 * One entry of a loaded leaderboard, as the dlgGetScoreResult delegate hands a list of them back. Nothing in the game
 * loads scores, so no field of an entry is read.
 */
public class SolnoLioLeaderboardItem
{
}
