/*
 * Sets the ledge-stop flag for a player entering at walking speed, above 0 and below 2.25, and
 * clears it when the player leaves.
 */
using UnityEngine;

public class WalkLedgeStopTrigger : MonoBehaviour
{
	private HashIDs hash;
	private Animator animator;

	void Start ()
	{
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Takes the animator of the Player that enters.
		if(other.tag == "Player")
		{
			animator = other.GetComponent<Animator>();
		}
		
		// Speeds above 2.25 belong to RunLedgeStopTrigger; exactly 2.25, or 0 for a standing
		// player, sets nothing.
		if(other.tag == "Player" && animator != null && 0f < animator.GetFloat(hash.SpeedFloat) && animator.GetFloat(hash.SpeedFloat) < 2.25f)
		{
			animator.SetBool(hash.LedgeStopBool, true);
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player" && other.GetComponent<Animator>() != null)
		{
			other.GetComponent<Animator>().SetBool(hash.LedgeStopBool, false);
		}
	}
}
