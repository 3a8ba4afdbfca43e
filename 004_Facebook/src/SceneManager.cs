/*
 * The level scene's own manager (not Unity's scene loader): it holds the scene objects that the
 * gameplay code reaches through it, the ground hit lookup, the two special abilities, the tower
 * destruction, the camera position for each of the five paths and the index of the scene's path
 * set. It lives in SafeFrameManagment, the namespace its callers import, so that files importing
 * UnityEngine.SceneManagement keep reaching Unity's SceneManager.
 */
using UnityEngine;

namespace SafeFrameManagment
{
    public class SceneManager : BaseSingleton<SceneManager>
    {
        public HitManager HitManager;

        public TowerAbility TowerAbility;

        public NonTowerAbility NonTowerAbility;

        public TowerDestroy TowerDestroy;

        /// <summary>
        /// One camera position per path, indexed like GameControl's paths.
        /// </summary>
        public Vector3[] CameraPositions;

        /// <summary>
        /// Index into Paths.Instance.LevelPathwayses for this scene.
        /// </summary>
        public int PathIndexToUse;
    }
}
