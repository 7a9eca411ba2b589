/*
 * Shows a message for 4 seconds. Awake registers the toast as Config.myToast and hides it,
 * showToast sets the text and shows it, and Update hides it when the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {

	float count = 0;
	Text toastText;

	void Awake () {
		toastText = GetComponentInChildren<Text>();
		Config.myToast = this;
		gameObject.SetActive(false);
		count = 0;
	}
	
	
	void Update () {
		if(count > 0)
		{
			count -= Time.deltaTime;
			if(count <= 0)
			{
				count = 0;
				gameObject.SetActive(false);
			}
		}
	}
	
	
	public void showToast(string msg)
	{
		count = 4;
		toastText.text = msg;
		gameObject.SetActive(true);
	}
	
}
