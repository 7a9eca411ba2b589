/*
 * Starts touch input on Android or keyboard input elsewhere, plus the player mover, then hides the
 * shared controls for one second at step 7. Afterwards it shows them, sets step 5, and each frame
 * passes the mover to the chosen input handler while the controls stay active.
 */
using UnityEngine;

public class GarageInput : MonoBehaviour
{
	InputClavier inClavier;
	InputTactil inTactil;

	PlayerMove playerMove;

	/// <summary>
	/// Seconds left in the startup pause; Start sets 1, and zero or below lets input run.
	/// </summary>
	float wait2sec;

	// Use this for initialization
	void Start ()
	{

		if (Application.platform == RuntimePlatform.Android)
		{
			inTactil = (InputTactil)gameObject.GetComponent (typeof(InputTactil));
			inTactil.StartMe();
		}
		else
		{
			inClavier = (InputClavier)gameObject.GetComponent (typeof(InputClavier));
			inClavier.StartMe();
		}
		
		playerMove = (PlayerMove)gameObject.GetComponent (typeof(PlayerMove));
		playerMove.StartMe ();

		Config.Step = 7;
		Config.AllControl.SetActive (false);
		wait2sec = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (wait2sec > 0f)
		{
			wait2sec -= Time.deltaTime;

			// Fires once, on the frame the countdown crosses zero.
			if (wait2sec <= 0f)
			{
				Config.AllControl.SetActive (true);
				Config.Step = 5;
			}
		}
		else
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Config.AllControl.activeSelf)
				{
					inTactil.UpdateMe (playerMove);
				}
			}
			else
			{
				if (Config.AllControl.activeSelf)
				{
					inClavier.UpdateMe (playerMove);
				}
			}
		}

	}
}
