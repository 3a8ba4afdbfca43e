/*
 * Precomputes an arrow's ballistic flight for collision prediction. Setup derives the launch angle
 * and flight time from the force, then samples the path at 101 evenly spaced times, storing each
 * sample's time, heading angle and the four corners of the rotated collider rectangle.
 * WillHitEnemy asks the enemy for its positions at those same sample times and tests them index by
 * index against the stored rectangles, so Setup must run before it. CalculateLastPoint reuses only
 * the angle and flight-time part to get a landing point without filling any arrays.
 */
using RalroRo.Helpers;
using UnityEngine;

public class ArrowPhysic
{
	/// <summary>
	/// Sample count is Precision + 1 because both ends are included: index 0 is launch and index
	/// 100 is landing.
	/// </summary>
	public const int Precision = 100;

	private bool isInitialized;

	public static float Gravity = Physics.gravity.y;

	private static Vector3 forward = Vector3.forward;

	public float InitialAngle = 0f;

	public float TimeOfFlight;

	public float TimeOfFlightDenominator;

	public Vector3[] Points;

	public float[] Times;

	public float[] Angles;

	public Vector3[] Center;

	public Vector3[] AABBMin;

	public Vector3[] AABBMin2;

	public Vector3[] AABBMax;

	public Vector3[] AABBMax2;

	/// <summary>
	/// Shared static scratch values, overwritten by every call on any instance, so their contents
	/// are only valid right after the helper call that fills them.
	/// </summary>
	private static Vector3 tempVector = new Vector3();

	private static Vector2 tempVector2d = new Vector2();

	public Vector3 LastPoint
	{
		get
		{
			return Points.LastOrDefault();
		}
	}

	/// <summary>
	/// Unlike Setup, the returned point is not rotated by currentRotation and still includes the
	/// additionalY lift; the extent and center parameters are not read.
	/// </summary>
	public Vector3 CalculateLastPoint(Vector3 startPosition, float additionalY, Vector3 force, Quaternion currentRotation, Vector3 extentBottomRight, Vector3 extentTopRight, Vector3 colCenter)
	{
		// Launch angle in radians from the force's angle to the left axis, signed by its vertical
		// part; force (-1,1) gives 45°, so 180 - 45 = 135° ≈ 2.356 rad, while force (1,1) gives
		// 180 - 135 = 45°.
		InitialAngle = (180f - Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y)) * Mathf.Deg2Rad;
		Vector3 launchPoint = startPosition;
		launchPoint.y += additionalY;
		float y = launchPoint.y;
		// Gravity is stored negative, so it is negated here to hand the helper a positive value,
		// while the position helper below takes it unnegated.
		TimeOfFlight = force.magnitude.TimeOfFlight(y, InitialAngle, -Gravity);
		force.magnitude.PositionAtTimeDelta3DNonAlloc(launchPoint, InitialAngle, TimeOfFlight, Gravity, ref tempVector);
		return tempVector;
	}

	public void Setup(Vector3 startPosition, float additionalY, Vector3 force, Quaternion currentRotation, Vector3 extentBottomRight, Vector3 extentTopRight, Vector3 colCenter)
	{
		InitialAngle = (180f - Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y)) * Mathf.Deg2Rad;
		float magnitude = force.magnitude;
		Vector3 launchPoint = startPosition;
		launchPoint.y += additionalY;
		float y = launchPoint.y;
		TimeOfFlight = magnitude.TimeOfFlight(y, InitialAngle, -Gravity);
		// Reciprocal of the flight time, kept for callers that convert a time into a fraction of
		// the flight.
		TimeOfFlightDenominator = 1f / TimeOfFlight;
		// The per-sample arrays are allocated on the first Setup only and overwritten on later
		// calls; the path array and Points are created anew each time.
		if (!isInitialized)
		{
			Times = new float[Precision + 1];
			Angles = new float[Precision + 1];
			Center = new Vector3[Precision + 1];
			AABBMin = new Vector3[Precision + 1];
			AABBMin2 = new Vector3[Precision + 1];
			AABBMax = new Vector3[Precision + 1];
			AABBMax2 = new Vector3[Precision + 1];
		}
		Vector3[] path = new Vector3[Precision + 1];
		for (int i = 0; i <= Precision; i++)
		{
			// Fraction of the flight for this sample, e.g. i = 50 gives 0.5, so Times[50] is half
			// of TimeOfFlight.
			float fraction = (float)i / Precision;
			Times[i] = TimeOfFlight * fraction;
			magnitude.PositionAtTimeDelta3DNonAlloc(launchPoint, InitialAngle, Times[i], Gravity, ref tempVector);
			// The sample is rotated into the shooter's heading and the extra launch height is
			// removed again, so the path starts at the real start position.
			path[i] = currentRotation * tempVector;
			path[i].y -= additionalY;
			// The direction is taken from the unrotated x of the sample, so Angles hold the
			// in-plane pitch of the flight, converted to degrees below.
			magnitude.DirectionAtXNonAlloc(tempVector.x, InitialAngle, -Gravity, ref tempVector2d);
			Angles[i] = Mathf.Atan2(tempVector2d.y, tempVector2d.x) * 57.29578f;
		}
		Points = TerrainInfo.SplinePointGenerator(path);
		for (int j = 0; j <= Precision; j++)
		{
			// Each sample's collider orientation combines the shooter's yaw with a roll equal to
			// the flight angle at that sample.
			tempVector.x = 0f;
			tempVector.y = currentRotation.eulerAngles.y;
			tempVector.z = Quaternion.AngleAxis(Angles[j], forward).eulerAngles.z;
			Quaternion rotation = Quaternion.Euler(tempVector);
			Vector3 bottomRight = rotation * extentBottomRight;
			Vector3 topRight = rotation * extentTopRight;
			Vector3 center = rotation * colCenter;
			Center[j].x = path[j].x + center.x;
			Center[j].y = path[j].y + center.y;
			Center[j].z = path[j].z + center.z;
			// The four points are center minus and plus each rotated extent, giving opposite
			// corner pairs of the tilted collider rectangle at this sample.
			AABBMin[j].x = path[j].x + center.x - bottomRight.x;
			AABBMin[j].y = path[j].y + center.y - bottomRight.y;
			AABBMin[j].z = path[j].z + center.z - bottomRight.z;
			AABBMin2[j].x = path[j].x + center.x - topRight.x;
			AABBMin2[j].y = path[j].y + center.y - topRight.y;
			AABBMin2[j].z = path[j].z + center.z - topRight.z;
			AABBMax[j].x = path[j].x + center.x + bottomRight.x;
			AABBMax[j].y = path[j].y + center.y + bottomRight.y;
			AABBMax[j].z = path[j].z + center.z + bottomRight.z;
			AABBMax2[j].x = path[j].x + center.x + topRight.x;
			AABBMax2[j].y = path[j].y + center.y + topRight.y;
			AABBMax2[j].z = path[j].z + center.z + topRight.z;
		}
		isInitialized = true;
	}

	/// <summary>
	/// Stops at the first sample that hits. Samples whose x differs from the enemy's by more than
	/// 1.2 are skipped, and the rest are tested both as a rotated rectangle and as an axis-aligned
	/// box against the enemy circle, shrunk to 90% of its radius.
	/// </summary>
	public bool WillHitEnemy(BaseEnemy enemy, HitTypeEnum where = HitTypeEnum.Generic)
	{
		Vector3 colliderOffset = enemy.ColliderModifier(where);
		float radius = enemy.ColliderRadius(where);
		bool result = false;
		Vector3[] enemyPositions;
		enemy.PositionsSampledAtTimeDelta(Times, where, out enemyPositions);
		for (int i = 0; i <= Precision && !result; i++)
		{
			Vector3 enemyPosition = enemyPositions[i];
			if (Mathf.Abs(enemyPosition.x - Points[i].x) > 1.2f)
			{
				continue;
			}
			bool hitsRect = PhysicsExtension.RectCircleIntersection(Center[i], AABBMin[i], AABBMin2[i], AABBMax[i], AABBMax2[i], enemyPosition + colliderOffset, radius * 0.9f);
			bool hitsBox = PhysicsExtension.AABBCircleIntersection(AABBMin[i], AABBMax[i], enemyPosition + colliderOffset, radius * 0.9f);
			result |= hitsRect;
			result |= hitsBox;
		}
		return result;
	}
}
