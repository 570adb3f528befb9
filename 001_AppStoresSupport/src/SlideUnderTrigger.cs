/*
 * Flags a slide-under on a player facing along this trigger's axis, cycling three styles, and
 * clears the flag on exit.
 */
using UnityEngine;

public class SlideUnderTrigger : MonoBehaviour
{
	private HashIDs hash;
	private Animator animator;

	public static int slideStyle = 0;


	void Start ()
	{
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			animator = other.GetComponent<Animator>();
			// An absolute dot of 0.8 or more accepts facing within about 37 degrees of forward or
			// backward.
			if(0.8f <= Mathf.Abs(Vector3.Dot(other.transform.forward,transform.forward)) && Mathf.Abs(Vector3.Dot(other.transform.forward,transform.forward)) <= 1f
				&& animator != null && !animator.GetBool(hash.SlideUnderBool))
			{
				// Static counter shared by all instances: 1, 2, 0, 1...
				slideStyle = (slideStyle + 1) % 3;
				animator.SetFloat("SlideUnderStyle",(float)slideStyle);

				animator.SetBool(hash.SlideUnderBool,true);
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.tag == "Player" && other.GetComponent<Animator>() != null)
		{
			other.GetComponent<Animator>().SetBool(hash.SlideUnderBool, false);
		}
	}
}
