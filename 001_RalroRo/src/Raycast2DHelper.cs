using UnityEngine;

public static class Raycast2DHelper
{
    public struct Raycast2DInfo
    {
        public RaycastHit2D Hit;
        public bool DidHit;
        public bool FirstHit;

        public override string ToString()
        {
            return "Didhit: " + DidHit + " it was the first? " + FirstHit + " Info: " + (Hit.collider != null ? Hit.collider.name : "none") + " " + Hit.point;
        }
    }

    /// <summary>
    /// Casts first along Vector2Extension.down and falls back to up.
    /// </summary>
    public static Raycast2DInfo RaycastPriority(Vector3 position, float distance, int layerMask, bool hitTrigger = true)
    {
        return RaycastPriority(position, Vector2Extension.down, Vector2.up, distance, layerMask, hitTrigger);
    }

    /// <summary>
    /// The down and up names mirror the default use, but firstDirection always has priority and
    /// FirstHit reports whether it hit.
    /// </summary>
    public static Raycast2DInfo RaycastPriority(Vector3 position, Vector2 firstDirection, Vector2 secondDirection, float distance,
        int layerMask, bool hitTrigger = true)
    {
        Raycast2DInfo infoObj = new Raycast2DInfo();
        // The global trigger setting is swapped only for these casts and restored before
        // returning, so other queries keep their own setting.
        bool tempHitTrigger = Physics2D.queriesHitTriggers;
        Physics2D.queriesHitTriggers = hitTrigger;
        RaycastHit2D downHit = Physics2D.Raycast(position, firstDirection, distance, layerMask);
        RaycastHit2D upHit = Physics2D.Raycast(position, secondDirection, distance, layerMask);
        infoObj.Hit = downHit.collider != null ? downHit : upHit;
        infoObj.FirstHit = downHit.collider != null;
        infoObj.DidHit = downHit.collider != null || upHit.collider != null;
        Physics2D.queriesHitTriggers = tempHitTrigger;
        return infoObj;
    }

    /// <summary>
    /// Casts from two points; when each point has a hit, the result is the midpoint of the pair,
    /// preferring first-direction hits.
    /// </summary>
    public static Raycast2DInfo RaycastPriority(Vector3 positionA, Vector3 positionB, Vector2 firstDirection, Vector2 secondDirection,
        float distance, int layerMask, bool hitTrigger = true, bool calcMin = false)
    {
        Raycast2DInfo infoObj = new Raycast2DInfo();
        bool tempHitTrigger = Physics2D.queriesHitTriggers;
        Physics2D.queriesHitTriggers = hitTrigger;
        RaycastHit2D downHitA = Physics2D.Raycast(positionA, firstDirection, distance, layerMask);
        RaycastHit2D upHitA = Physics2D.Raycast(positionA, secondDirection, distance, layerMask);
        RaycastHit2D downHitB = Physics2D.Raycast(positionB, firstDirection, distance, layerMask);
        RaycastHit2D upHitB = Physics2D.Raycast(positionB, secondDirection, distance, layerMask);

        // Assumed true and cleared only in the final branch where none of the four casts hit.
        infoObj.DidHit = true;

        if (downHitA.collider != null && downHitB.collider != null)
        {
            infoObj.Hit = downHitA;
            // Only the point is averaged; collider, normal and distance stay those of the A hit.
            // Example: points y=2 and y=4 give y=3.
            infoObj.Hit.point = Vector3.Lerp(downHitA.point, downHitB.point, .5f);
            if (calcMin)
            {
                // With calcMin the averaged x is kept but y drops to the lower hit, so y=2 and y=4
                // give y=2.
                infoObj.Hit.point = infoObj.Hit.point.SetY(downHitA.point.y < downHitB.point.y ? downHitA.point.y : downHitB.point.y);
            }
        }
        else if (downHitA.collider != null && upHitB.collider != null)
        {
            infoObj.Hit = downHitA;
            infoObj.Hit.point = Vector3.Lerp(downHitA.point, upHitB.point, .5f);
            if (calcMin)
            {
                infoObj.Hit.point = infoObj.Hit.point.SetY(downHitA.point.y < upHitB.point.y ? downHitA.point.y : upHitB.point.y);
            }
        }
        else if (upHitA.collider != null && downHitB.collider != null)
        {
            infoObj.Hit = upHitA;
            infoObj.Hit.point = Vector3.Lerp(upHitA.point, downHitB.point, .5f);
            if (calcMin)
            {
                infoObj.Hit.point = infoObj.Hit.point.SetY(upHitA.point.y < downHitB.point.y ? upHitA.point.y : downHitB.point.y);
            }
        }
        else if (upHitA.collider != null && upHitB.collider != null)
        {
            infoObj.Hit = upHitA;
            infoObj.Hit.point = Vector3.Lerp(upHitA.point, upHitB.point, .5f);
            if (calcMin)
            {
                infoObj.Hit.point = infoObj.Hit.point.SetY(upHitA.point.y < upHitB.point.y ? upHitA.point.y : upHitB.point.y);
            }
        }
        else if (downHitA.collider != null)
        {
            infoObj.Hit = downHitA;
        }
        else if (downHitB.collider != null)
        {
            infoObj.Hit = downHitB;
        }
        else if (upHitA.collider != null)
        {
            infoObj.Hit = upHitA;
        }
        else if (upHitB.collider != null)
        {
            infoObj.Hit = upHitB;
        }
        else
        {
            infoObj.DidHit = false;
        }
        Physics2D.queriesHitTriggers = tempHitTrigger;
        return infoObj;
    }

    public static Raycast2DInfo RaycastClosest(Vector3 position, Vector2 firstDirection, Vector2 secondDirection, float distance,
        int layerMask)
    {
        // The origin is raised one unit before casting, and the distance comparison below also
        // uses this raised point.
        position.y++;
        // FirstHit is never set here, so it stays false.
        Raycast2DInfo infoObj = new Raycast2DInfo();
        RaycastHit2D downHit = Physics2D.Raycast(position, firstDirection, distance, layerMask);
        RaycastHit2D upHit = Physics2D.Raycast(position, secondDirection, distance, layerMask);
        if (downHit.collider != null && upHit.collider != null)
        {
            infoObj.Hit = Vector2.Distance(position, downHit.point) < Vector2.Distance(position, upHit.point) ? downHit : upHit;
        }
        else
        {
            infoObj.Hit = downHit.collider != null ? downHit : upHit;
        }
        infoObj.DidHit = downHit.collider != null || upHit.collider != null;
        return infoObj;
    }
}
