using UnityEngine;

public class InputClavier : MonoBehaviour {
	public void StartMe() { }
	public void UpdateMe(PlayerMove move) { }
}
