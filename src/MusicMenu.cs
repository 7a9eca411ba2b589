/*
 * Music selection screen. A MusicOne row that is available is applied at once. A locked row is
 * only previewed, and the unlock and buy buttons line up with it. Unlocking spends Config.COINS,
 * records the row under "iap-musiccar" plus its ID, then saves the choice. The current choice
 * lives in PlayerPrefs "musiccar" and is replayed whenever the menu is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicMenu : MonoBehaviour {

	public MusicOne[] allPlates;
	public AudioSource audioMusic;
	public GameObject UnlockBT;
	public GameObject BuyBT;
	public int SelectedPlate;
	
	
	void OnEnable ()
	{
		RefreshUI ();
		// Replays the stored choice, or 0 on first run.
		ChangeMusic (PlayerPrefs.GetInt ("musiccar", 0));
	}

	void RefreshUI () 
	{
		foreach (MusicOne one in allPlates) {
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

			ChangeMusic (allPlates [SelectedPlate].ID);
			SaveMusic ();
		}
		else {
			UnlockBT.SetActive (true);
			BuyBT.SetActive (true);
			// Copies only the row's y onto each button, so they sit beside the locked row and keep
			// their own x.
			Vector3 vect = UnlockBT.GetComponent<RectTransform> ().position;
			vect.y = allPlates [i].GetComponent<RectTransform> ().position.y;
			UnlockBT.GetComponent<RectTransform> ().position = vect;

			vect = BuyBT.GetComponent<RectTransform> ().position;
			vect.y = allPlates [i].GetComponent<RectTransform> ().position.y;
			BuyBT.GetComponent<RectTransform> ().position = vect;

			ChangeMusic (allPlates [SelectedPlate].ID);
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
			PlayerPrefs.SetInt ("iap-musiccar" + allPlates [SelectedPlate].ID.ToString (), 1);
			PlayerPrefs.Save ();
			UnlockBT.SetActive (false);
			BuyBT.SetActive (false);

			RefreshUI ();
			SaveMusic ();

			Config.MyGarage.showToast ("Music unlocked !");
		}
		else {
			Config.MyGarage.showToast ("You have not enough Coins");
		}
	}
	

	void SaveMusic ()
	{
		// Stores the row index SelectedPlate, which OnEnable reads back and passes to ChangeMusic.
		PlayerPrefs.SetInt ("musiccar", SelectedPlate);
		PlayerPrefs.Save ();
	}

	void ChangeMusic (int id)
	{
		// Values outside 0–5 are pinned, e.g. 9 becomes 5. Id 1 stops playback; any other id loads
		// clip "music/music{id}" from Resources and plays it.
		id = Mathf.Clamp (id, 0, 5);
		if (id != 1) {
			audioMusic.clip = Resources.Load ("music/music" + id.ToString()) as AudioClip;
			audioMusic.Play ();
		}
		else {
			audioMusic.Stop ();
		}
	}
}
