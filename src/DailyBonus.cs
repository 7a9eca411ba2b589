/*
 * Grants BonusCoins once per UTC day: the date of the last grant is saved as yyyy-MM-dd, and any
 * other date adds the coins, saves them, refreshes the garage and shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonus : MonoBehaviour {

	public int BonusCoins = 100;
	public Text textBonus;

	public void HaveToShowDailyBonus() {
		//one bonus a day
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString("dailybonus", "") == today) {
			return;
		}
		PlayerPrefs.SetString("dailybonus", today);
		Config.COINS += BonusCoins;
		PlayerPrefs.SetInt("coins", Config.COINS);
		PlayerPrefs.Save();
		Config.MyGarage.RefreshCoins();
		textBonus.text = "DAILY BONUS\n+" + BonusCoins + " Coins";
		gameObject.SetActive(true);
	}

	public void OnClickClose() {
		Config.MyAudioClic.Play();
		gameObject.SetActive(false);
	}
}
