using UnityEngine;

public class AudioClic : MonoBehaviour {

	void Awake() {
		//click sound of every menu
		Config.MyAudioClic = GetComponent<AudioSource>();
	}
}
