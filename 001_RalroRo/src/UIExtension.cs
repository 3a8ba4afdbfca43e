/*
 * UI checks on transforms.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public static class UIExtension
{
    /// <summary>
    /// False when a CanvasGroup on the object or above it turns interaction off; a group with
    /// ignoreParentGroups ends the walk up.
    /// </summary>
    public static bool IsCanvasGroupInteractable(this Transform transform)
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            CanvasGroup[] groups = current.GetComponents<CanvasGroup>();
            for (int i = 0; i < groups.Length; i++)
            {
                if (!groups[i].enabled)
                {
                    continue;
                }
                if (!groups[i].interactable)
                {
                    return false;
                }
                if (groups[i].ignoreParentGroups)
                {
                    return true;
                }
            }
        }

        return true;
    }
}
