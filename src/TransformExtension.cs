using UnityEngine;

public static class TransformExtension
{
	/// <summary>
	/// Turns the transform about z so that its local forward direction points at the target.
	/// </summary>
	public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
	{
		Vector3 diff = target.position - self.position;
		float angle = (Mathf.Atan2(diff.y, diff.x) - Mathf.Atan2(forward.y, forward.x)) * Mathf.Rad2Deg;
		self.eulerAngles = new Vector3(self.eulerAngles.x, self.eulerAngles.y, angle);
	}
}
