/*
 * Points the camera at whatever the player controls: ChangeControlFocus picks the target and
 * offset, and LateUpdate eases toward the target's position plus the offset turned by the target's
 * rotation, so the view stays behind it as it turns.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public Vector3 OffsetCharacter = new Vector3(0f, 3f, -5f);
	public Vector3 OffsetCar = new Vector3(0f, 3f, -7f);
	public float SpeedFollow = 5f;

	private Transform target;
	private Vector3 offset;

	public void ChangeControlFocus(Config.PlayerControlEnum control, bool instant) {
		Config.PlayerControl = control;
		Config.MyGUI.ChangeControl();
		if (control == Config.PlayerControlEnum.Character) {
			target = Config.MyCharacter.transform;
			offset = OffsetCharacter;
		} else if (control == Config.PlayerControlEnum.Car) {
			target = Config.MyPlayer.transform;
			offset = OffsetCar;
		} else {
			//the garage moves the camera itself
			target = null;
		}
		if (instant && target) {
			transform.position = target.position + target.rotation * offset;
			transform.LookAt(target.position);
		}
	}

	void LateUpdate() {
		if (target) {
			// At SpeedFollow 5 and a 0.02 s frame, the camera closes a tenth of the remaining gap
			// each frame.
			transform.position = Vector3.Lerp(transform.position, target.position + target.rotation * offset, Time.deltaTime * SpeedFollow);
			transform.LookAt(target.position);
		}
	}
}
