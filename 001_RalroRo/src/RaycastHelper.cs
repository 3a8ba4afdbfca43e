using UnityEngine;

public static class RaycastHelper
{
    public struct RaycastInfo
    {
        public RaycastHit Hit;
        public bool DidHit;
        public bool FirstHit;

        public override string ToString()
        {
            return "Didhit: " + DidHit + " it was the first? " + FirstHit + " Info: " + (Hit.collider != null ? Hit.collider.name : "none") + " " + Hit.point;
        }
    }

    public static RaycastInfo RaycastClosest(Vector3 position, Vector3 firstDirection, Vector3 secondDirection, float distance, int layerMask)
    {
        RaycastInfo infoObj = new RaycastInfo();
        RaycastHit downHit, upHit;
        bool didHitDown = Physics.Raycast(position, firstDirection, out downHit, distance, layerMask);
        bool didHitUp = Physics.Raycast(position, secondDirection, out upHit, distance, layerMask);
        // With no hit the default info is returned, so DidHit and FirstHit are both false.
        if (didHitDown == false && didHitUp == false)
            return infoObj;

        if (didHitDown && didHitUp)
        {
            // On equal distances the second direction's hit wins.
            infoObj.Hit = Vector3.Distance(position, downHit.point) < Vector3.Distance(position, upHit.point) ? downHit : upHit;
        }
        else
        {
            infoObj.Hit = didHitDown ? downHit : upHit;
        }
        infoObj.DidHit = true;
        infoObj.FirstHit = didHitDown;
        return infoObj;
    }
}
