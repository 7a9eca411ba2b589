/*
 * A label that shows the time at a checkpoint and its gap to the best time, then destroys itself 3
 * s after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointTime : MonoBehaviour {

	public Text textTime;
	public Text textDelta;

	void Start() {
		Destroy(gameObject, 3f);
	}

	public void SetCurrentTime(float time) {
		textTime.text = Utils.FormatSeconds(time, 35);
	}

	public void SetDeltaTime(float delta) {
		//behind the best time in red, ahead in green
		if (delta >= 0) {
			textDelta.text = "+" + delta.ToString("F2");
			textDelta.color = Color.red;
		} else {
			// A delta of -1.234 shows as -1.23.
			textDelta.text = (-delta).ToString("-0.00");
			textDelta.color = Color.green;
		}
	}
}
