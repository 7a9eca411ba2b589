using UnityEngine;

public class GuiPadXY : GuiButton {
	public void StartMe(float size) { StartMe(); }
}
