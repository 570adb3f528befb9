/*
 * Holds one product's title, description, vendor, type, tags, cover texture, Shopify product and
 * variants. The variant list starts empty and is filled elsewhere, while BuyPanel waits for it to
 * reach the expected count.
 */
using System.Collections.Generic;
using Shopify.Unity;
using UnityEngine;

public class BuyableProduct : MonoBehaviour
{
	public BuyableProduct ()
	{
		Variants	= new List<BuyableVariant> ();
	}
	public List<BuyableVariant> Variants		{ get; set; }
	public string Title							{ get; set; }
	public string Description					{ get; set; }
	public string Vendor						{ get; set; }
	public string ProductType					{ get; set; }
	public List<string> Tags					{ get; set; }
	public Texture CoverPhoto					{ get; set; }
	public Product ShopifyProduct				{ get; set; }
}
