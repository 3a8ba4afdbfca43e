/// <summary>
/// Reasons that block shooting, as bits of ArrowSpawner.DisableShoot/EnableShoot (which take an
/// int). The other bits in use: 4 while an arrow's kill cam runs, 32 during the tutorial's intro,
/// 64 while reloading, ArrowSpawner.SHOOT_SCARECROW while a tutorial waits.
/// </summary>
public static class ArrowSpawnerDisableTypeEnum
{
    public const int Defeat = 1 << 0;
    /// <summary>
    /// From the level's start until the level (or a tutorial, TutorialControl's EnableShoot(2))
    /// begins.
    /// </summary>
    public const int GameScene = 1 << 1;
}
