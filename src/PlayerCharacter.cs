/*
 * Walks the character and moves it in and out of the car. Getting in or out waits TimeGetInOut
 * through Invoke, then switches the camera focus, shows the controls and updates the get-in/out
 * UI; while in the car, the character just follows the car's position. At Step 5, it either forces
 * the get-in or, once in the car, moves on to Step 1.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour {

	[Header("CONFIG")]
	public CharacterInteraction interaction;
	public float WalkSpeed = 3f;
	public float TimeGetInOut = 0.5f;

	[Header("REALTIME")]
	public bool inCar;
	private Vector3 move;

	void Awake() {
		Config.MyCharacter = this;
		Config.MyCharacterGO = gameObject;
	}

	public void Move(float x, float z) {
		move = new Vector3(x, 0, z);
	}

	public void InputReset() {
		move = Vector3.zero;
	}

	void Update() {
		if (Config.Step == 5) {
			if (interaction.ForceGetInCar) {
				//get in as soon as controls are shown
				interaction.ForceGetInCar = false;
				InputInteraction(true);
			} else if (inCar) {
				//driving
				Config.Step = 1;
			}
		}
		if (inCar) {
			transform.position = Config.MyPlayer.transform.position;
		} else {
			transform.position += move * WalkSpeed * Time.deltaTime;
		}
	}

	public void InputInteraction(bool getIn) {
		InputReset();
		// A new request cancels any pending one, so a quick in-then-out runs only the last.
		CancelInvoke();
		Invoke(getIn ? "GetInCar" : "GetOutCar", TimeGetInOut);
	}

	void GetInCar() {
		inCar = true;
		Camera.main.GetComponent<CameraMove>().ChangeControlFocus(Config.PlayerControlEnum.Car, false);
		Config.AllControl.SetActive(true);
		Config.MyManageDialog.GetInOutCarUI(2);
	}

	void GetOutCar() {
		inCar = false;
		// The car's inputs are zeroed so it does not keep driving without the driver.
		Config.MyPlayer.SetInput(0, 0, 0, false);
		transform.position = Config.MyPlayer.interactionCar.interactionStartCollider.transform.position;
		Camera.main.GetComponent<CameraMove>().ChangeControlFocus(Config.PlayerControlEnum.Character, false);
		Config.Step = 5;
		Config.AllControl.SetActive(true);
		Config.MyManageDialog.GetInOutCarUI(1);
	}

	void OnTriggerEnter(Collider other) {
		//beside the car: can get in
		if (Config.MyPlayer && !inCar && other == Config.MyPlayer.interactionCar.interactionStartCollider) {
			Config.MyManageDialog.GetInOutCarUI(1);
		}
	}

	void OnTriggerExit(Collider other) {
		if (Config.MyPlayer && !inCar && other == Config.MyPlayer.interactionCar.interactionStartCollider) {
			Config.MyManageDialog.GetInOutCarUI(0);
		}
	}
}
