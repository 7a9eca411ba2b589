using UnityEngine;

public class CharacterMenu : MonoBehaviour {

	public Animator animDoor;
	public AudioSource audioDoor;
	public int SelectedCharacter;

	void OnEnable() {
		SelectedCharacter = PlayerPrefs.GetInt("char-id", 0);
	}

	public void OnClickCharacter(int id) {
		Config.MyAudioClic.Play();
		SelectedCharacter = Mathf.Clamp(id, 0, 4);
	}

	public void SetNewCharacter() {
		PlayerPrefs.SetInt("char-id", SelectedCharacter);
		PlayerPrefs.Save();
	}
}
