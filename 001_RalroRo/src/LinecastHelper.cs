using UnityEngine;

public static class LinecastHelper
{
    public struct Linecast3DResult
    {
        public bool DidHit;
        public RaycastHit HitA;
        public RaycastHit HitB;
    }

    /// <summary>
    /// Holds the results of two linecasts; HitA or HitB is only meaningful when the matching DidHit
    /// flag is true.
    /// </summary>
    public struct LinecastClosest3DResult
    {
        public bool DidHitA;
        public bool DidHitB;
        public RaycastHit HitA;
        public RaycastHit HitB;
        public bool IsAClosest;

        public bool DidHit { get { return DidHitA || DidHitB; } }
        /// <summary>
        /// Reads HitB whenever IsAClosest is false, so check DidHit first.
        /// </summary>
        public RaycastHit ClosestHit { get { return IsAClosest ? HitA : HitB; } }
    }

    public static bool LinecastClosest3D(Vector3 startA, Vector3 endA, Vector3 startB, Vector3 endB, int layerMask, ref LinecastHelper.LinecastClosest3DResult result)
    {
        return LinecastClosest3D(startA, endA, startB, endB, layerMask, layerMask, ref result);
    }

    /// <summary>
    /// Casts both lines, each with its own mask, and marks which hit lies nearer to its own start
    /// point.
    /// </summary>
    public static bool LinecastClosest3D(Vector3 startA, Vector3 endA, Vector3 startB, Vector3 endB, int layerMaskA, int layerMaskB, ref LinecastHelper.LinecastClosest3DResult result)
    {
        result.DidHitA = Physics.Linecast(startA, endA, out result.HitA, layerMaskA);
        result.DidHitB = Physics.Linecast(startB, endB, out result.HitB, layerMaskB);
        // With no hit, IsAClosest keeps whatever value the caller passed in through ref.
        if (result.DidHit)
        {
            if (result.DidHitA && !result.DidHitB)
            {
                result.IsAClosest = true;
            }
            else if (!result.DidHitA && result.DidHitB)
            {
                result.IsAClosest = false;
            }
            else
            {
                // Distances are measured from each line's own start, so two lines with different
                // starts compare travel length, not closeness to one point. Equal distances pick
                // B.
                result.IsAClosest = Vector3.Distance(startA, result.HitA.point) < Vector3.Distance(startB, result.HitB.point);
            }
        }
        return result.DidHit;
    }
}
