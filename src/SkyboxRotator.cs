/*
 * Turns the active skybox's rotation at RotationPerSecond degrees times elapsed time, and a public
 * toggle pauses it.
 */
using UnityEngine;

public class SkyboxRotator : MonoBehaviour
{
	public float RotationPerSecond = 1f;

	private bool _rotate = true;

	protected void Update() {
		if (_rotate) {
			// Rotation comes from Time.time, not from accumulated deltas, so resuming after a
			// pause makes it jump ahead.
			RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
		}
	}

	public void ToggleSkyboxRotation() {
		_rotate = !_rotate;
	}
}
