/*
 * Ties a scene object to a Shopify product by its ID. On Start it fetches the product through the
 * Shopify SDK client, paints the cover image onto the mesh, fills a BuyableProduct with text and
 * variant data, and registers a Buy interaction. Buy stays unavailable until the cover texture has
 * downloaded. It then opens the BuyPanel, and the variant images for it are downloaded on the
 * first purchase attempt. The product ID is saved through a small JSON data model and can be
 * edited in the entity panel when Shopify use is allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Shopify;
using Shopify.Unity;

using Shopify.Unity.SDK;
using System.Text;
using System;
using System.Linq;
using Shopify.Unity.GraphQL;
using Firebase.Database;

public class Buyable : MonoBehaviour, IEditable, ISaveable, IInteractable
{
    [SerializeField] bool isEmissionMateiral = true;
    [SerializeField] string productID = default;

    [SerializeField] int _editPanelOrder = 1;
    public bool IsActive = true;

    [SerializeField] int imageMaterialIndex = default; //material index for applying image

    BuyPanel buyPanel;
    Product product = default; //local Shopify products
    BuyableProduct buyableProduct;

    [SerializeField] MeshRenderer meshRenderer;
    Texture2D texture2d;

    bool isBeingDestroyed = default;
    int variantsNum = default;

    bool hasInteractionTipTextChanged = default;

    List<ProductVariant> variants;
    Interaction buyInteraction;

    public string ProductID {
        get { return productID; }
    }

    /// <summary>
    /// Persists only the product ID; JsonUtility writes the private field because it is marked
    /// SerializeField.
    /// </summary>
    [Serializable]
    class BuyableDataModel : DataModel
    {
        [SerializeField] string _productID;

        public BuyableDataModel(Buyable buyable)
        {
            _productID = buyable.productID;
        }

        public void LoadFromDataModel(Buyable buyable)
        {
            buyable.productID = _productID;
        }
    }

    #region IEditable

    List<EntityField> _fields = new List<EntityField>();

    public int GetOrder { get => _editPanelOrder; }

    public Interaction GetInteraction1 { get => null; }
    public Interaction GetInteraction2 { get => null;}
    public Interaction GetInteraction3 { get => buyInteraction;}

    public bool Interact1Check() => false;
    public bool Interact2Check() => false;
    /// <summary>
    /// Buy is offered only once the cover has loaded (IsActive), outside author mode, and with a
    /// product ID set.
    /// </summary>
    public bool Interact3Check() => IsActive && !GameManager.IsAuthorMode && !StringUtilities.IsNullOrEmpty(productID);

    #endregion

    #region Interactables

    public void BuyInteraction()
    {
        print("buying...");
        if (IsCoverLoaded())
        {
            // The panel gets the count of variants for sale up front; those variants are added on the
            // first Buy as their images download.
            buyPanel.Open(buyableProduct, variantsNum);
            // Variants grows only as each image download finishes, so this check skips the reload
            // once any entry exists.
            if (buyableProduct.Variants.Count == 0) LoadVariants();
        }
    }

    /// <summary>
    /// Readiness is the IsActive flag, which CreateTextureFromUrl sets once the cover texture
    /// arrives.
    /// </summary>
    private bool IsCoverLoaded() => IsActive;

    #endregion

    #region Monobehaviour

    void Start()
    {
        AssignComponents();
        if (!StringUtilities.IsNullOrEmpty(productID)) //if product ID exist then get its data from shopify && add interact
        {
            print("product ID is there, should add interactable");
            GetProductData();
            InitializeInteractions();
            GetComponent<Interactable>().Interaction3 = new Interaction("Buy", InteractionIconName.Cart, BuyInteraction, InteractCheck);
        }

        // This runs before the asynchronous fetch replies, so the object stays non-interactive
        // until the cover download sets IsActive back to true.
        IsActive = false;

        //if conditions are true, add ShopifyID field to UI Panel
        if (GameManager.CanUseShopify)
            _fields = new List<EntityField>
            {
                new EntityStringField("ShopifyID", UpdateShopifyID, false, productID, false, StringFieldType.Text)
            };
    }

    private bool InteractCheck() => IsActive && !GameManager.IsAuthorMode && !StringUtilities.IsNullOrEmpty(productID);

    private void UpdateShopifyID()
    {
        // Called back by the ShopifyID field. An emptied ID keeps the previously loaded product
        // data and skips the fetch.
        productID = (_fields[0] as EntityStringField).FieldString;   

        if (StringUtilities.IsNullOrEmpty(productID))
        {
            return;
        }

        GetProductData();
    }
    public List<EntityField> GetFields()
    {
        return _fields;
    }
    void AssignComponents()
    {
        buyableProduct = new BuyableProduct();
        buyPanel = UIManager.Instance.GetPanel<BuyPanel>();

        if (meshRenderer == null)
            meshRenderer = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Requests the product by its Shopify global ID, which is built from productID and
    /// Base64-encoded as the query argument. Only the first returned product is used.
    /// </summary>
    void GetProductData()
    {
        var shopDomain = ShopifyInit.Instance.GetCurrentShopDomain();
        var client = ShopifyBuy.Client(shopDomain);

        if (client != null)
            client.products((products, error) =>
            {
                if (error != null)
                {
                    Debug.Log(error.Description);
                }
                else
                {
                    if (products == null || products.Count == 0)
                        return;

                    product = products[0];
                    buyableProduct.ShopifyProduct = product;

                    // Unity's overloaded null check is true once this component is destroyed, so a
                    // reply arriving after destruction is dropped.
                    if (this != null)
                        ReadProductData();
                }
            }, 
            Base64Encode("gid://shopify/Product/" + productID));
    }

    void ReadProductData()
    {
        LoadCoverPhoto();
        LoadTextData();
        SetupVariantsData();
    }

    void SetupVariantsData()
    {
        variants = (List<ProductVariant>)product.variants();
        // The count of variants for sale uses the same availableForSale filter as
        // CreateBuyableVariant, so it matches how many entries the panel eventually receives.
        variantsNum = variants.Count(variant => variant.availableForSale());
    }

    void LoadCoverPhoto()
    {
        var coverPhoto = CoverImage();
        Debug.Log(coverPhoto.transformedSrc());
        StartCoroutine(CreateTextureFromUrl(coverPhoto.transformedSrc()));
    }

    Shopify.Unity.Image CoverImage()
    {
        // Takes the first image of the "compact" list, so the product is expected to have at least
        // one image.
        return ((List<Shopify.Unity.Image>)product.images("compact"))[0];
    }

    void LoadTextData()
    {
        buyableProduct.Title = product.title();
        // Converts the HTML description into Unity rich text.
        buyableProduct.Description = HTMLToRichTextParser.Parse(product.descriptionHtml(), string.Empty);
        buyableProduct.Vendor = product.vendor();
        buyableProduct.ProductType = product.productType();
        buyableProduct.Tags = product.tags();
    }
    
    void LoadVariants()
    {
        foreach (ProductVariant variant in variants)
        {
            StartCoroutine(CreateBuyableVariant(variant));
        }
    }

    string Base64Encode(string plainText)
    {
        byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }
    IEnumerator CreateBuyableVariant(ProductVariant variant)
    {
        // Only variants for sale get their image downloaded and join buyableProduct.Variants; one
        // without an image of its own shows the product's cover.
        if (variant.availableForSale())
        {
            WWW www = new WWW((variant.image() ?? CoverImage()).transformedSrc());
            yield return www;
            // The sprite spans the whole downloaded texture, with its pivot at the bottom-left
            // corner.
            Sprite sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            www.Dispose();

            buyableProduct.Variants.Add(new BuyableVariant(buyableProduct, variant, sprite));
        }
    }

    IEnumerator CreateTextureFromUrl(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.texture != null)
        {
            www.texture.Resize(128, 128);
            // Accessing .material gives this renderer its own material instance, so other objects
            // sharing the material keep their texture.
            meshRenderer.material.mainTexture = www.texture;
            buyableProduct.CoverPhoto = www.texture;
            IsActive = true;
        }
    }

    void OnDestroy()
    {
        // Stopping coroutines keeps pending image downloads from writing to this object after it
        // is destroyed.
        isBeingDestroyed = true;
        StopAllCoroutines();
    }
    #endregion

    #region ISaveable
    public void Initialize() { }

    public DataModel SaveToDataModel()
    {
        return new BuyableDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        // Parses the JSON into a BuyableDataModel and copies its product ID back onto this
        // component.
        JsonUtility.FromJson<BuyableDataModel>(data).LoadFromDataModel(this);
    }
    #endregion

    public void OnLookEnter() { }
    public void OnLookExit() { }
    public void InitializeInteractions() { }
}
