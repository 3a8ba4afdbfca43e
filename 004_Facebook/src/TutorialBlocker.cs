/*
 * Deactivates its GameObject on enable until the tutorial with BlockedTillTutorialID is completed.
 */
using ActionManagment;
using RalroRo;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialBlocker : BaseBehaviour {
    public int BlockedTillTutorialID;

    public void OnEnable() {
        if (!TinyData.IsTutorialCompleted(BlockedTillTutorialID)) {
            gameObject.SetActive(false);
        }
    }
}
