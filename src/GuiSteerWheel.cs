using UnityEngine;

//steer is axis.x, the offset from the centre
public class GuiSteerWheel : GuiPad {
}
