using UnityEngine;

public class PlayerMove : MonoBehaviour {

	//nothing held at start
	public void StartMe() {
		if (Config.MyCharacter != null) {
			Config.MyCharacter.InputReset();
		}
	}

	//walking input -1..1, only while on foot
	public void MoveCharacter(float x, float z) {
		if (Config.PlayerControl == Config.PlayerControlEnum.Character && Config.MyCharacter != null) {
			Config.MyCharacter.Move(x, z);
		}
	}

	//driving input, only while in a car
	public void MoveCar(float gas, float brake, float steer, bool nos) {
		if (Config.PlayerControl == Config.PlayerControlEnum.Car && Config.MyPlayer != null) {
			Config.MyPlayer.SetInput(gas, brake, steer, nos);
		}
	}
}
