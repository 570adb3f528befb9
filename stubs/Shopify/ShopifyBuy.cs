// Stand-in for the Shopify SDK for Unity (ShopifyBuy, its client, products, variants, images and
// the cart). Products come from a catalogue per shop domain that the example or a test fills with
// ShopifyBuy.AddProduct. Callbacks are invoked synchronously, on the caller's thread.
// CheckoutWithWebView always answers "cancelled" (unpaid): only a test's own call may set
// ShopifyBuy.TestCheckoutPaid, after which a checkout answers "paid" (success).
using System;
using System.Collections.Generic;
using System.Linq;
using Shopify.Unity.GraphQL;
using Shopify.Unity.SDK;
using UnityEngine;

namespace Shopify.Unity
{
    public static class ShopifyBuy
    {
        static readonly Dictionary<string, List<Product>> catalogue = new Dictionary<string, List<Product>>();
        static readonly Dictionary<string, ShopifyClient> clients = new Dictionary<string, ShopifyClient>();
        /// <summary>Set only by tests: makes checkouts answer paid.</summary>
        internal static bool TestCheckoutPaid;

        /// <summary>Adds a product to a shop's catalogue (Product.Id as the client asks for it:
        /// the Base64 of "gid://shopify/Product/&lt;number&gt;").</summary>
        public static void AddProduct(string shopDomain, Product product)
        {
            if (!catalogue.TryGetValue(shopDomain, out var list)) catalogue[shopDomain] = list = new List<Product>();
            list.Add(product);
        }

        internal static List<Product> Products(string shopDomain) => catalogue.TryGetValue(shopDomain, out var l) ? l : new List<Product>();

        public static void Init(string accessToken, string shopDomain) => clients[shopDomain] = new ShopifyClient(shopDomain);

        /// <summary>The client of a domain given to Init; null otherwise.</summary>
        public static ShopifyClient Client(string shopDomain)
            => shopDomain != null && clients.TryGetValue(shopDomain, out var c) ? c : null;
    }

    public class ShopifyError
    {
        public string Description { get; }
        internal ShopifyError(string description) { Description = description; }
        public override string ToString() => Description;
    }

    public class Image
    {
        public string Src;
        public Image(string src) { Src = src; }
        public string transformedSrc() => Src;
    }

    public class ProductVariant
    {
        public string Id, Title;
        public decimal Price;
        public bool AvailableForSale = true;
        public Image Image;
        public string title() => Title;
        public decimal price() => Price;
        public bool availableForSale() => AvailableForSale;
        public Image image() => Image;
    }

    public class Product
    {
        public string Id, Title, DescriptionHtml, Vendor, ProductType;
        public List<string> Tags = new List<string>();
        public List<Image> Images = new List<Image>();
        public List<ProductVariant> Variants = new List<ProductVariant>();
        public string title() => Title;
        public string descriptionHtml() => DescriptionHtml;
        public string vendor() => Vendor;
        public string productType() => ProductType;
        public List<string> tags() => Tags;
        /// <summary>The transform (a size such as "compact") does not change the images' URLs.</summary>
        public List<Image> images(string transform) => Images;
        public List<ProductVariant> variants() => Variants;
    }

    public class Cart
    {
        public CartLineItems LineItems { get; } = new CartLineItems();

        public void CheckoutWithWebView(Action success, Action cancelled, Action<ShopifyError> failure)
        {
            bool paid = ShopifyBuy.TestCheckoutPaid;
            Debug.Log("Shopify checkout: " + LineItems.Lines.Values.Sum(l => l.quantity) + " item(s), total "
                + LineItems.Lines.Values.Sum(l => l.variant.Price * l.quantity) + (paid ? ": paid" : ": not paid (cancelled)"));
            if (paid) success(); else cancelled();
        }
    }
}

namespace Shopify.Unity.SDK
{
    public class ShopifyClient
    {
        readonly string shopDomain;
        internal ShopifyClient(string shopDomain) { this.shopDomain = shopDomain; }

        /// <summary>The catalogue's products with the given ids, in that order (all without ids).</summary>
        public void products(ProductsHandler callback, params string[] productIds)
        {
            var all = ShopifyBuy.Products(shopDomain);
            callback(productIds.Length == 0 ? all.ToList()
                : productIds.Select(id => all.FirstOrDefault(p => p.Id == id)).Where(p => p != null).ToList(), null);
        }

        public Cart Cart(string cartId) => new Cart();
    }

    public class CartLineItems
    {
        internal readonly Dictionary<string, (ProductVariant variant, long quantity)> Lines = new Dictionary<string, (ProductVariant, long)>();

        public void AddOrUpdate(ProductVariant variant, long quantity, Dictionary<string, string> customAttributes = null)
            => Lines[variant.Id] = (variant, quantity);
    }
}

namespace Shopify.Unity.GraphQL
{
    public delegate void ProductsHandler(List<Product> products, ShopifyError error);
}
