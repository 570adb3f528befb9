/*
 * Shows one product for purchase. Open stores the product and the expected variant count, then a
 * coroutine fills in the title, description, cover, price, dropdown and one thumbnail per variant.
 * The dropdown's selected index is the shared selection state: thumbnails set it, its change
 * handler updates the price, and AddToCart sends the variant at that index to BuyableCart with the
 * chosen quantity.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : UiPanel
{
	[SerializeField] private TextMeshProUGUI			productTitle;
	[SerializeField] private TextMeshProUGUI			productDescription;
	[SerializeField] private TextMeshProUGUI			productPrice;
	[SerializeField] private Image						coverPhoto;
	[SerializeField] private Button						addToCartButton;
	[SerializeField] private TMP_Dropdown				variantsSelector;
	[SerializeField] private GameObject					variantsImagesContainer;
	[SerializeField] private GameObject					variantImagePrefab;
	[SerializeField] private QuantityValue				quantityValue;
	  
	private BuyableProduct								product;
	private RectTransform								rect;
	/// <summary>
	/// Number of variants the product should end up with. DisplayIE keeps polling until the count
	/// is exactly this.
	/// </summary>
	private int											variantsNum;
	private List<VariantImage>							variantImages = new List<VariantImage>();


	public void	Open (BuyableProduct product, int variantsNum)
	{
		// Both fields are set before the coroutine starts because DisplayIE reads them on its
		// first step.
		this.variantsNum			= variantsNum;
		this.product				= product;
		Open ();
		StartCoroutine (DisplayIE ());
	}
	/// <summary>
	/// Waits frame by frame until every variant for sale has been added.
	/// </summary>
	public IEnumerator DisplayIE ()
	{
		while (!IsVariantsLoaded ())
		{
			yield return null;
		}
		DisplayProductData ();
		UpdateLayout ();
		SetupVariantsSelector ();
	}
	private bool IsVariantsLoaded ()
	{
		// This checks for equality, not "at least", so a list that grows past variantsNum never
		// counts as loaded.
		return product.Variants.Count == variantsNum;
	}
	public void	AddToCart ()
	{
		// The dropdown index doubles as the variant index because UpdateDropdownOptions builds the
		// options in Variants order. The cart replaces any earlier quantity for the same variant.
		BuyableCart.Instance.Add (product.Variants[variantsSelector.value], quantityValue.Quantity);
	}
	private void DisplayProductData ()
	{
		productTitle.text			= product.Title;
		productDescription.text		= product.Description;
		// This needs at least one loaded variant. The cover and starting price come from the first
		// variant, which matches dropdown index 0.
		coverPhoto.sprite			= product.Variants[0].Image;
		SetPrice (product.Variants[0].Price);
	}
	public override void AfterClose ()
	{
		// Opening the panel again starts on the first variant with quantity 1.
		variantsSelector.value		= 0;
		quantityValue.ResetQuantity();
	}
	private void UpdateLayout ()
	{
		// With a single variant the selector is hidden and stays at index 0, so AddToCart picks
		// that only variant.
		if (product.Variants.Count <= 1)
			HideVariantsSelector ();
		else
			ShowVariantsSelector ();
	}
	private void HideVariantsSelector ()
	{
		variantsSelector.gameObject.SetActive (false);
	}
	private void ShowVariantsSelector ()
	{
		variantsSelector.gameObject.SetActive (true);
	}
	private void SetupVariantsSelector ()
	{
		UpdateDropdownOptions ();
		UpdateVariantsImages ();
	}
	private void UpdateVariantsImages ()
	{
		// Thumbnails from the product shown before are removed so that reopening the panel does
		// not stack them.
		RemovePreviousVariantsImages ();
		for (int variantIndex = 0 ; variantIndex < product.Variants.Count ; variantIndex++)
			AddVariantImage (variantIndex);
	}
	private void RemovePreviousVariantsImages ()
	{
		foreach (VariantImage item in variantImages)
			Destroy (item.gameObject);
		// A new list replaces the old one instead of relying on Destroy, which only takes effect
		// at the end of the frame.
		variantImages = new List<VariantImage> ();
	}
	private void AddVariantImage (int variantIndex)
	{
		VariantImage variantImage		= Instantiate (variantImagePrefab, variantsImagesContainer.transform).GetComponent<VariantImage> ();
		// The index given matches the dropdown option order for the same variant.
		variantImage.SetupVariantImage (product.Variants[variantIndex].Image, variantIndex);
		variantImages.Add (variantImage);
	}
	public void OnVariantsSelectorValueChanged ()
	{
		SetPrice (product.Variants[variantsSelector.value].Price);
	}
	public void ChangeCurrentSelectedVariant (int variantIndex)
	{
		variantsSelector.value = variantIndex;
	}
	private void UpdateDropdownOptions ()
	{
		List<TMP_Dropdown.OptionData>	optionsData = new List<TMP_Dropdown.OptionData> ();

		foreach (BuyableVariant item in product.Variants)
		{
            // Each option pairs a variant title with its image, in the same order as Variants, so
            // option i is variant i.
            optionsData.Add (new TMP_Dropdown.OptionData (item.Title, item.Image));
		}
		variantsSelector.options		= optionsData;
	}
	private void SetPrice (decimal price)
	{
		// For example, a price of 12.5 gives "Price: 12.5 SR". The number is formatted with the
		// current culture.
		productPrice.text				= "Price: " + price + " SR";
	}
}
