using UnityEngine;

public class GuiPadHorizontale : GuiPad {

	//left half -1, right half 1
	public float Steer {
		get { return !Held ? 0f : axis.x < 0 ? -1f : 1f; }
	}
}
