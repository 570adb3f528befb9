/*
 * Shows a purchase prompt for a product. Open(productID) stores the product before opening, the
 * buy button purchases that stored product, and both the buy and back buttons return to the scene
 * selection sub-panel.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Og;

public class SceneUnlockPaymentPanel : UiPanel {

    [SerializeField] private Localize title;
    [SerializeField] private Localize description;
    [SerializeField] private Button buyButton;
    [SerializeField] private Button backButton;
    
    private string productID;

    void Start() {
        backButton.onClick.AddListener(()=>{
            UIManager.Instance.OpenPanel(UI_Panels.SceneSelectionSubPanel);
        });
        buyButton.onClick.AddListener(()=>{
            // The callback reopens scene selection whether or not the purchase succeeded.
            Purchaser.Instance.BuyProductID(productID, (success)=>{
                UIManager.Instance.OpenPanel(UI_Panels.SceneSelectionSubPanel);
            });
        });
    }

    public void Open(string productID) {
        this.productID = productID;
        Open();
    }

    public override void AfterOpen()
    {
        title.SetTerm(GameManager.ProjectSettings.purchaserSettings.PPTitleTerm);
        description.SetTerm(GameManager.ProjectSettings.purchaserSettings.PPBodyTerm);
    }
}
