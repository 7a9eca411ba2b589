/*
 * A trigger pickup: when an object on layer 8 enters, it gives nos or bonus time through
 * Config.MySmash, then hides itself.
 */
using UnityEngine;

public class BonusSmash : MonoBehaviour {

	//true: refill nos, false: bonus time
	public bool Nos;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 8) {
			if (Nos) {
				Config.MySmash.GetBonusNos();
			} else {
				Config.MySmash.GetBonusTime();
			}
			gameObject.SetActive(false);
		}
	}
}
