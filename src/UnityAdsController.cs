/*
 * Holds only a GameID string, set under the APP ID header.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityAdsController : MonoBehaviour
{
	[Header ("APP ID")]
	public string GameID;
}
