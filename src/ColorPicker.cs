/*
 * Picks a colour from the image under the mouse and passes it to the paint menu. Pointer-down sets
 * isSelecting and samples once, and pointer-up clears the flag. Sampling takes the mouse offset
 * from the image centre (the transform position is taken as the lower-left corner), keeps it
 * inside a circle, moves the marker there, and then turns the offset into texture pixel
 * coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour
{
	public bool isSelecting;
	public GameObject pickerObj;
	public PaintMenu myPaintMenu;


	Image imgColorPick;
	
	RectTransform thisRect;
	Canvas myCanvas;
	Vector3 sizeColorPickBigDIV2 = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
		imgColorPick = GetComponent<Image> ();
		thisRect = GetComponent<RectTransform> ();
		myCanvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
	}

	public void OnClickDown ()
	{
		isSelecting = true;
		OnGetColor ();
	}

	public void OnClickUp ()
	{
		isSelecting = false;
	}

	
	public void OnGetColor ()
	{

		// Half the width in screen pixels, used as the circle's radius for both axes.
		sizeColorPickBigDIV2.x = sizeColorPickBigDIV2.y = thisRect.sizeDelta.x * myCanvas.scaleFactor / 2f;

		Vector3 posPick = new Vector3 (Input.mousePosition.x - transform.position.x - sizeColorPickBigDIV2.x,
			                             Input.mousePosition.y - transform.position.y - sizeColorPickBigDIV2.x,
			                             0);

		if (posPick.sqrMagnitude > sizeColorPickBigDIV2.x*sizeColorPickBigDIV2.x) {

			// Pulls the offset to 98% of the radius, so the marker stays just inside the edge.
			posPick = posPick.normalized * sizeColorPickBigDIV2.x * 0.98f;

		}

		pickerObj.transform.position =  transform.position + sizeColorPickBigDIV2 + posPick ;

		posPick.x = posPick.x / sizeColorPickBigDIV2.x;
		posPick.y = posPick.y / sizeColorPickBigDIV2.x;

		// Maps -1..1 to 0..1; for example, the centre offset 0 gives 0.5, which samples pixel 140.
		posPick.x = (posPick.x + 1) / 2;
		posPick.y = (posPick.y + 1) / 2;


		myPaintMenu.SetColorPick (imgColorPick.sprite.texture.GetPixel (Mathf.RoundToInt (posPick.x * 280), Mathf.RoundToInt (posPick.y * 280)));
	}
}
