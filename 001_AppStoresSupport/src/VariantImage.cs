/*
 * Makes an image act as a variant button: clicking it tells the BuyPanel under MainMenu, found
 * even if inactive, to select this variant's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class VariantImage : MonoBehaviour
{

    Image image;
    int variantIndex;
    Button button;
    BuyPanel buyPanel;

    void Start()
    {
        AssignComponents();
        SetupButtonListener();
    }

    public void SetupVariantImage(Sprite sprite, int index)
    {
        // This may run before Start, so the Image is fetched here on demand.
        if (image == null)
            image = GetComponent<Image>();

        image.sprite = sprite;
        variantIndex = index;
    }

    void SetupButtonListener()
    {
        button.onClick.AddListener(() => buyPanel.ChangeCurrentSelectedVariant(variantIndex));
    }

    void AssignComponents()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        buyPanel = GameObject.Find("MainMenu").GetComponentInChildren<BuyPanel>(true);
    }
}
