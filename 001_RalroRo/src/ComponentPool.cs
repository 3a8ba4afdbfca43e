using System;
using UnityEngine;

/// <summary>
/// This pool reuses children cloned from Prefab, and the Prefab itself is always element 0 of
/// Container.
/// </summary>
public class ComponentPool<T>: RalroRoBehaviour where T : Component {
    public T Prefab;

    [SerializeField]
    protected T[] Container;

    public int currentCapacity;

    public LoopingIndex index;

    public float offset;

    public T[] AllElements { get { return Container; } }

    public T this[int index] { get { return Container[index]; } }

    /// <summary>
    /// next returns the element at the current position and then advances. previous steps back
    /// first and then returns that element.
    /// </summary>
    public T next {
        get {
            int i = (int)index;
            index.Next();
            return Container[i];
        }
    }

    public T current {
        get {
            return Container[(int)index];
        }
    }

    public T previous {
        get {
            index.Previous();
            return Container[(int)index];
        }
    }

    public override void EditorSetup() {
        base.EditorSetup();
        Reset();
    }

    protected virtual void Reset() {
        int childCount = transform.childCount;

        // The loop runs backwards so that destroying a child does not shift the indices still to
        // visit. Destroy only takes effect at the end of the frame, which is why edit mode needs
        // DestroyImmediate.
        for (int i = childCount - 1; i >= 0; i--) {
            if (transform.GetChild(i).gameObject != Prefab.gameObject) {
                if (Application.isPlaying) {
                    Destroy(transform.GetChild(i).gameObject);
                } else {
                    DestroyImmediate(transform.GetChild(i).gameObject);
                }
            }

        }

        Container = new T[] { Prefab };
        index = new LoopingIndex(currentCapacity);
        // currentCapacity is zeroed so the setter below does not take the "same value" early exit
        // and instead rebuilds up to tmp.
        int tmp = currentCapacity;
        currentCapacity = 0;
        Capacity = tmp;
        index.Set(0);

        // Container may hold only the Prefab here, and this loop leaves it inactive as a hidden
        // template.
        foreach (T cmp in Container) {
            cmp.gameObject.SetActive(false);
        }
    }

    public void Init() {
        Container = new T[] { Prefab };
        index = new LoopingIndex(currentCapacity);
    }

    /// <summary>
    /// Change capacity of component pool
    /// </summary>
    public int Capacity {
        get {
            return currentCapacity;
        }

        set {
            // When the capacity is unchanged, the setter only re-activates the existing elements.
            if (value == currentCapacity) {
                for (int i = 0; i < value; i++) {
                    Container[i].gameObject.SetActive(true);
                }

                return;
            }

            if (Container.Length == 0) {
                Init();
            }

            // The array only ever grows. Elements beyond value are deactivated rather than
            // destroyed, so they are reused on a later grow.
            if (value > Container.Length) {
                Array.Resize(ref Container, value);
            }

            for (int i = 0; i < value; i++) {
                if (Container[i] == null) {
                    Container[i] = Instantiate<T>(Prefab);
                    // Clones are placed under the Prefab's parent at its local position, and
                    // worldPositionStays is false so the local layout is kept.
                    Container[i].transform.SetParent(Prefab.transform.parent, false);
                    Container[i].transform.localPosition = Prefab.transform.localPosition;
                }

                Container[i].gameObject.SetActive(true);
            }

            for (int i = value; i < Container.Length; i++) {
                Container[i].gameObject.SetActive(false);
            }


            currentCapacity = value;
            // The cursor position is saved and restored so resizing keeps the same element
            // current, as far as LoopingIndex allows.
            int indIndex = (int)index;
            index.Capacity = currentCapacity;
            index.Set(indIndex);
        }
    }
}
