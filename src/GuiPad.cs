using UnityEngine;

public class GuiPad : GuiButton {
}
