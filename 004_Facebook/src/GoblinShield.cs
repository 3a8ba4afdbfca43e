/*
 * Shield that breaks off its owner when Release is called. It moves to layer 12, turns its trigger
 * colliders solid and detaches from its parent. It then activates every cached child rigidbody,
 * makes it dynamic and pushes it away with an explosion force.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoblinShield : RalroRoBehaviour
{
    public bool IgnoreSelf;

    public Collider[] Colliders;

    public Rigidbody[] Rigidbodies;

    public override void EditorSetup()
    {
        base.EditorSetup();

        Colliders = gameObject.GetComponents<Collider>();

        List<Rigidbody> tempRigidbodies = gameObject.GetComponentsInChildren<Rigidbody>(true).ToList();

        if (IgnoreSelf)
        {
            // With IgnoreSelf set, the shield's own rigidbody is left out, so Release launches
            // only its children.
            tempRigidbodies.RemoveAll(p => p.gameObject == cachedGameObject);
        }

        Rigidbodies = tempRigidbodies.ToArray();
    }

    public void Release()
    {
        cachedGameObject.layer = 12;

        foreach (Collider collider in Colliders)
        {
            collider.isTrigger = false;
        }

        cachedTransform.parent = null;

        for (int i = 0; i < Rigidbodies.Length; i++)
        {
            GameObject go = Rigidbodies[i].gameObject;

            if (!go.activeInHierarchy)
                go.SetActive(true);

            Rigidbodies[i].isKinematic = false;

            Rigidbodies[i].AddExplosionForce(100, cachedTransform.position, 200);
        }
    }
}
