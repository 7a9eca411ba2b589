using UnityEngine;

public class GuiPadXY : GuiPad {

	float size;

	public void StartMe(float size) {
		this.size = size;
		StartMe();
	}

	//full tilt at half the pad size
	protected override Vector2 Half() {
		return new Vector2(size / 2, size / 2);
	}
}
