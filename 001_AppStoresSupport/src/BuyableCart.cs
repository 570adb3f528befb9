/*
 * Holds the cart in a lazily created singleton that survives scene loads, mapping each variant to
 * its quantity. Add and DeleteItem change that map and then rebuild the shopping cart panel.
 * Checkout copies every entry into a new Shopify cart for the current shop domain and opens the
 * web-view checkout, whose callbacks only log.
 */
using System.Collections.Generic;
using Shopify.Unity;
using UnityEngine;

public class BuyableCart : MonoBehaviour
{
	private static	BuyableCart			instance;
	private			Cart				shopifyCart;
	private			ShoppingCartPanel	shoppingCartPanel;
    
    public static BuyableCart Instance
    {
        get
        {
            if (instance == null)
			{
				// The first access creates a GameObject and marks it DontDestroyOnLoad, so one
				// cart persists across scenes.
				GameObject go = new GameObject ("BuyableCart");
				instance = go.AddComponent<BuyableCart> ();
				DontDestroyOnLoad (go);
            }
            return instance;
        }
    }
	/// <summary>
	/// Emptied by ResetCart, which ShopifyInit.Init runs on a shop domain change.
	/// </summary>
	public Dictionary<BuyableVariant, int> Cart { get; set; } = new Dictionary<BuyableVariant, int> ();
	public decimal Total
	{
		get
		{
			// The total is the sum of price times quantity: 2 × 10 plus 1 × 5.5 gives 25.5, and an
			// empty cart gives 0.
			decimal	total = new decimal (0);
			foreach (KeyValuePair<BuyableVariant, int> item in Cart)
				total += item.Key.Price * item.Value;
			return total;
		}
	}

	public void	Add (BuyableVariant variant, int amount)
	{
		// A repeated variant has its amount overwritten, not summed, so adding 3 and then 2 leaves
		// 2. Keys match by reference because BuyableVariant has no equality override.
		if (!Cart.ContainsKey (variant))
			Cart.Add (variant, amount);
		else
			Cart[variant] = amount;
		OnCartItemsChanged ();
	}
	public void	DeleteItem (BuyableVariant variant)
	{
		Cart.Remove (variant);
		OnCartItemsChanged ();
	}
	public void	Checkout ()
	{
		CreateShopifyCart ();
		ShopifyWebCheckout ();
	}
	public void	ResetCart ()
	{
		Cart = new Dictionary<BuyableVariant, int> ();
	}

	private void	OnCartItemsChanged ()
	{
		// The panel is looked up once and then cached.
		if (shoppingCartPanel == null)
			shoppingCartPanel = UIManager.Instance.GetPanel<ShoppingCartPanel> ();
		shoppingCartPanel.SetupItems ();
	}
	private void	CreateShopifyCart ()
	{
		// A fresh Shopify cart is built on each checkout. The shop domain is null until
		// ShopifyInit.Init has accepted one.
		shopifyCart = ShopifyBuy.Client (ShopifyInit.Instance.GetCurrentShopDomain ()).Cart (null);
		foreach (KeyValuePair<BuyableVariant, int> item in Cart)
			shopifyCart.LineItems.AddOrUpdate (item.Key.ShopifyVariant, item.Value, null);
	}
	private void	ShopifyWebCheckout ()
	{
		shopifyCart.CheckoutWithWebView (delegate
		{
			/* User finished checkout */
			Debug.Log ("User finished purchase/checkout!");
		},
		delegate
		{
			/* User intentionally cancelled out of webview checkout */
			Debug.Log ("User cancelled out of the web checkout.");
		},
		delegate(Shopify.Unity.ShopifyError e)
		{
			/* Errors from the request */
			Debug.Log ("Something bad happened - Error: " + e);
		});
	}
}
