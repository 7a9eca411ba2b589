/*
 * Shows one garage car's saved look and reports the character walking up to it. Start restores the
 * body texture and tire from saved data, and the tire choice is stored under a per-car key.
 * Entering the trigger hands this car to the garage, and leaving hands it null.
 */
using UnityEngine;
using System.IO;

public class CarInfoSmash : MonoBehaviour {

	[Header("CONFIG")]
	public int ID;
	public Transform Spawn;
	public int PriceToUnlock;
	public int TimeToUnlockDay;
	public int FinishedRunUnlock;
	public Material BodyTexture;
	public GameObject[] allTires;

	void Start() {
		//show saved paint and tire
		SetMainTexture();
		RestoreTire();
	}

	public void SetMainTexture() {
		string path = Application.persistentDataPath + "/car" + ID + ".jpg";
		if (File.Exists(path)) {
			//painted texture
			Texture2D tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(path));
			BodyTexture.mainTexture = tex;
		} else {
			int texture = Mathf.Clamp(PlayerPrefs.GetInt("car" + ID + "-texture", 0), 0, 4);
			// The preset textures are stored five per car in a row, so car 2 with texture 3 takes
			// index 13; clamping the saved choice to 0..4 keeps it inside that car's five.
			BodyTexture.mainTexture = Config.MyGarage.allBodyTextures[ID * 5 + texture];
		}
		int effect = PlayerPrefs.GetInt("car" + ID + "-render", 0);
		BodyTexture.SetTexture("_Cube", Config.MyGarage.textureEffects[effect]);
	}

	public void ChangeModelTire(int tire) {
		//show only this tire model
		for (int i = 0; i < allTires.Length; i++) {
			allTires[i].SetActive(i == tire);
		}
	}

	public void SetNewTire(int tire, bool fromList) {
		ChangeModelTire(tire);
		PlayerPrefs.SetInt("car" + ID + "-tire", tire);
		PlayerPrefs.Save();
	}

	public void RestoreTire() {
		ChangeModelTire(PlayerPrefs.GetInt("car" + ID + "-tire", 0));
	}

	void OnTriggerEnter(Collider other) {
		//character reach this car
		if (other.gameObject == Config.MyCharacterGO) {
			Config.MyGarage.InterractWithCar(this);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject == Config.MyCharacterGO) {
			Config.MyGarage.InterractWithCar(null);
		}
	}
}
