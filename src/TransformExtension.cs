using UnityEngine;

public static class TransformExtension
{
	/// <summary>
	/// Turns the transform about z so that its local forward direction points at the target.
	/// </summary>
	public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
	{
		Vector3 diff = target.position - self.position;
		float angle = Mathf.Atan2(diff.y, diff.x) - Mathf.Atan2(forward.y, forward.x);
		self.localEulerAngles = new Vector3(self.localEulerAngles.x, self.localEulerAngles.y, angle * Mathf.Rad2Deg);
	}
}
