/*
 * Keeps the quantity chosen in the buy panel and mirrors it into the TextMeshPro text on the same
 * object. Start and ResetQuantity set it to 1, and Decrease stops at 1.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuantityValue : MonoBehaviour
{
	private TextMeshProUGUI    quantityText;

	public int		Quantity						{ get; private set; }

	void	Start ()
	{
		quantityText			= GetComponent<TextMeshProUGUI> ();
		ResetQuantity ();
	}
	public void Increase ()
	{
		Quantity++;
		UpdateUI ();
	}
	public void Decrease ()
	{
		if (Quantity != 1)
		{
			Quantity--;
			UpdateUI ();
		}
	}
	public void ResetQuantity ()
	{
		Quantity				= 1;
		UpdateUI ();
	}
	private void UpdateUI ()
	{
		// ResetQuantity can be called, for example by BuyPanel.AfterClose, before Start has run,
		// so the text component is also fetched here.
		if (quantityText == null)
			quantityText		= GetComponent<TextMeshProUGUI> ();
		quantityText.text		= Quantity + string.Empty;
	}
}
