using UnityEngine;

public class ManageQuality : MonoBehaviour {

	//0 low, 0.5 normal, 1 high
	public float CurrentQuality;

	void Awake() {
		//apply saved quality
		SetQuality((Config.Quality + 1) / 2f);
	}

	public void SetQuality(float quality) {
		CurrentQuality = quality;
	}
}
