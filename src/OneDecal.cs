/*
 * On click, selects decal ID in the PaintMenu on object PAINT.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneDecal : MonoBehaviour {

	public int ID;
	public Image imgDecal;
	
	public void OnClickDecal ()
	{
		GameObject.Find ("PAINT").GetComponent<PaintMenu> ().SetCurrentDecal (ID);
	}
}
