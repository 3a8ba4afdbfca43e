/*
 * The tower's destruction when an orc or a bomber reaches it (GameControl.Explode): Play restarts
 * the effect object of that kind, indexed by TowerDestroyTypeEnum.
 */
using UnityEngine;

public class TowerDestroy : MonoBehaviour
{
    public GameObject[] Effects;

    public void Play(TowerDestroyTypeEnum type)
    {
        int index = (int)type;
        Effects[index].SetActive(false);
        Effects[index].SetActive(true);
    }
}
