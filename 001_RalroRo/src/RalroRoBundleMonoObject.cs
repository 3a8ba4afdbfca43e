using UnityEngine;

[System.Serializable]
public class RalroRoBundleMonoObject : MonoBehaviour
{
    /// <summary>
    /// Bundle number tagging this object; no range is enforced here.
    /// </summary>
    public int BundleID;
}
