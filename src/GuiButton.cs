/*
 * Tracks one touch on a screen rectangle and records a status code and which half of the rectangle
 * was touched. The rectangle is the GUITexture pixel inset, offset by the object's viewport
 * position times the screen size. StartMe must run before UpdateMe, which is fed each touch and
 * follows only the finger that began inside the zone.
 */
using UnityEngine;

public class GuiButton : MonoBehaviour {

	GUITexture myGui;

	public Rect touchZone;    
	public int status;
    
	public bool left;
	public bool up;

	int lastFingerId = -1;

	bool isActive=true;

	public void StartMe() {
        isActive = true;
        myGui = (GUITexture)GetComponent(typeof(GUITexture));
        touchZone = myGui.pixelInset;
        touchZone.x += transform.position.x * Screen.width;
        touchZone.y += transform.position.y * Screen.height;
    }

	public void ResetButton() {
        lastFingerId = -1;
        status = 0;

    }

    public void UpdateMe(Touch touch) {

		if (!isActive) {
			return;
		}

		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
        {
			status = 1;
			lastFingerId = touch.fingerId;

			// Halves are measured from the zone's midpoint; touch y counts up from the screen
			// bottom, so up is true for the lower half.
			if (touch.position.x - touchZone.x < touchZone.width / 2) {
                left = true;
            } else {
                left = false;
            }
			
			if (touch.position.y -touchZone.y < touchZone.height / 2) {
                up = true;
            } else {
                up = false;
            }
        }
		else

        if (lastFingerId == touch.fingerId) {
            
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				status = 2;
			} else {
				// Ended or Canceled for the tracked finger gives 5; lastFingerId is kept until
				// ResetButton clears it.
				status = 5;
            }

        }
        else
        {
            return;
        }

    }
	public void setActive(bool b) {
        isActive = b;
        if (!b) {
            ResetButton();
        }
    }

}
