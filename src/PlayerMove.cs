using UnityEngine;

public class PlayerMove : MonoBehaviour {
	public void StartMe() { }
}
