/*
 * Tire picker for the current garage car. Available tires are applied with SetNewTire(ID, true).
 * Locked tires are previewed with ChangeModelTire, and the unlock and buy buttons move to that
 * row's height. Unlocking takes CoinNeeded from Config.COINS, saves the coins and "iap-tire{ID}",
 * refreshes all rows and applies the tire with SetNewTire(ID, false). This menu writes no
 * selection key itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TireMenu : MonoBehaviour {

	public TireOne[] allTires;
	public GameObject UnlockBT;
	public GameObject BuyBT;
	public int SelectedTire;
	
	
	void OnEnable ()
	{
		RefreshUI ();
	}

	void RefreshUI () 
	{
		foreach (TireOne one in allTires) {
			one.RefreshUI ();
		}

		UnlockBT.SetActive (false);
		BuyBT.SetActive (false);
	}

	public void OnClickTire (int i)
	{
		SelectedTire = i;
		Config.MyGarage.audioClic.Play ();
		
		if (allTires[i].isAvailable ()) {
			UnlockBT.SetActive (false);
			BuyBT.SetActive (false);

			Config.MyGarage.currentCar.SetNewTire (allTires[SelectedTire].ID, true);
		}
		else {
			UnlockBT.SetActive (true);
			BuyBT.SetActive (true);
			// Only y is copied, so the buttons line up with the clicked row and keep their own x.
			Vector3 vect = UnlockBT.GetComponent<RectTransform> ().position;
			vect.y = allTires[i].GetComponent<RectTransform> ().position.y;
			UnlockBT.GetComponent<RectTransform> ().position = vect;

			vect = BuyBT.GetComponent<RectTransform> ().position;
			vect.y = allTires[i].GetComponent<RectTransform> ().position.y;
			BuyBT.GetComponent<RectTransform> ().position = vect;

			Config.MyGarage.currentCar.ChangeModelTire (allTires[i].ID);
		}
	}

	public void OnClickUnlockBT ()
	{
		Config.MyGarage.audioClic.Play ();

		int price = allTires[SelectedTire].CoinNeeded;
		if (Config.COINS >= price) {
			Config.COINS -= price;
			Config.MyGarage.RefreshCoins ();
			PlayerPrefs.SetInt ("coins", Config.COINS);
			
			allTires [SelectedTire].RefreshUI ();
			PlayerPrefs.SetInt ("iap-tire" + allTires [SelectedTire].ID.ToString (), 1);
			PlayerPrefs.Save ();
			UnlockBT.SetActive (false);
			BuyBT.SetActive (false);
			RefreshUI ();

			Config.MyGarage.currentCar.SetNewTire (allTires[SelectedTire].ID, false);
			Config.MyGarage.showToast ("Tire unlocked !");
		}
		else {
			Config.MyGarage.showToast ("You have not enough Coins");
		}
	}
}
