using UnityEngine;
using UnityEngine.SceneManagement;

public class RCC_ResetScene : MonoBehaviour {

	/// <summary>
	/// GetKeyUp fires once per release, so holding R reloads only once.
	/// </summary>
	void Update () {

		// If you want to reset the scene, just press R.
		if (Input.GetKeyUp(KeyCode.R))
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);

	}

}
