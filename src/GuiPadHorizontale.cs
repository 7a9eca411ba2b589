using UnityEngine;

public class GuiPadHorizontale : GuiButton {
}
