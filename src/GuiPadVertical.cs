using UnityEngine;

public class GuiPadVertical : GuiPad {

	//upper half gas, lower half brake
	public float Gas {
		get { return Held && axis.y >= 0 ? 1f : 0f; }
	}

	public float Brake {
		get { return Held && axis.y < 0 ? 1f : 0f; }
	}
}
