/*
 * Music row: it is available when free, bought (nonzero "iap-musiccar{ID}") or when
 * Config.UNLOCKALL is set. RefreshUI then hides the price and shows goAir, and does the reverse
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicOne : MonoBehaviour {

	public int ID;
	public int CoinNeeded;
	public GameObject goPrice;
	public GameObject goAir;
	public Text txtPrice;

	public void RefreshUI ()
	{
		if (isAvailable ()) {
			goPrice.SetActive (false);
			goAir.SetActive (true);
		}
		else {
			goPrice.SetActive (true);
			goAir.SetActive (false);
		}
			
		txtPrice.text = CoinNeeded.ToString ();
	}

	public bool isAvailable ()
	{
		if (CoinNeeded == 0 || PlayerPrefs.GetInt ("iap-musiccar" + ID.ToString (), 0) != 0 || Config.UNLOCKALL)
			return true;
		else
			return false;
	}
}
