using System;
using RalroRo.Helpers;
using UnityEngine;

public class ArrowPhysic
{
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

	private static Vector3 tempVector = new Vector3();

	private static Vector2 tempVector2d = new Vector2();

	public Vector3 LastPoint
	{
		get
		{
			return Points.LastOrDefault();
		}
	}

	public Vector3 CalculateLastPoint(Vector3 startPosition, float additionalY, Vector3 force, Quaternion currentRotation, Vector3 extentBottomRight, Vector3 extentTopRight, Vector3 colCenter)
	{
		InitialAngle = (180f - Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y)) * ((float)Math.PI / 180f);
		Vector3 result = startPosition;
		result.y += additionalY;
		float y = result.y;
		TimeOfFlight = force.magnitude.TimeOfFlight(y, InitialAngle, -Gravity);
		force.magnitude.PositionAtTimeDelta3DNonAlloc(result, InitialAngle, TimeOfFlight, Gravity, ref tempVector);
		return tempVector;
	}

	public void Setup(Vector3 startPosition, float additionalY, Vector3 force, Quaternion currentRotation, Vector3 extentBottomRight, Vector3 extentTopRight, Vector3 colCenter)
	{
		InitialAngle = (180f - Vector2.Angle(force, Vector2Extension.left) * Mathf.Sign(force.y)) * ((float)Math.PI / 180f);
		float magnitude = force.magnitude;
		Vector3 result = startPosition;
		result.y += additionalY;
		float y = result.y;
		TimeOfFlight = magnitude.TimeOfFlight(y, InitialAngle, -Gravity);
		TimeOfFlightDenominator = 1f / TimeOfFlight;
		if (!isInitialized)
		{
			Times = new float[101];
			Angles = new float[101];
			Center = new Vector3[101];
			AABBMin = new Vector3[101];
			AABBMin2 = new Vector3[101];
			AABBMax = new Vector3[101];
			AABBMax2 = new Vector3[101];
		}
		Vector3[] array = new Vector3[101];
		for (int i = 0; i <= 100; i++)
		{
			float num = (float)i / 100f;
			Times[i] = TimeOfFlight * num;
			magnitude.PositionAtTimeDelta3DNonAlloc(result, InitialAngle, Times[i], Gravity, ref tempVector);
			array[i] = currentRotation * tempVector;
			array[i].y -= additionalY;
			magnitude.DirectionAtXNonAlloc(tempVector.x, InitialAngle, -Gravity, ref tempVector2d);
			Angles[i] = Mathf.Atan2(tempVector2d.y, tempVector2d.x) * 57.29578f;
		}
		Points = TerrainInfo.SplinePointGenerator(array);
		for (int j = 0; j <= 100; j++)
		{
			tempVector.x = 0f;
			tempVector.y = currentRotation.eulerAngles.y;
			tempVector.z = Quaternion.AngleAxis(Angles[j], forward).eulerAngles.z;
			Quaternion quaternion = Quaternion.Euler(tempVector);
			Vector3 vector = quaternion * extentBottomRight;
			Vector3 vector2 = quaternion * extentTopRight;
			Vector3 vector3 = quaternion * colCenter;
			Center[j].x = array[j].x + vector3.x;
			Center[j].y = array[j].y + vector3.y;
			Center[j].z = array[j].z + vector3.z;
			AABBMin[j].x = array[j].x + vector3.x - vector.x;
			AABBMin[j].y = array[j].y + vector3.y - vector.y;
			AABBMin[j].z = array[j].z + vector3.z - vector.z;
			AABBMin2[j].x = array[j].x + vector3.x - vector2.x;
			AABBMin2[j].y = array[j].y + vector3.y - vector2.y;
			AABBMin2[j].z = array[j].z + vector3.z - vector2.z;
			AABBMax[j].x = array[j].x + vector3.x + vector.x;
			AABBMax[j].y = array[j].y + vector3.y + vector.y;
			AABBMax[j].z = array[j].z + vector3.z + vector.z;
			AABBMax2[j].x = array[j].x + vector3.x + vector2.x;
			AABBMax2[j].y = array[j].y + vector3.y + vector2.y;
			AABBMax2[j].z = array[j].z + vector3.z + vector2.z;
		}
		isInitialized = true;
	}

	public bool WillHitEnemy(BaseEnemy enemy, HitTypeEnum where = HitTypeEnum.Generic)
	{
		Vector3 vector = enemy.ColliderModifier(where);
		float radius = enemy.ColliderRadius(where);
		bool result = false;
		Vector3[] result2;
		enemy.PositionsSampledAtTimeDelta(Times, where, out result2);
		for (int i = 0; i <= Precision && !result; i++)
		{
			Vector3 vector2 = result2[i];
			if (Mathf.Abs(vector2.x - Points[i].x) > 1.2f)
			{
				continue;
			}
			bool flag = PhysicsExtension.RectCircleIntersection(Center[i], AABBMin[i], AABBMin2[i], AABBMax[i], AABBMax2[i], vector2 + vector, radius * 0.9f);
			bool flag2 = PhysicsExtension.AABBCircleIntersection(AABBMin[i], AABBMax[i], vector2 + vector, radius * 0.9f);
			result |= flag;
			result |= flag2;
		}
		return result;
	}
}
