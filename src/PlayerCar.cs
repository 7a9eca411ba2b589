/*
 * Wraps the car controller: gas, brake and steer pass straight through, and the controller's top
 * speed is the current cap plus NosMaxSpeed while nos is on.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	[Header("CONFIG")]
	public RCC_CarControllerV3 RCCController;
	public InteractionCar interactionCar;
	public int DefaultMaxSpeed = 220;
	public int NosMaxSpeed = 60;

	[Header("REALTIME")]
	public bool wantToUseNos;
	private int currentMaxSpeed;
	private bool nosSpeed;

	public bool isGrounded {
		get { return RCCController.isGrounded; }
	}

	public float Speed {
		get { return RCCController.speed; }
	}

	void Awake() {
		Config.MyPlayer = this;
		currentMaxSpeed = DefaultMaxSpeed;
	}

	public void SetInput(float gas, float brake, float steer, bool nos) {
		RCCController._gasInput = gas;
		RCCController._brakeInput = brake;
		RCCController._steerInput = steer;
		// Nos is checked only when the button changes, so it starts only if MySmash.Nos is above 0
		// at the moment of the press.
		if (nos != wantToUseNos) {
			wantToUseNos = nos;
			SetNosSpeed(nos && Config.MySmash.Nos > 0);
		}
	}

	public void SetNosSpeed(bool yes) {
		nosSpeed = yes;
		RefreshMaxSpeed();
	}

	public void SetCustomMaxspeed(int speed) {
		currentMaxSpeed = speed;
		RefreshMaxSpeed();
	}

	public void SetDefaultMaxspeed() {
		SetCustomMaxspeed(DefaultMaxSpeed);
	}

	void RefreshMaxSpeed() {
		// A cap of 150 with nos on gives 210 with the default NosMaxSpeed of 60.
		RCCController.maxspeed = currentMaxSpeed + (nosSpeed ? NosMaxSpeed : 0);
	}

	public void ResetAndRepare() {
		//stop the car
		SetInput(0, 0, 0, false);
		RCCController.speed = 0;
	}
}
