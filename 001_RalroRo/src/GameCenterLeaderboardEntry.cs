/*
 * Declares a serializable leaderboard entry type that adds nothing to PlatformDependentEntry.
 */
using System;

[Serializable]
public class GameCenterLeaderboardEntry : PlatformDependentEntry
{
}
