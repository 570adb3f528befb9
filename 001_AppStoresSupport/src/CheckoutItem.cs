/*
 * Draws one shopping cart row: unit price, line total, quantity, title and icon for a cart entry.
 * Its delete button asks the cart panel to remove that variant.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CheckoutItem : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI		totalPrice;

	[SerializeField]
	private TextMeshProUGUI		price;

	[SerializeField]
	private TextMeshProUGUI		quantity;

	[SerializeField]
	private TextMeshProUGUI		title;

	[SerializeField]
	private Button				deleteButton;

	[SerializeField]
	private Image				icon;

	private	BuyableVariant		buyableVariant;
	private ShoppingCartPanel	shoppingCartPanel;


	private void	Start ()
	{
		// The panel is found under the "MainMenu" object with inactive children included, so the
		// lookup still succeeds while the panel is hidden.
		shoppingCartPanel		= GameObject.Find ("MainMenu").GetComponentInChildren <ShoppingCartPanel> (true);
		SetupDeleteListener ();
	}
	private void	SetupDeleteListener ()
	{
		// The delegate reads buyableVariant at click time, so it does not matter whether
		// SetupCheckoutItem runs before or after Start.
		deleteButton.onClick.AddListener (delegate
		{
			shoppingCartPanel.DeleteFromCart (buyableVariant);
		});
	}
	public void	SetupCheckoutItem (KeyValuePair<BuyableVariant, int> item)
	{
		buyableVariant			= item.Key;
		price.text				= item.Key.Price + " SR";
		// For example, a price of 4.5 with quantity 3 shows "13.5 SR".
		totalPrice.text			= (item.Key.Price * item.Value) + " SR";
		quantity.text			= item.Value + string.Empty;
		title.text				= item.Key.BuyableProduct.Title;
		icon.sprite				= item.Key.Image;
		// The variant title is appended only when the product has several variants, for example
		// "Shirt (Red)".
		if (item.Key.BuyableProduct.Variants.Count > 1)
			title.text += " (" + item.Key.Title + ")";
	}
}
