using UnityEngine;

public static class Rigidbody2DExtension
{
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        AddExplosionForce(body, body.transform.position, explosionForce, explosionPosition, explosionRadius);
    }

    public static void AddExplosionForce(this Rigidbody2D body, Vector3 targetPosition, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        var dir = (targetPosition - explosionPosition);
        // Falls off linearly from full force at the centre to zero at the radius; beyond it calc
        // is negative and pulls the body inward. Example: distance 3, radius 4 gives 0.25.
        var calc = 1 - (dir.magnitude / explosionRadius);
        body.AddForce(dir.normalized * explosionForce * calc);
    }
}
