using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchControllerBuilder : MonoBehaviour
{
    [Header("Transform Locations")]
    [SerializeField]
    Transform TopButtonsPlace;
    [Header("Prefabs")]
    [SerializeField]
    GameObject InfoButtonPrefab, BuildButtonPrefab, MaterialButtonPrefab, BrowseButtonPrefab, CartButtonPrefab, NavigationButtonPrefab, CamButtonPrefab, ChatButtonPrefab;
    [SerializeField]
    List<GameObject> MobileOnlyButtons;

    void Start()
    {
        AddSpecialButtons();
        AddSituationalButtons();
        UserInfoManager.Instance.OnInfoTriggerAddedToScene += AddInfoButton;
        // A hideable spot that started before this announced itself already.
        if (UserInfoManager.Instance.InfoHotSpots.Exists(spot => !spot.AlwaysVisible))
        {
            AddInfoButton();
        }

        //Show cart button if items are available
        if (GameManager.ProjectSettings.AllowShoppingCart && !GameManager.IsAuthorMode)
            EventManager.StartListening(Events.OnLoadComplete, AddCartButtonIfNeeded);

        bool isMobile = false;
        #if UNITY_IOS || UNITY_ANDROID
        isMobile = true;
        #endif
        if (isMobile || GameManager.ProjectSettings.AllowMobileButtonsOnPC)
        {
            AddMobileButtons();
        }
    }

    void AddSpecialButtons()
    {
        if (GameManager.Instance.ChatIsAllowed())
        {
            Instantiate(ChatButtonPrefab, transform);
        }
    }

    void AddMobileButtons()
    {
        foreach (var item in MobileOnlyButtons)
        {
            Instantiate(item, transform);
        }
    }

    void AddSituationalButtons()
    {
        if (CamManager.Instance.GetModes().Count > 1)
        {
            AddTopButton(CamButtonPrefab);
        }

        if (GameManager.ProjectSettings.AllowNavigationTab)
        {
            AddTopButton(NavigationButtonPrefab);
        }

        if (GameManager.ProjectSettings.BuildingSettings.EnableBuildingSystem && GameManager.IsAuthorMode)
        {
            AddTopButton(BuildButtonPrefab);
            AddTopButton(MaterialButtonPrefab);
        }

        if (!GameManager.IsAuthorMode && GameManager.ProjectSettings.enableUserGeneratedContentSystem)
        {
            AddTopButton(BrowseButtonPrefab);
        }
    }

    void AddTopButton(GameObject prefab)
    {
        Instantiate(prefab, TopButtonsPlace);
    }

    void AddInfoButton()
    {
        AddTopButton(InfoButtonPrefab);
    }

    void AddCartButtonIfNeeded()
    {
        if (RoomManager.Instance.HasBuyableItems)
            AddTopButton(CartButtonPrefab);
    }
}
