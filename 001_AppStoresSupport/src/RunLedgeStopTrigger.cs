/*
 * Sets the ledge-stop flag on a player's Animator when it enters faster than 2.25, and clears it
 * on exit, alternating the stop style each time.
 */
using UnityEngine;

public class RunLedgeStopTrigger : MonoBehaviour
{
	private HashIDs hash;
	private Animator animator;

	public static int LedgeStopStyle = 0;

	void Start ()
	{
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			animator = other.GetComponent<Animator>();
			if(animator != null && animator.GetFloat(hash.SpeedFloat) > 2.25f && !animator.GetBool(hash.LedgeStopBool))
			{
				// Static, so shared by all instances: from 0 the first stop sets style 1, the next
				// 0.
				LedgeStopStyle = (LedgeStopStyle + 1) % 2;
				animator.SetFloat("LedgeStopStyle",(float)LedgeStopStyle);

				animator.SetBool(hash.LedgeStopBool, true);
			}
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
