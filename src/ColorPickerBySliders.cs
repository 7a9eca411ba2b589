using UnityEngine;
using UnityEngine.UI;

public class ColorPickerBySliders : MonoBehaviour
{
	public Color color;
	public Slider redSlider;
	public Slider greenSlider;
	public Slider blueSlider;

	public void Update ()
	{
		// Slider values are used directly as channels; alpha is 1.
		color = new Color (redSlider.value, greenSlider.value, blueSlider.value);
	}

}
