/*
 * Shows the cart's contents. SetupItems, which BuyableCart calls after each change, destroys the
 * old rows, creates one CheckoutItem per cart entry, writes the grand total and enables checkout
 * only when the cart has entries. Delete and checkout requests go to BuyableCart, which calls back
 * here to refresh the rows.
 */
using System.Collections.Generic;
using Shopify.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShoppingCartPanel : UiPanel
{
	[SerializeField]
	private GameObject			checkoutItemPrefab;

	[SerializeField]
	private	GameObject			checkoutItemsContainer;

	[SerializeField]
	private TextMeshProUGUI		total;

	[SerializeField]
	private Button				checkoutButton;

	private List<CheckoutItem>	checkoutItems			= new List<CheckoutItem> ();


	private void	Awake ()
	{
		// This runs before anything is added, so checkout starts disabled for an empty cart.
		// Reading BuyableCart.Instance here also creates the cart singleton.
		SetCheckoutButtonActivity ();
	}
	public void	SetupItems ()
	{
		ClearOldItems ();
		AddNewItems ();
		SetCheckoutButtonActivity ();
	}
	public void DeleteFromCart (BuyableVariant variant)
	{
		BuyableCart.Instance.DeleteItem (variant);
	}
	public void Checkout ()
    {
		BuyableCart.Instance.Checkout ();
    }
	private void	ClearOldItems ()
	{
		foreach (CheckoutItem item in checkoutItems)
			Destroy (item.gameObject);
		// The list is replaced right after the destroy calls, because those objects only disappear
		// at the end of the frame.
		checkoutItems = new List<CheckoutItem> ();
	}
	private void	AddNewItems ()
	{
		foreach (KeyValuePair<BuyableVariant, int> item in BuyableCart.Instance.Cart)
		{
			AddOneItem (item);
		}
		// For example, entries of 2 × 10 and 1 × 5.5 show "Grand Total: 25.5 SR".
		total.text = "Grand Total: " + BuyableCart.Instance.Total + " SR";
	}
    private void	AddOneItem (KeyValuePair<BuyableVariant, int> item)
    {
		CheckoutItem checkoutItem		= Instantiate (checkoutItemPrefab, checkoutItemsContainer.transform).GetComponent<CheckoutItem> ();
		checkoutItem.SetupCheckoutItem (item);
		checkoutItems.Add (checkoutItem);
	}
	private void SetCheckoutButtonActivity ()
	{
		if (BuyableCart.Instance.Cart.Count > 0)
			checkoutButton.interactable = true;
		else
			checkoutButton.interactable = false;
	}
}
