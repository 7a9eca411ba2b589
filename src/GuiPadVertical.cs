using UnityEngine;

public class GuiPadVertical : GuiButton {
}
