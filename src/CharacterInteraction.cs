using UnityEngine;

public class CharacterInteraction : MonoBehaviour {

	//get in the car as soon as controls are shown
	public bool ForceGetInCar;
}
