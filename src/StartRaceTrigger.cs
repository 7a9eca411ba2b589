/*
 * Starts the race when an object on layer 8 or 12 enters while Config.MissionStep is 0.
 */
using UnityEngine;

public class StartRaceTrigger : MonoBehaviour {

	
	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 8 || check.gameObject.layer == 12) 
		{
			if(Config.MissionStep == 0)
			{
				Config.MySmash.StartRace();
			}
		}
	}
	
}
