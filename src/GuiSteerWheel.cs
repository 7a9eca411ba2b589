using UnityEngine;

public class GuiSteerWheel : GuiButton {
}
