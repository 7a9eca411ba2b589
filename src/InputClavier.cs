using UnityEngine;

public class InputClavier : MonoBehaviour {

	//nothing to prepare
	public void StartMe() { }

	//arrows or wasd, space or left shift for nos
	public void UpdateMe(PlayerMove move) {
		float steer = Key(KeyCode.RightArrow, KeyCode.D) - Key(KeyCode.LeftArrow, KeyCode.A);
		float gas = Key(KeyCode.UpArrow, KeyCode.W);
		float brake = Key(KeyCode.DownArrow, KeyCode.S);
		move.MoveCharacter(steer, gas - brake);
		move.MoveCar(gas, brake, steer, Key(KeyCode.Space, KeyCode.LeftShift) > 0);
	}

	//1 while one of the keys is held
	float Key(KeyCode a, KeyCode b) {
		return Input.GetKey(a) || Input.GetKey(b) ? 1f : 0f;
	}
}
