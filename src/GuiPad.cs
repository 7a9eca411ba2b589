using UnityEngine;

public class GuiPad : GuiButton {

	//finger offset from the centre, -1..1
	public Vector2 axis;
	int finger = -1;

	public bool Held {
		get { return status == 1 || status == 2; }
	}

	//half the zone, the offset giving 1
	protected virtual Vector2 Half() {
		return new Vector2(touchZone.width / 2, touchZone.height / 2);
	}

	public void Track(Touch t) {
		UpdateMe(t);
		if (status == 1 && t.phase == TouchPhase.Began && touchZone.Contains(t.position)) {
			finger = t.fingerId;
		}
		if (t.fingerId != finger) {
			return;
		}
		if (!Held) {
			Release();
			return;
		}
		Vector2 d = t.position - touchZone.center;
		Vector2 h = Half();
		axis = new Vector2(Mathf.Clamp(d.x / h.x, -1f, 1f), Mathf.Clamp(d.y / h.y, -1f, 1f));
	}

	//controls hidden: the pad lets its finger go, as GuiButton.setActive(false) does
	void OnDisable() {
		Release();
	}

	//finger lifted, back to 0
	public void Release() {
		ResetButton();
		finger = -1;
		axis = Vector2.zero;
	}
}
