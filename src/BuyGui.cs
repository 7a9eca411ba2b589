/*
 * A shop panel: each product button plays the click sound and starts a purchase by id.
 * ProcessPurchase grants the matching reward in Config, saves it to PlayerPrefs, plays the buy
 * sound and thanks the player, while OnPurchaseFailed shows the reason.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class BuyGui : MonoBehaviour, IStoreListener {

	public Text textMessage;
	public AudioSource audioBuy;

	public void showBuy() {
		textMessage.text = "";
	}

	//product : respawn10, unlimitedrespawn, noads, unlockall
	public void OnClickBuy(string product) {
		Config.MyAudioClic.Play();
		UnityPurchasing.InitiatePurchase(this, product);
	}

	public void ProcessPurchase(Product product) {
		// An unknown id grants nothing, but the save, the sound and the thanks still run.
		if (product.id == "respawn10") {
			Config.STARS += 10;
			PlayerPrefs.SetInt("stars", Config.STARS);
		} else if (product.id == "unlimitedrespawn") {
			Config.UNLIMITEDRESPAWN = true;
			PlayerPrefs.SetInt("unlimitedrespawn", 1);
		} else if (product.id == "noads") {
			Config.NOADS = true;
			PlayerPrefs.SetInt("noads", 1);
		} else if (product.id == "unlockall") {
			Config.UNLOCKALL = true;
			PlayerPrefs.SetInt("unlockall", 1);
		}
		PlayerPrefs.Save();
		audioBuy.Play();
		textMessage.text = "Thank you for your purchase !";
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		textMessage.text = "Purchase failed : " + reason;
	}
}
