/*
 * Builds a colour from three RGB sliders and sends it to the garage painter whenever it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPickerBySliders : MonoBehaviour
{
	public Color color;
	public Slider redSlider;
	public Slider greenSlider;
	public Slider blueSlider;

	void Start ()
	{
		// Starting from the sliders' values keeps the first Update from resending an unchanged
		// colour.
		color = new Color (redSlider.value, greenSlider.value, blueSlider.value);
	}

	public void Update ()
	{
		Color c = new Color (redSlider.value, greenSlider.value, blueSlider.value);
		//a moved slider gives its colour to the brush
		if (c != color) {
			color = c;
			Config.MyGarage.myPainter.SetColorPick (color);
		}
	}

}
