/*
 * Turns a Unity scrollbar into a row of page dots. On Awake it clones the template Dot once per
 * child of Container into the "Sliding Area" child, giving each clone an equal share of the
 * scrollbar's width. It then keeps the handle sized to one child's share whenever the value
 * changes.
 */
using UnityEngine;
using RalroRo.Extensions;
using UnityEngine.UI;
using System.Collections.Generic;

public class DottedScrollbar : UnityEngine.UI.Scrollbar
{
    RectTransform slidingArea;

    RectTransform SlidingArea
    {
        get
        {
            // The search includes inactive children because GetComponentsInChildren is called with
            // true. Once a match is found it is cached, so later reads skip the search.
            if (slidingArea == null)
            {
                slidingArea = GetComponentsInChildren<RectTransform>(true).Find((p) => p.name == "Sliding Area");
            }
            return slidingArea;
        }
    }

    public RectTransform Container;
    public GameObject Dot;

    List<GameObject> childs = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();

        int count = Container.childCount;
        // For example, a 300-unit-wide bar with 5 children gives each dot a preferred width of 60.
        float width = GetComponent<RectTransform>().rect.width / count;

        // All existing listeners are replaced, so after every move the handle size is reset to
        // 1/childCount. The child count is read live here, not the count captured above.
        onValueChanged.RemoveAllListeners();
        onValueChanged.AddListener((f) =>
        {
            size = 1f / Container.childCount;
        });

        Dot.SetActive(false);

        for (int i = 0; i < count; i++)
        {
            GameObject go = GameObject.Instantiate(Dot);
            go.SetActive(true);
            childs.Add(go);
            var r = go.GetComponent<RectTransform>();
            r.SetParent(SlidingArea, false);
            LayoutElement le = go.GetComponent<LayoutElement>();
            le.preferredWidth = width;
        }

        // Moving the handle to the last sibling draws it on top of the dots spawned above.
        handleRect.SetAsLastSibling();
    }
}
