/*
 * Plain data holder of IDs, links, image and text strings; showString joins all eight fields with
 * " - " separators.
 */
using UnityEngine;

public class IASOne 
{
	public string ID;
	public string LinkAndroid;
	public string LinkIos;
	public string ImagePub;
	public string ImageIcon;

	public string txt1;
	public string txt2;
	public string txt3;
	
	public IASOne ()
	{
	
	}

	public string showString ()
	{
		return ID + " - " + LinkAndroid + " - " + LinkIos + " - " + ImagePub + " - " + ImageIcon + " - " + txt1 + " - " + txt2 + " - " + txt3;
	}
}
