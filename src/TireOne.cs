/*
 * Tire row: it is available when free, marked bought under "iap-tire{ID}", or when UNLOCKALL is
 * set. RefreshUI shows the price badge only when the tire is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TireOne : MonoBehaviour {

	public int ID;
	public int CoinNeeded;
	public GameObject goPrice;
	public Text txtPrice;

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
		if (CoinNeeded == 0 || PlayerPrefs.GetInt ("iap-tire" + ID.ToString (), 0) != 0 || Config.UNLOCKALL)
			return true;
		else
			return false;
	}
}
