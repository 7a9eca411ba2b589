/*
 * Plate row: its picture comes from Config.MyGarage.texturePlates[ID] at Start, so MyGarage must
 * be set by then. It counts as available when free, bought via "iap-plate{ID}" or with UNLOCKALL,
 * and RefreshUI shows the price badge only otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlateOne : MonoBehaviour {

	public int ID;
	public int CoinNeeded;
	public GameObject goPrice;
	public Text txtPrice;
	public Image imagePlate;

	void Start ()
	{
		imagePlate.sprite = CreateSpriteFromTexture (Config.MyGarage.texturePlates [ID]);
	}

	public void RefreshUI ()
	{
		if (isAvailable ()) {
			goPrice.SetActive (false);
		}
		else {
			goPrice.SetActive (true);
		}
			
		txtPrice.text = CoinNeeded.ToString ();
	}

	public bool isAvailable ()
	{
		if (CoinNeeded == 0 || PlayerPrefs.GetInt ("iap-plate" + ID.ToString (), 0) != 0 || Config.UNLOCKALL)
			return true;
		else
			return false;
	}

	private Sprite CreateSpriteFromTexture (Texture tex)
	{
		return Sprite.Create ((Texture2D) tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f), 100);
	}
}
