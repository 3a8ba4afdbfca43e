/*
 * Holds five minimap path rectangles indexed 0 to 4, reveals them as paths open, moves the start
 * marker onto the selected path, and places pooled enemy icons at a path's origin.
 */
using RalroRo.Attributes;
using PoolManagement;
using UnityEngine;

public class MiniMapGUI : BaseSingleton<MiniMapGUI>
{
    public GameObject Minimap;
    public RectTransform Path0;
    public RectTransform Path1;
    public RectTransform Path2;
    public RectTransform Path3;
    public RectTransform Path4;
    public RectTransform StartPath;

    public RectTransform CurrentPath {
        get {
            return GetPath(GameControl.Instance.CurrentIndex);
        }
    }

    /// <summary>
    /// Any index outside 0..4 falls back to Path2.
    /// </summary>
    private RectTransform GetPath(int index) {
        switch (index) {
            case 0: return Path0;
            case 1: return Path1;
            case 2: return Path2;
            case 3: return Path3;
            case 4: return Path4;
            default: return Path2;
        }
    }

    public void OnPathOpened(int currentPath) {
        GetPath(currentPath).gameObject.SetActive(true);
    }

    /// <summary>
    /// StartPath follows GameControl.Instance.CurrentIndex, snapped to that path's origin with no
    /// rotation.
    /// </summary>
    public void OnSelectedPathChanged(int currentPath) {
        StartPath.SetParent(CurrentPath.transform, false);
        StartPath.anchoredPosition = Vector2.zero;
        StartPath.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Position, rotation and scale are reset on each spawn so a reused pooled node starts clean at
    /// the path origin.
    /// </summary>
    public static EnemyNode GetEnemyIcon(int pathIndex, Color color) {
        var go = ObjectPool.SpawnUI("GUI/EnemyNode", Instance.GetPath(pathIndex).transform, Vector3.zero, Quaternion.identity);
        var node = go.GetComponent<EnemyNode>();
        node.Img.color = color;
        node.RTransform.anchoredPosition = Vector2.zero;
        node.RTransform.localRotation = Quaternion.identity;
        node.RTransform.localScale = Vector3.one;
        return node;
    }

    public static void DisposeEnemyIcon(EnemyNode node) {
        node.Despawn(false);
    }

    public static void InitMinimap() {
        Instance.Minimap.SetActive(true);
    }
}
