/*
 * Holds a sort method chosen in the inspector for SortByMenu's toggle handlers.
 */
using UnityEngine;

public class SortingOption : MonoBehaviour
{
	public SortMethod SortMethod
	{
		get { return sortMethod; }
	}

	[SerializeField]
	private SortMethod sortMethod;
}
