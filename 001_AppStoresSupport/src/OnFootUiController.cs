/*
 * Under the Character or Drone schemes, turns UI hotkeys into UIManager calls for the shopping
 * cart, navigation tab, back, chat and public rooms. Each handled hotkey sets InputManager's
 * shared ButtonCooldown. ReadInput does nothing while that flag is set.
 */
using UnityEngine;

public class OnFootUiController : VirtualController
{
    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }


    internal override void ReadInput()
    {
        // Checked once on entry: while any controller has set the cooldown, no hotkey here is
        // handled.
        if (InputManager.Instance.ButtonCooldown)
        {
            return;
        }


        // The cart opens only when the project settings allow it and the room reports buyable
        // items. Without buyable items the press is ignored and no cooldown is set.
        if (GameManager.ProjectSettings.AllowShoppingCart && input.GetButtonDown(RewiredConsts.Action.OpenShoppingCart))
        {
            if (RoomManager.Instance.HasBuyableItems)
            {
                InputManager.Instance.ButtonCooldown = true;
                UIManager.Instance.OpenClosePanel(UI_Panels.ShoppingCartPanel);
            }

        }


        if (input.GetButtonDown(RewiredConsts.Action.OpenNavigationTab) && GameManager.ProjectSettings.AllowNavigationTab)
        {
            InputManager.Instance.ButtonCooldown = true;
            UIManager.Instance.OpenClosePanel(UI_Panels.NavigationPanel);
        }


        if (input.GetButtonDown(RewiredConsts.Action.UI_BackPress))
        {
            InputManager.Instance.ButtonCooldown = true;
            UIManager.Instance.BackPressed();
        }


        // Either the local or the global chat key opens the chat panel in typing mode.
        if (input.GetButtonDown(RewiredConsts.Action.LocalChatEnter) || input.GetButtonDown(RewiredConsts.Action.GlobalChatEnter))
        {
            InputManager.Instance.ButtonCooldown = true;
            UIManager.Instance.GetPanel<ChatUiPanel>().OpenInTypingMode();
        }


        if (GameManager.ProjectSettings.enableUserGeneratedContentSystem)
        {
            // Public rooms open only with the user-generated content system enabled and outside
            // author mode. This branch calls OpenPanel, not the OpenClosePanel used for the cart
            // and navigation panels.
            if (input.GetButtonDown(RewiredConsts.Action.OpenPublicRoomMenu) && !GameManager.IsAuthorMode)
            {
                InputManager.Instance.ButtonCooldown = true;
                UIManager.Instance.OpenPanel(UI_Panels.PublicRoomsPanel);
            }
        }
    }


    internal override void ShutOffController()
    {

    }
}
