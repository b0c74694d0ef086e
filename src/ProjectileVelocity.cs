using UnityEngine;

/// <summary>
/// Aims a projectile on a ballistic arc under a gravity of 9.81.
/// </summary>
public static class ProjectileVelocity
{
	private const float GRAVITY = 9.81f;

	/// <summary>
	/// Turns the projectile to face the launch direction and returns the launch speed along its
	/// forward axis that carries it to targetPosition with its highest point fixedHeight above the
	/// launch point. A target above that height gets an arc whose top is at the target.
	/// </summary>
	public static float InitialVelocity(Vector3 targetPosition, Transform projectile, float fixedHeight)
	{
		Vector3 start = projectile.position;
		float rise = targetPosition.y - start.y;
		float height = fixedHeight;
		if(height < rise)
		{
			height = rise;
		}

		float upSpeed = Mathf.Sqrt(2.0f * GRAVITY * height);
		float flightTime = upSpeed / GRAVITY + Mathf.Sqrt(2.0f * (height - rise) / GRAVITY);

		Vector3 across = new Vector3(targetPosition.x - start.x, 0.0f, targetPosition.z - start.z);
		Vector3 launch = across * (1.0f / flightTime) + Vector3.up * upSpeed;
		projectile.LookAt(start + launch);
		return launch.magnitude;
	}
}
