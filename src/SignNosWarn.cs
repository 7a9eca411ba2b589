/*
 * Blinks a material white for 0.4 seconds, then yellow for 0.25, with each method invoking the
 * other, starting from Start.
 */
using UnityEngine;

public class SignNosWarn : MonoBehaviour {

	public Material mat;
	Color colorWarn = new Color(255/255f, 245/255f, 0/255f);
	
	void Start () {
		ChangeColorWhite();
	}
	
	
	void ChangeColorWhite()
	{
		mat.color = Color.white;
		Invoke("ChangeColorWarn", 0.4f);
	}
	
	
	void ChangeColorWarn()
	{
		mat.color = colorWarn;
		Invoke("ChangeColorWhite", 0.25f);
	}
}
