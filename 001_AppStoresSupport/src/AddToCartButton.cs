/*
 * Gives the add-to-cart button a brief confirmation state. Interact disables the button and swaps
 * its label to the "ItemAdded" term, and a coroutine restores the "addToCart" state after two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddToCartButton : MonoBehaviour
{
    private Button button;
    private I2.Loc.Localize buttonText;

    private float waitToReactivateButton = 2f; //sec

    /// <summary>
    /// Deactivating the object stops the pending coroutine, so re-enabling the button restores the
    /// ready state here.
    /// </summary>
    void OnEnable()
    {
        button = GetComponent<Button>();
        buttonText = GetComponentInChildren<I2.Loc.Localize>();
        ActivateInteraction();
    }

    public void Interact()
    {
        DeactivateInteraction();
        StartCoroutine(ResetInteract());
    }

    IEnumerator ResetInteract()
    {
        yield return new WaitForSeconds(waitToReactivateButton);
        ActivateInteraction();
    }

    void ActivateInteraction()
    {
        button.interactable = true;
        buttonText.SetTerm("addToCart");
    }

    void DeactivateInteraction()
    {
        button.interactable = false;
        buttonText.SetTerm("ItemAdded");
    }
}
