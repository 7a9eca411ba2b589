// A plain stand-in for the vehicle-physics asset: no physics, the car moves by a plain rule:
// gas speeds it up, brake and drag slow it down, steer turns it while it moves.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {

	public float _gasInput;
	public float _brakeInput;
	public float _steerInput;
	public float maxspeed = 220f;
	public float speed;
	public bool isGrounded = true;
	public float acceleration = 40f;

	void Update() {
		speed += (_gasInput * acceleration - _brakeInput * acceleration * 2f - 5f) * Time.deltaTime;
		speed = Mathf.Clamp(speed, 0f, maxspeed);
		transform.rotation = transform.rotation * Quaternion.Euler(0, _steerInput * 60f * Time.deltaTime * Mathf.Min(speed / 20f, 1f), 0);
		transform.position += transform.forward * (speed / 3.6f) * Time.deltaTime;
	}
}
