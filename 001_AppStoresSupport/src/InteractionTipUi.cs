using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class InteractionTipUi : MonoBehaviour
{
	[SerializeField]
	protected Text tipTextField;
	[SerializeField]
	protected Image icon;

	public virtual void Show(string tip, Sprite interactionIcon = null)
	{
		// An empty tip hides the panel, so an action that became inactive leaves no stale tip.
		if (StringUtilities.IsNullOrEmpty(tip))
		{
			Hide();
			return;
		}

		// Otherwise the sprite from an earlier call stays in place.
		if (GameManager.IsMobilePlatform && interactionIcon != null)
		{
			icon.sprite = interactionIcon;
		}

		tipTextField.text = tip;
		// The tip string doubles as the localisation term.
		tipTextField.GetComponent<Localize>().SetTerm(tip);

		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
