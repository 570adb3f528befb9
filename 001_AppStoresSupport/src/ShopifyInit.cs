/*
 * Keeps the current shop domain in a lazily created singleton that survives scene loads. Init sets
 * up the Shopify client only when it receives a non-empty token and a domain different from the
 * stored one, and each domain change also resets the cart.
 */
using Shopify.Unity;
using UnityEngine;

public class ShopifyInit : MonoBehaviour
{
	private static ShopifyInit	instance;
	private string				shopDomain				= string.Empty;

	public static ShopifyInit Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject ("ShopifyInit");
				instance = go.AddComponent<ShopifyInit> ();
				DontDestroyOnLoad (go);
			}
			return instance;
		}
	}
	public void	Init (string accessToken, string shopDomain)
	{
		// An empty token or domain is ignored, so the previous shop stays active.
		if (StringUtilities.IsNullOrEmpty (accessToken) || StringUtilities.IsNullOrEmpty (shopDomain))
			return ;
		// Calling Init again with the same domain does nothing, so the cart keeps its items.
		if (this.shopDomain != shopDomain)
		{
			this.shopDomain = shopDomain;
			ShopifyBuy.Init (accessToken, shopDomain);
			BuyableCart.Instance.ResetCart ();
		}
	}
	public string	GetCurrentShopDomain ()
	{
		// Before the first accepted Init this returns null rather than an empty string.
		if (StringUtilities.IsNullOrEmpty (shopDomain))
			return null;
		return shopDomain;
	}
}
