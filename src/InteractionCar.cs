using UnityEngine;

public class InteractionCar : MonoBehaviour {

	//where the character stands to get in
	public Collider interactionStartCollider;
}
