/*
 * Opens a door once, when an object on layer 8 or 12 enters this trigger. It fires the door and
 * lever animations and sounds, then deactivates its own object.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour 
{	
	public Animator animLever;
	public Animator animDoor;
	public AudioSource audioLever;
	public AudioSource audioDoor;
	
	private bool isOpen;
	
	void OnTriggerEnter (Collider other)
	{
		if(isOpen)
		{
			return;
		}
		
		if (other.gameObject.layer == 8 || other.gameObject.layer == 12) 
		{
			isOpen = true;
			SetOpenDoor();
		}
	}
	
	
	void SetOpenDoor()
	{
		//openDoor						
		animDoor.SetTrigger("Active");
		animLever.SetTrigger("Active");
		audioLever.Play();
		audioDoor.Play();
		
		gameObject.SetActive(false);
	}
	
}
