using UnityEngine;

public class InputTactil : MonoBehaviour {

	ManageGUI gui;
	GuiPad[] pads;

	public void StartMe() {
		gui = Config.MyGUI;
		pads = new GuiPad[] { gui.padLeftPad, gui.padRightPad, gui.padSteerPad, gui.padCharPad, gui.padCenterPad };
	}

	public void UpdateMe(PlayerMove move) {
		//every finger to the shown pads; a hidden one has let go (GuiPad.OnDisable)
		foreach (GuiPad pad in pads) {
			if (pad.gameObject.activeInHierarchy) {
				for (int i = 0; i < Input.touchCount; i++) {
					pad.Track(Input.GetTouch(i));
				}
			}
		}
		move.MoveCharacter(gui.padCharPad.axis.x, gui.padCharPad.axis.y);
		//steer: 0 gyro, 1 buttons, 2 wheel
		float steer = Config.PadMode == 1 ? gui.padRightPad.Steer : Config.PadMode == 2 ? gui.padSteerPad.axis.x : 0f;
		move.MoveCar(gui.padLeftPad.Gas, gui.padLeftPad.Brake, steer, gui.padCenterPad.Held);
	}
}
