using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiHorizontalLayoutGroup : MonoBehaviour {
    public GameObject Prefab;

    public List <HorizontalLayoutGroup> Groups;

    public List <int> ElementsInRows;
    // Use this for initialization
    void Awake () {
        var counter = 0;

        for (int i = 0, count = ElementsInRows.Count; i < count; i++)
        {
            for (int j = 0; j < ElementsInRows[i]; j++)
            {
                var inst = Instantiate(Prefab);

                var rt = inst.GetComponent<RectTransform>();

                // Passing false keeps the local layout values, so the layout group positions the
                // element instead of world coordinates.
                rt.SetParent(Groups[i].transform, false);
                
                // Called before activation, so subclasses can set up the element before it is
                // shown; counter is the running index across all rows.
                this.OnNewElement(inst, i, j, counter);

                inst.SetActive(true);

                counter++;
            }
        }
    }

    protected virtual void OnNewElement(GameObject go, int row, int col, int counter)
    { }
}
