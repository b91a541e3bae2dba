/*
 * Turns the object by device tilt from the accelerometer: pitch and roll each set a per-frame step
 * of up to one degree, and the steps add up into clamped offsets from the starting local rotation.
 */
using UnityEngine;

public class GyroCam : MonoBehaviour
{
	public float rotationX;

	public float rotationY;

	public Vector3 originRot;

	public Vector2 restrictionMin;

	public Vector2 restrictionMax;

	public bool isEnabled;

	private void Start()
	{
		originRot = transform.localEulerAngles;
		isEnabled = true;
	}

	private void Update()
	{
		if (isEnabled)
		{
			// Pitch in degrees from gravity, offset by 45 so a phone held tilted back reads near zero.
			float pitch = Mathf.Atan2(Input.acceleration.z, 0f - Input.acceleration.y) * Mathf.Rad2Deg + 45f;
			float roll = Mathf.Atan2(Input.acceleration.x, 0f - Input.acceleration.y) * Mathf.Rad2Deg;
			// InverseLerp clamps its result, so a pitch of 0 gives a step of 0 and 25 or more
			// gives the full 1; rollStep does the same over ±45.
			float pitchStep = Mathf.InverseLerp(-25f, 25f, pitch) * 2f - 1f;
			float rollStep = Mathf.InverseLerp(-45f, 45f, roll) * 2f - 1f;
			rotationX += rollStep;
			rotationY -= pitchStep;
			// The lower bound is negated, so restrictionMin holds a positive size: an x of 10 lets
			// rotationX fall to -10.
			rotationX = Mathf.Clamp(rotationX, 0f - restrictionMin.x, restrictionMax.x);
			rotationY = Mathf.Clamp(rotationY, 0f - restrictionMin.y, restrictionMax.y);
			transform.localEulerAngles = new Vector3(originRot.x - rotationY, originRot.y + rotationX, originRot.z);
		}
	}
}
