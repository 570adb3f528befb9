/*
 * A component holding only a private UniversalMediaPlayer reference, with no methods.
 */
using UnityEngine;

public class VideoSlider : MonoBehaviour {

	private UniversalMediaPlayer _ump;
  
}
