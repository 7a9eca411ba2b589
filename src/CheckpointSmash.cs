/*
 * A race gate that, once armed by SetActive(true), reports the car passing it to the mission and
 * disarms itself; it also shows or hides its two object lists on request.
 */
using UnityEngine;

public class CheckpointSmash : MonoBehaviour {

	[Header("CONFIG")]
	public int CP;
	public Transform Spawn;
	public int MaxSpeed;
	public bool NoNos;
	public int Coins;
	public GameObject[] hideObjects;
	public GameObject[] hideObjectsPersistOneMoreCP;

	private bool isActive;

	public void SetActive(bool yes) {
		isActive = yes;
	}

	public void ActiveHideObject(bool yes) {
		foreach (GameObject go in hideObjects) {
			go.SetActive(yes);
		}
	}

	public void ActiveHideObjectPersistOneMoreCP(bool yes) {
		foreach (GameObject go in hideObjectsPersistOneMoreCP) {
			go.SetActive(yes);
		}
	}

	void OnTriggerEnter(Collider other) {
		//only the car passing the armed current gate
		if (isActive && other.gameObject.layer == 8 && Config.MySmash.CurrentCheck == this) {
			// Disarming before the report means a second contact with the same gate does not count
			// again.
			isActive = false;
			Config.MySmash.GetCheckpoint(this);
		}
	}
}
