/*
 * Shows a confirmation box when its button is clicked and runs onLongClick only when the yes
 * button is pressed. While the box is open, any left mouse press closes it, unless the selected UI
 * object is this button, yes or no. A press with nothing selected also closes it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ConfirmClickButton : MonoBehaviour {

	public UnityEngine.Events.UnityEvent onLongClick;

	public GameObject goBox;
	public GameObject btYes;
	public GameObject btNo;

	private bool isClicking;

	public void OnClick(){
		isClicking  = true;
		goBox.SetActive (true);
	}

	/// <summary>
	/// Does not close the box itself; the listeners decide what follows.
	/// </summary>
	public void OnYes () {
		if (onLongClick != null) {
			onLongClick.Invoke ();
		}
	}

	public void OnNo () {
		Reset ();
	}


	void Awake(){
		Reset ();
	}

	void OnDisable(){
		Reset ();
	}

	void Update(){
		if (isClicking) {
			if (Input.GetMouseButtonDown (0)) {
				if (EventSystem.current.currentSelectedGameObject) {
					if(EventSystem.current.currentSelectedGameObject != gameObject && EventSystem.current.currentSelectedGameObject != btNo && EventSystem.current.currentSelectedGameObject != btYes) {
						Reset ();
					}
				} else {
					Reset ();
				}
			} 
		}
	}

	void Reset(){
		isClicking = false;
		goBox.SetActive (false);
	}
}
