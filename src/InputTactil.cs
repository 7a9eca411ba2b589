using UnityEngine;

public class InputTactil : MonoBehaviour {
	public void StartMe() { }
	public void UpdateMe(PlayerMove move) { }
}
