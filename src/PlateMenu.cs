/*
 * License plate picker. An available plate is applied through Config.MyGarage.ChangePlate and its
 * index saved under "plate". A locked plate is only previewed and reveals the unlock and buy
 * buttons. Unlocking deducts CoinNeeded from Config.COINS, persists the coins and "iap-plate{ID}",
 * refreshes every row, then saves the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlateMenu : MonoBehaviour {

	public PlateOne[] allPlates;
	public GameObject UnlockBT;
	public GameObject BuyBT;
	public int SelectedPlate;

	void OnEnable ()
	{
		RefreshUI ();
	}

	void RefreshUI () 
	{
		foreach (PlateOne one in allPlates) {
			one.RefreshUI ();
		}

		UnlockBT.SetActive (false);
		BuyBT.SetActive (false);
	}

	public void OnClickPlate (int i)
	{
		SelectedPlate = i;
		Config.MyGarage.audioClic.Play ();
		if (allPlates [i].isAvailable ()) {
			UnlockBT.SetActive (false);
			BuyBT.SetActive (false);
			Config.MyGarage.ChangePlate (allPlates [SelectedPlate].ID);
			SavePlate ();
		}
		else {
			UnlockBT.SetActive (true);
			BuyBT.SetActive (true);
			// Locked plates are still shown on the car but not saved, and SelectedPlate keeps the
			// index that OnClickUnlockBT will charge for.
			Config.MyGarage.ChangePlate (allPlates [SelectedPlate].ID);
		}
	}

	public void OnClickUnlockBT ()
	{
		Config.MyGarage.audioClic.Play ();

		int price = allPlates[SelectedPlate].CoinNeeded;
		if (Config.COINS >= price) {
			Config.COINS -= price;
			Config.MyGarage.RefreshCoins ();
			PlayerPrefs.SetInt ("coins", Config.COINS);
			
			allPlates [SelectedPlate].RefreshUI ();
			PlayerPrefs.SetInt ("iap-plate" + allPlates [SelectedPlate].ID.ToString (), 1);
			PlayerPrefs.Save ();
			UnlockBT.SetActive (false);
			BuyBT.SetActive (false);

			RefreshUI ();
			SavePlate ();

			Config.MyGarage.showToast ("License plate unlocked !");
		}
		else {
			Config.MyGarage.showToast ("You have not enough Coins");
		}
	}

	void SavePlate ()
	{
		PlayerPrefs.SetInt ("plate", SelectedPlate);
		PlayerPrefs.Save ();
	}
}
