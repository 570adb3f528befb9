/*
 * Wraps one Shopify variant together with a sprite and its parent product. The title and price are
 * copied once at construction and stay read-only, and the instance serves as the cart's dictionary
 * key.
 */
using Shopify.Unity;
using UnityEngine;

public class BuyableVariant
{
	public BuyableVariant (BuyableProduct product, ProductVariant variant, Sprite image)
	{
		ShopifyVariant	= variant;
		Title			= variant.title ();
		Price			= variant.price ();
		Image			= image;
		BuyableProduct	= product;
	}
	public decimal						Price						{ get; private set; }
	public Sprite						Image						{ get; private set; }
	public string						Title						{ get; private set; }
	public ProductVariant				ShopifyVariant				{ get; private set; }
	public BuyableProduct				BuyableProduct				{ get; private set; }
}
