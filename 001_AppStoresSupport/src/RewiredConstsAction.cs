/*
 * Gives every action name that the controllers read an integer id in the Rewired Action class:
 * four actions get new ids with Rewired's editor attributes, and the rest are aliases fixed at
 * compile time to an existing action constant, so several names can share one id.
 */
namespace RewiredConsts
{
    public static partial class Action
    {
        /// <summary>
        /// The names the controllers read actions by. Each takes the id of the declared action
        /// that it names; the few with no declared action take new ids from 53 up.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Move Horizontal")]
        public const int Move_Horizontal = 53;
        /// <summary>
        /// The new ids run from 53 to 56 with no gap; a further new action would take 57 under the
        /// same rule.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Move Vertical")]
        public const int Move_Vertical = 54;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "local chat")]
        public const int LocalChatEnter = 55;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Scroll")]
        public const int Scroll = 56;

        /// <summary>
        /// Being const, each alias is copied into the code that reads it when that code is
        /// compiled, so renumbering a target action reaches every alias naming it only once that
        /// code is rebuilt.
        /// </summary>
        public const int UI_Submit = Submit;
        public const int UI_Cancel = Cancel;
        /// <summary>
        /// UI_BackPress and UI_InGamePause are one id, OpenMM, so a reader of either name sees the
        /// same press.
        /// </summary>
        public const int UI_BackPress = OpenMM;
        public const int UI_InGamePause = OpenMM;
        public const int UI_MultiInfo_Next = RightButton;
        public const int UI_MultiInfo_Back = LeftButton;
        /// <summary>
        /// CamHorizontal also backs MouseX and MouseHorizontal, and CamVertival backs MouseY and
        /// MouseVertical, so all camera-look readers share two axes.
        /// </summary>
        public const int Horizontal_Mouse = CamHorizontal;
        public const int Vertical_Mouse = CamVertival;
        public const int Player_Run = Run;
        public const int Player_Jump = Jump;
        public const int Player_Crouch = Crouch;
        public const int Switch_Cam = SwitchPOV;
        public const int OpenBuildMode = EnterBuildMode;
        public const int ConfirmBuildPlacement = ConfirmBuild;
        public const int CancelBuildPlacement = CancelBuilding;
        public const int RotateBuildRight = RotateBuildingPositive;
        public const int RotateBuildLeft = RotateBuildingNegative;
        public const int OpenShoppingCart = OpenCart;
        public const int OpenNavigationTab = OpenNavigation;
        public const int GlobalChatEnter = OpenChatPanel;
        public const int OpenPublicRoomMenu = Browse;
        public const int OpenMaterialActions = EnterMaterialMode;
        public const int MassEditMaterials = MassEditMaterial;
        public const int OpenMassEditMaterial = MassEditMaterialToggle;
        public const int CancelMaterial = CancelMaterialMode;

        // Read by UIManager and TitleScreenPanel (as PlayerInput).
        public const int MoveX = UIHorizontal;
        public const int MoveY = UIVertical;
        public const int MouseX = CamHorizontal;
        public const int MouseY = CamVertival;

        // Read by ChatUiController (as CustomInput).
        public const int Chat = OpenChatPanel;
        /// <summary>
        /// Back shares Cancel with UI_Cancel, and Chat shares OpenChatPanel with GlobalChatEnter.
        /// </summary>
        public const int Return = SubmitChat;
        public const int Back = Cancel;

        // Read by InteractablesController and InspectionPanelController (as ButtonNames).
        public const int FirstInteract = Interact;
        public const int SecondInteract = InteractSecond;
        public const int ThirdInteract = InteractThird;
        public const int MouseHorizontal = CamHorizontal;
        public const int MouseVertical = CamVertival;
        public const int HorizontalButtons = UIHorizontal;
        public const int VerticalButtons = UIVertical;
        public const int Grab = MouseGrab;
        /// <summary>
        /// The page buttons reuse RightButton and LeftButton, the same ids as UI_MultiInfo_Next and
        /// UI_MultiInfo_Back.
        /// </summary>
        public const int NextPageButton = RightButton;
        public const int BackPageButton = LeftButton;

        // Read by ScrollRectScroller: the wheel steps down and up.
        public const int Drag_Scroll_d_Wallet = UIScrollDown;
        public const int Drag_Scroll_u_Wallet = UIScrollUp;
    }
}
