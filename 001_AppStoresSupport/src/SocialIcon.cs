/*
 * Opens the address given to SetURL when the attached Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SocialIcon: MonoBehaviour {
	string url;

	public void SetURL(string url) {
		this.url = url;
	}

	void Start() {
		// The address is read at click time, so SetURL works before or after Start.
		GetComponent<Button>().onClick.AddListener(() => {
			if (!StringUtilities.IsNullOrEmpty(url)) {
				Application.OpenURL(url);
			}
		});
	}
}
