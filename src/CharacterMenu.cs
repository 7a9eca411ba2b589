/*
 * Keeps the character picked in the chooser and saves it as char-id; OnEnable loads the saved one,
 * and each click clamps the pick to 0..4.
 */
using UnityEngine;

public class CharacterMenu : MonoBehaviour {

	public Animator animDoor;
	public AudioSource audioDoor;
	//-1 until the chooser opens: nothing to save
	public int SelectedCharacter = -1;

	void OnEnable() {
		SelectedCharacter = PlayerPrefs.GetInt("char-id", 0);
	}

	public void OnClickCharacter(int id) {
		Config.MyAudioClic.Play();
		SelectedCharacter = Mathf.Clamp(id, 0, 4);
	}

	public void SetNewCharacter() {
		if (SelectedCharacter < 0) {
			return;
		}
		PlayerPrefs.SetInt("char-id", SelectedCharacter);
		PlayerPrefs.Save();
	}
}
