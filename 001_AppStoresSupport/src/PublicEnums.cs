/*
 * Declares the game's shared vocabulary. It holds enums for controller keys, UI panels,
 * interaction prompts, status messages, item identifiers and session settings. Under RewiredConsts
 * it holds integer action and controller ids, under I2.Loc it holds localization enums, interfaces
 * and a query struct, and under Dissonance it holds flag enums. None of these types has a method
 * body or mutable static state, so other code uses them only as named numbers and field layouts.
 * Many enums mix implicit and explicit numbering, so a member's integer depends on its position:
 * inserting, removing or reordering members changes the numbers that any code casting or storing
 * them sees.
 */
using System;
using UnityEngine;

/// <summary>
/// Every member has an explicit value from 0 to 18. Casting an int to this enum or to
/// XBoxControllerKeys picks the member at the same number, for example Cross 13 and X 13, or Share
/// 10 and Start 10.
/// </summary>
public enum PS4ControllerKeys
{
    DpadLeft = 0,
    DpadRight = 1,
    DpadUp = 2,
    DpadDown = 3,
    Dpad = 4,
    LStick = 5,
    LStickButton = 6,
    RStick = 7,
    RStickButton = 8,
    Options = 9,
    Share = 10,
    Triangle = 11,
    Circle = 12,
    Cross = 13,
    Square = 14,
    L1 = 15,
    L2 = 16,
    R1 = 17,
    R2 = 18
}


/// <summary>
/// Uses the same 0 to 18 range as PS4ControllerKeys, but the tail is ordered differently. Here 15
/// to 18 are LTrigger, RTrigger, LShoulder, RShoulder, while PS4ControllerKeys has L1, L2, R1, R2,
/// so 16 names L2 in one enum and RTrigger in the other.
/// </summary>
public enum XBoxControllerKeys
{
    DpadLeft =0,
    DpadRight = 1,
    DpadUp = 2,
    DpadDown = 3,
    Dpad = 4,
    LStick = 5,
    LStickButton = 6,
    RStick = 7,
    RStickButton = 8,
    Options = 9,
    Start = 10,
    A = 11,
    B = 12,
    X = 13,
    Y = 14,
    LTrigger = 15,
    RTrigger = 16,
    LShoulder = 17,
    RShoulder = 18
}

/// <summary>
/// Values are explicit (0, 1, 2), so PS4Controller is also the default of an unassigned field of
/// this type.
/// </summary>
public enum JoysticType
{
    PS4Controller = 0,
    XB1Controller = 1,
    OtherJoystick = 2
}
/// <summary>
/// Implicit numbering gives Keyboard 0, Mouse 1, Controller 2, so an unset field reads as Keyboard.
/// </summary>
public enum LastActiveControlModule
{
    Keyboard,
    Mouse,
    Controller
}

/// <summary>
/// Text is 0 and is the default; VideoURL is 1.
/// </summary>
public enum StringFieldType
{
    Text,
    VideoURL
}

/// <summary>
/// Video is 0 and is the default value; Images is 1.
/// </summary>
public enum IntroType
{
    Video,
    Images
}

/// <summary>
/// Subscription is 0, so an unset field of this type reads as Subscription, not OneTimePayment.
/// </summary>
public enum UnlockMethods
{
    Subscription,
    OneTimePayment
}

/// <summary>
/// PeoplePath is 0 and AudiencePath is 1 by implicit numbering.
/// </summary>
public enum PathType
{
    PeoplePath,
    AudiencePath
}

/// <summary>
/// Members count up one by one from EmptyText at 0, so GetOut is 14 and ToRepair is 15. An explicit
/// value below restarts the count, which leaves 16 through 23 unused.
/// </summary>
public enum InteractionTerms
{
    EmptyText,
    You_Need_A,
    To_Interact,
    All_Your,
    Are_Filled,
    To_Loot,
    To_Ride,
    To_Enter,
    To_Show_Inventory,
    To_Take_Down,
    To_Drink_Coffee,
    To_Pickup,
    To_Buy_Sell,
    GetIn,
    GetOut,
    //Vehicle messages
    ToRepair,
    /// <summary>
    /// The explicit 24 restarts numbering: ToTakeTire is 25, ToDrink 30, ToUnlock 33 and
    /// InventoryUpgrade 43. Inserting a member between here and ToRepair cannot shift these values,
    /// but inserting one after this line shifts all that follow.
    /// </summary>
    ToFixTire = 24,
    ToTakeTire,
    ToTakeSpareTire,
    ToEquipSpareTire,
    ToTakeFuel,
    ToRefuel,
    ToDrink,
    ToFillPouch,
    CantCarryMore,
    ToUnlock,
    ToInspect,
    ToSkin,
    YouNeedToEquipA,
    IsUnusable,
    IsEmpty,
    IsFull,
    ToFill,
    YouNeedMore,
    ToFillFuelCan,
    InventoryUpgrade,


    //Building sys

    To_Build,
    /// <summary>
    /// To_Build on the line above takes 44, so To_Sleep is 45. The building block continues by one
    /// per member to To_DeliverQuest at 62.
    /// </summary>
    To_Sleep,
    To_Cook,
    To_Salvage,
    To_Manage,
    To_Tan,
    To_Craft,
    To_Process,
    ToPutWater,
    To_Smelt,
    To_Save,
    To_Search,
    To_Drag,
    To_Drop,
    To_Climb,
    To_GetQuest,
    To_FastTravel,
    To_GetQuestReward,
    To_DeliverQuest
}



/// <summary>
/// GALLERY is 0 and CAMERA is 1 by implicit numbering.
/// </summary>
public enum MEDIA_SOURCE{
    GALLERY,
    CAMERA
}

/// <summary>
/// IMAGE is 0 and the default; VIDEO is 1.
/// </summary>
public enum MEDIA_TYPE{
    IMAGE,
    VIDEO
}

/// <summary>
/// Internal, so it is visible only within its own assembly, and with one member its single named
/// value is 0.
/// </summary>
internal enum SoundType
{
    S16N
}

/// <summary>
/// Implicit numbering runs from Pause at 0 to ImageDescriptionPanel at 39. An explicit value
/// further down then skips 40.
/// </summary>
public enum UI_Panels
{
    Pause,
    Interactions,
    Settings,
    CreateSession,
    MainMenu,
    Options,
    Help,
    About,
    ExitConfirmation,
    CharacterSelection,
    MultiplayerSession,
    JoinSession,
    BackToMainMenuConfirmation,
    MainPanelBG,
    FullScreenMenuBG,
    LanguageSelection,
    SessionPlayers,
    SinglePlayerSession,
    SceneSelectionSubPanel,
    SceneSelectionMainPanel,
    ChatWindow, //Global chat
    NavigationPanel,
    ShowImage,
    QuestionsPanel,
    BuyPanel,
    ShoppingCartPanel,
    BuildingPanel,
    PublicRoomsPanel,
    MyRoomsPanel,
    EditBuiltEntityPanel,
    VideoPlayePanel,
    EditAccountPanel,
    CreateRoomPanel,
    EditRoomPanel,
    MaterialsPanel,
    ArtistsPanel,
    DeleteConfirmationPanel,
    ReportPanel,
    PlusSubscribeDialogPanel,
    ImageDescriptionPanel,
    /// <summary>
    /// Set to 41, so 40 is not a named panel and the following members continue at 42
    /// (InspectionPanel), 43 and 44.
    /// </summary>
    PressAnyKeyToPlayPanel = 41,
    InspectionPanel,
    SceneUnlockPaymentPanel,
    SharePanel,
    /// <summary>
    /// NONE comes last with value 45, not 0, so default(UI_Panels) and any unassigned field of this
    /// type is Pause rather than NONE.
    /// </summary>
    NONE
}

/// <summary>
/// DATE_ASC is 0 and the default; the order goes date ascending, date descending, name ascending,
/// name descending (0 to 3).
/// </summary>
public enum SortMethod
{
    DATE_ASC,
    DATE_DEC,
    NAME_ASC,
    NAME_DEC
}


/// <summary>
/// None is 0, so an unset UiAudio field already means no sound without an explicit assignment.
/// </summary>
public enum UiAudio
{
    None,
    Accept,
    Back,
    Hover
}

/// <summary>
/// ThirdPerson is 0 and is therefore the mode an unassigned field starts with.
/// </summary>
public enum StartingCamMode
{
    ThirdPerson,
    FirstPerson,
    Drone
}

/// <summary>
/// The Lock types for the scenes
/// </summary>
public enum SCENE_LOCK_TYPE
{
    /// <summary>
    /// NONE is 0, so an unset field of this type reads as NONE rather than PAID.
    /// </summary>
    NONE,
    PAID
}

/// <summary>
/// StartGame is 0 and the default; AvatarNext is 3.
/// </summary>
public enum MainMenuBranch
{
    StartGame,
    Singleplayer,
    Multiplayer,
    AvatarNext
}

/// <summary>
/// EmptyText is explicitly 0 and MSG_YouNeedAWrench explicitly 1. Every later member counts up by
/// one, so MSG_GameSaved is 46 and WRN_CantBuildWhileRiding is 49.
/// </summary>
public enum MessageTerms
{
    EmptyText = 0,
    MSG_YouNeedAWrench = 1,
    MSG_YouNeed1ScrapToRepair,
    MSG_YourFuelCanIsEmpty,
    MSG_YourVehicleHasFuel,
    MSG_YouFuelCanFull,
    MSG_YouNeedFuelCanToTake,
    MSG_VehicleFuelEmpty,
    MSG_TireFlat,
    MSG_YouNeedAWrenchToReplace,
    MSG_YouNeedAWrenchToTakeTire,
    WRN_YouCantPickupMoreItems,
    WRN_CantSleep_HealthVeryLow,
    MSG_YourHealthIsFull,
    WRN_CantCarryMoreWeight,
    WRN_YouDontHaveNeededTool,
    WRN_MerchantDoesntHaveEnoughMoney,
    WRN_MerchantCantCarryMoreWeight,
    WRN_YouDontHaveEnoughMoney,
    WRN_YouDontHaveNeededComponents,
    WRN_YourHealthIsLow,
    WRN_YourHealthIsCritical,
    MSG_YourStaminaIsFull,
    WRN_YourStaminaIsLow,
    WRN_YourStaminaIsCritical,
    MSG_YourHungerIsFull,
    WRN_YourHungerIsLow,
    WRN_YourHungerIsCritical,
    MSG_YourThirstIsFull,
    WRN_YourThirstIsLow,
    WRN_YourThirstIsCritical,
    MSG_YourTempIsGood,
    WRN_YourTempIsLow,
    WRN_YourTempIsCrtiticallyLow,
    WRN_YourTempIsHigh,
    WRN_YourTempIsCriticallyHigh,
    MSG_YouNeedFuelCanToPut,
    MSG_YourVehicleIsOK,
    MSG_YouAreEncumberdAndCanNotRun,
    MSG_YouCanNotShootCiviliansAndDomesticAnimalsInAlpha1,
    MSG_NeedToWearBeltToUnlockSlot,
    WRN_CantSleepWhenBeingAttacked,
    MSG_NoSlotsAvailable,
    MSG_ThisSlotIsFull,
    MSG_CantBuildNearAPOI,
    MSG_CantBuildOnHighSlopes,
    MSG_GameSaved,
    WRN_CantWaitWhenBeingAttacked,
    WRN_CantWait_HealthVeryLow,
    WRN_CantBuildWhileRiding
}

/// <summary>
/// SinglePlayer is 0, so an unassigned session type reads as single player; Visitor is 2.
/// </summary>
public enum SessionType
{
    SinglePlayer,
    MultiPlayer,
    Visitor
}

/// <summary>
/// Continuous is 0 and the default. Int, the last member, is 4.
/// </summary>
public enum ValueChangeType
{
    Continuous,
    Increments,
    Action,
    Float,
    Int
}

namespace I2.Loc.SimpleJSON
{
    /// <summary>
    /// Numbering starts at 1 and no member is 0, so default(JSONBinaryTag) holds 0, which is not a
    /// named tag. A check against any named member returns false for that value.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
namespace I2.Loc
{
	/// <summary>
	/// Each member takes its own bit (1, 2, 4, written as binary literals), so they can be combined
	/// with bitwise OR, for example DISABLED | KEEP_LOADED is 3. The enum has no Flags attribute,
	/// so ToString on a combined value like 3 prints the number, not the names. No member is 0.
	/// </summary>
	public enum eLanguageDataFlags { DISABLED = 0b0001, KEEP_LOADED = 0b0010, NOT_LOADED = 0b0100 };

	/// <summary>
	/// Text is explicitly 0 and the following members count up implicitly, so Font is 1 and
	/// TextMeshPFont is 8.
	/// </summary>
	public enum eTermType
	{
		Text=0,
		Font,			//! Tells the game to load the localized font		
		Texture,		//! Tells the game to load the localized texture		
		AudioClip,		//! Tells the game to load the localized audio clip		
		GameObject,		//! Tells the game to load the localized GameObject from the Resources folder		
		Sprite,			//! Tells the game to load the localized sprite		
		Material,		//! Tells the game to load the localized material		
		Child,			//! this is a child to another term
		TextMeshPFont,	// tells if to load a TMP font asset
		/// <summary>
		/// The explicit 9 is the same value implicit numbering would give after TextMeshPFont at 8.
		/// </summary>
		Object  = 9
	}

	/// <summary>
	/// Backed by a byte, so the whole flag set fits in one byte. Each member is a separate bit, and
	/// both together give 3 (0b00000011).
	/// </summary>
	public enum TranslationFlag : byte
	{
		Normal = 0b00000001,
		AutoTranslated = 0b00000010
	}

	/// <summary>
	/// Zero through Plural take 0 to 5 in order, so Zero is the default of an unset field.
	/// </summary>
	public enum ePluralType
	{
		Zero,
		One,	// this is also consireded Singular
		Two,
		Few,
		Many,
		Plural
	};

	/// <summary>
	/// None is 0 and the default; AddNewTerms is 3.
	/// </summary>
	public enum eSpreadsheetUpdateMode
	{
		None,
		Replace,
		Merge,
		AddNewTerms,
	}

	/// <summary>
	/// Implementers return a value for a given parameter name; the contract says nothing about null
	/// or unknown names.
	/// </summary>
	public interface ILocalizationParamsManager
	{
		string GetParameterValue (string Param);
	}

	/// <summary>
	/// The return type is written as UnityEngine.Object because both System and UnityEngine are
	/// imported, and a bare Object would be ambiguous between System.Object and UnityEngine.Object.
	/// </summary>
	public interface IResourceManager_Bundles
	{
		UnityEngine.Object LoadFromBundle (string path, Type assetType);
	}

	/// <summary>
	/// A struct of public fields only. Assigning it copies the fields, but the three array fields
	/// are references, so a copy and the original share the same arrays, and writes to Results
	/// through one are seen through the other.
	/// </summary>
	public struct TranslationQuery
	{
		public string OrigText;
		public string Text;
		public string LanguageCode;		// Language used
		public string[] TargetLanguagesCode;
		public string[] Results;
		public string[] Tags;
	};
}
namespace RewiredConsts
{
    public static partial class Action
    {
        /// <summary>
        /// Each constant is an action id tagged with ActionIdFieldInfo, which gives its category
        /// and display name. Ids are grouped by category, not sorted: Menu holds 0 and 1 after the
        /// Default entries that reach 52. Id values and names must match what the input library
        /// uses at runtime for lookups by these constants to hit the intended action.
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "UIHorizontal")]
        public const int UIHorizontal = 12;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "UIVertical")]
        public const int UIVertical = 13;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Interact")]
        public const int Interact = 20;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "open navigation panel")]
        public const int OpenNavigation = 21;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "second Interactin")]
        public const int InteractSecond = 22;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "third interaction")]
        public const int InteractThird = 23;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Right")]
        public const int RightButton = 26;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Left")]
        public const int LeftButton = 27;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "mouse grab")]
        public const int MouseGrab = 52;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Submit")]
        public const int Submit = 0;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Cancel")]
        public const int Cancel = 1;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Open main menu")]
        public const int OpenMM = 9;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "SubmitChat")]
        public const int SubmitChat = 35;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "GuestLogin")]
        public const int GuestLogin = 37;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "UIScrollUp")]
        public const int UIScrollUp = 43;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Menu", friendlyName = "UIScrollDown")]
        public const int UIScrollDown = 44;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "SwitchPOV")]
        public const int SwitchPOV = 14;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Run")]
        public const int Run = 15;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Jump")]
        public const int Jump = 16;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Camera Vertical")]
        public const int CamVertival = 17;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Camera Horizontal")]
        public const int CamHorizontal = 18;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Crouch")]
        public const int Crouch = 19;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "open chat panel")]
        public const int OpenChatPanel = 24;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "open cart")]
        public const int OpenCart = 25;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "Browse")]
        public const int Browse = 46;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "OnFoot", friendlyName = "info view toggle")]
        public const int ToggleInfoView = 51;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "ConfirmBuild")]
        public const int ConfirmBuild = 28;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "CancelBuilding")]
        public const int CancelBuilding = 29;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "RotateBuildingPositive")]
        public const int RotateBuildingPositive = 30;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "RotateBuildingNegative")]
        public const int RotateBuildingNegative = 31;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "EnterBuildMode")]
        public const int EnterBuildMode = 32;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "NextBuildingCategory")]
        public const int NextBuildingCategory = 33;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "PrevBuildingCategory")]
        public const int PrevBuildingCategory = 34;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "EnterMaterialMode")]
        public const int EnterMaterialMode = 39;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "ApplyMaterial")]
        public const int ApplyMaterial = 40;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "CancelMaterialMode")]
        public const int CancelMaterialMode = 41;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "MassEditMaterial")]
        public const int MassEditMaterial = 42;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Building", friendlyName = "MassEditMaterialToggle")]
        public const int MassEditMaterialToggle = 45;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "DroneControls", friendlyName = "DroneMove")]
        public const int DroneMove = 47;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "DroneControls", friendlyName = "DroneStrafe")]
        public const int DroneStrafe = 48;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "DroneControls", friendlyName = "rise and fall")]
        public const int DroneRise = 49;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "DroneControls", friendlyName = "hold shift to run")]
        public const int DroneRun = 50;
    }
    
    public static partial class Category
    {
        /// <summary>
        /// Category ids are plain ints; Default is 0 and Drone is 4.
        /// </summary>
        public const int Default = 0;
        public const int Drone = 4;
    }
    
    public static partial class CustomController
    {
        public static partial class Mobile_Controller
        {
            /// <summary>
            /// Identifies the custom controller by source id 0 and by the display string.
            /// </summary>
            public const int sourceId = 0;
            public const string name = "Mobile Controller";

            public static partial class Axis
            {
                /// <summary>
                /// Axis indices 0 to 3: the first two are the left-side x and y, the last two the
                /// right-finger x and y.
                /// </summary>
                public const int x_axis = 0;
                public const int y_axis = 1;
                public const int x_axisRightFinger = 2;
                public const int y_axisRightFinger = 3;
            }
            
            public static partial class Button
            {
                /// <summary>
                /// Button ids run without gaps from 7 (CamSwitch) to 28 (ToggleInfoView).
                /// </summary>
                public const int CamSwitch = 7;
                public const int Esc = 8;
                public const int Navigate = 9;
                public const int Interact = 10;
                public const int OpenChat = 11;
                public const int Build = 12;
                public const int PlaceBuild = 13;
                public const int RotateBuild_Positive = 14;
                /// <summary>
                /// Listed before CancelBuild but numbered 16, while CancelBuild below is 15, so
                /// source order here differs from numeric order.
                /// </summary>
                public const int RotateBuild_Negative = 16;
                public const int CancelBuild = 15;
                public const int OpenCart = 17;
                public const int MaterialEditing = 18;
                public const int CancelMaterialEditing = 19;
                public const int ApplyMaterial = 20;
                public const int MassEditMaterialToggle = 21;
                public const int SecondInteract = 22;
                public const int Browse = 23;
                public const int Run = 24;
                public const int ThirdInteract = 25;
                public const int Rise = 26;
                public const int Fall = 27;
                public const int ToggleInfoView = 28;
            }
        }
    }
}
namespace Dissonance
{
    /// <summary>
    /// Explicit values 0 to 3, so IS_TRUE is the default.
    /// </summary>
    internal enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }

    /// <summary>
    /// A flags enum. UpdatedContent is 6, which is ModifyExistingContent (2) plus bit 4, and bit 4
    /// has no name of its own, so testing for UpdatedContent requires both bits.
    /// </summary>
    [System.FlagsAttribute]
    internal enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = 6,
    }

    /// <summary>
    /// Default is 7, the OR of Access (1), Assign (2) and InstantiatedWithFixedConstructorSignature
    /// (4). It leaves out InstantiatedNoFixedConstructorSignature (8), so Default | 8 gives 15.
    /// </summary>
    [System.FlagsAttribute]
    internal enum ImplicitUseKindFlags
    {
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Default and Itself share the value 1, so converting 1 to a name may give either, and
    /// WithMembers (3) is Itself | Members.
    /// </summary>
    [System.FlagsAttribute]
    internal enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = 1,
        Members = 2,
        WithMembers = 3,
    }
}
/// <summary>
/// Every member has an explicit value, so ids stay fixed when members are reordered. None is 0 and
/// is the default. Values rise with source order except for M1917.
/// </summary>
public enum ItemNames
{
    None = 0,
    WhiteThobe = 1,
    WhiteThobePants = 2,
    OutlawWaistCoat = 3,
    BedouinBelt = 4,
    BlackBisht = 5,
    GrayBisht = 6,
    WhiteBisht = 7,
    BrownBisht = 8,
    BeigeBisht = 9,
    DarkBlueBisht = 10,
    AviatorHelmet = 11,
    PlainHat = 12,
    MoroccanHat = 13,
    YemenHat = 14,
    OfficerHat = 15,
    OutlawHat = 16,
    PathfinderHoodie = 17,
    ScoutHat = 18,
    SoldierHelmet = 19,
    OutlawCoat = 20,
    DarkBlueJacket = 21,
    GrayJacket = 22,
    BrownJacket = 23,
    BeigeJacket = 24,
    WhiteJacket = 25,
    BlackJacket = 26,
    AviatorJacket = 27,
    OutlawScarf = 28,
    OqalBlack = 29,
    OqalGold = 30,
    OutlawBoots = 31,
    AviatorBoots = 32,
    DarkBrownSandal = 33,
    BlackSandal = 34,
    BrownSandal = 35,
    SoldierBoots = 36,
    PathfinderBoots = 37,
    GreyShimagh = 38,
    PalastinianShimagh = 39,
    RedShimagh = 40,
    WhiteShimagh = 41,
    BlackPalastinianThobe = 42,
    WheatPalastinianThobe = 43,
    BlackThobe = 44,
    LightGreenPalastinianThobe = 45,
    BluePalastinianThobe = 46,
    LightGreenThobe = 47,
    WheatThobe = 48,
    GreyThobe = 49,
    WhitePalastinianThobe = 50,
    BlueThobe = 51,
    GreyPalastinianThobe = 52,
    AviatorThermalTop = 53,
    OutlawShirt = 54,
    PathfinderJacket = 55,
    SailorShirt = 56,
    SoldierShirt = 57,
    OfficerShirt = 58,
    HeavySoldierShirt = 59,
    LightGreenPalastinianThobePants = 60,
    BlackPalastinianThobePants = 61,
    BluePalastinianThobePants = 62,
    LightGreenThobePants = 63,
    WhitePalastinianThobePants = 64,
    GreyPalastinianThobePants = 65,
    BlueThobePants = 66,
    WheatThobePants = 67,
    GreyThobePants = 68,
    BlackThobePants = 69,
    WheatPalastinianThobePants = 70,
    YellowSailorIzar = 71,
    VioletSailorIzar = 72,
    RedSailorIzar = 73,
    GreenSailorIzar = 74,
    BrownSailorIzar = 75,
    BlueSailorIzar = 76,
    WhiteSailorIzar = 77,
    SoldierShorts = 78,
    SoldierShortPants = 79,
    SoldierTightPants = 80,
    SoldierLongPants = 81,
    PathfinderPants = 82,
    OutlawPants = 83,
    AviatorPants = 84,
    BlackVest = 85,
    BrownVest = 86,
    GrayVest = 87,
    GreenVest = 88,
    HijaziVest = 89,
    SoldierBackpack = 90,
    PathfinderBag = 91,
    OutlawGloves = 92,
    FalconGloves = 93,
    AviatorGloves = 94,
    M1Garand = 95,
    Thompson = 96,
    Colt45 = 97,
    Axe = 98,
    Wood = 99,
    Bone = 100,
    Cloth = 101,
    Dates = 102,
    Fat = 103,
    Fuel = 104,
    Fur = 105,
    Gold = 106,
    Leather = 107,
    RawMeat = 108,
    Rock = 109,
    Rubber = 110,
    ScrapMetal = 111,
    Water = 112,
    GunBarrel = 113,
    CompassNeedle = 114,
    Glass = 115,
    LongMagazine = 116,
    Scope = 117,
    SparkPlug = 118,
    Trigger = 119,
    WeaponGrip = 120,
    HealthKit = 121,
    StaminaKit = 122,
    Bandage = 123,
    CookedMeat = 124,
    Bullet9mm = 125,
    Currency = 126,
    Sand = 127,
    HerbA = 128,
    HerbB = 129,
    HerbC = 130,
    OilTank = 131,
    WaterPouch = 132,
    Truffles = 133,
    Apricot = 134,
    Bandaids = 135,
    CannedMeal = 136,
    Honeycomb = 137,
    RetamaPowder = 138,
    DiscomfortSuppressor = 139,
    HungerSuppressor = 140,
    HypothermiaSuppressor = 141,
    RumexPowder = 142,
    PoppyOil = 143,
    LavenderOil = 144,
    DamageBooster = 145,
    StrengthBooster = 146,
    Wrench = 147,
    BedouinRifle = 148,
    Lugar = 149,
    Revolver = 150,
    Tire = 151,
    Chenopodium = 152,
    Chrozophora = 153,
    Heliotropium = 154,
    Lavandula = 155,
    Papaver = 156,
    Peganum = 157,
    Retama = 158,
    Rhanterium = 159,
    Rumex = 160,
    Senecio = 161,
    Grenade = 162,
    YellowShimagh = 163,
    AirstripMap = 164,
    AllPOI_Map = 165,
    AncientRuinsMap = 166,
    BedouinCampsMap = 167,
    FOWMap = 168,
    MilitaryBaseMap = 169,
    OasisMap = 170,
    OilFieldMap = 171,
    RevealAllMap = 172,
    VillageMap = 173,
    WaterWellMap = 174,
    Apple = 176,
    FuelTank = 177,
    Medkit = 178,
    Watermelon = 179,
    Oil = 180,
    WoodLogs = 181,
    CananaBelt = 182,
    CananaWaistBelt = 183,
    ArabicBread = 184,
    Banana = 185,
    Beans = 186,
    Cardamoms = 187,
    Carrot = 188,
    Cinnamon = 189,
    Egg = 190,
    Eggplant = 191,
    Garlic = 192,
    Ghee = 193,
    Ginger = 194,
    Lemon = 195,
    Lentil = 196,
    Milk = 197,
    OliveOil = 198,
    Onion = 199,
    Potato = 200,
    Rice = 201,
    Saffron = 202,
    Spices = 203,
    Tomato = 204,
    Wheat = 205,
    Zucchini = 206,
    UncookedChicken = 207,
    CookedChicken = 208,
    UncookedFish = 209,
    CookedFish = 210,
    Kabsa = 211,
    ApricotMeat = 212,
    LentilSoup = 213,
    OnionSoup = 214,
    TomatoSoup = 215,
    ZucchiniSoup = 216,
    Flask = 217,
    HuntingKnife = 218,
    Kirk = 219,
    Lighter = 220,
    Shovel = 221,
    Torch = 222,
    LockPicker = 223,
    OldTeapot = 224,
    Chalice = 225,
    GreenGem = 226,
    BlueGem = 227,
    PinkGem = 228,
    RedGem = 229,
    WhiteGem = 230,
    AncientGreekCoin = 231,
    AncientArabianCoin = 232,
    AncientRomanCoin = 233,
    Bracelet = 234,
    Sayadiyah = 235,
    Saleeg = 236,
    Mathlotha = 237,
    Klaijah = 238,
    Masoub = 239,
    Hanini = 240,
    Jareesh = 241,
    Gorsan = 242,
    Margoog = 243,
    Matazeez = 244,
    Macbous = 245,
    Maqlooba = 246,
    Mansaf = 247,
    Qishda = 248,
    Fiat_Camo = 249,
    Fiat_Cannon = 250,
    Fiat_Gun = 251,
    Lancia_6_Wheels = 252,
    Lancia_Armor_Front = 253,
    Lancia_Armor_Rear = 254,
    Lancia_Camo = 255,
    Lancia_Gun_Dual = 256,
    Lancia_Gun_Rear = 257,
    Lancia_Gun_Single = 258,
    Lancia_Gun_Triple = 259,
    Lancia_Side_Light = 260,
    Lancia_Spare_Tire = 261,
    /// <summary>
    /// Placed after Lancia_Spare_Tire (261) but numbered 175, which fills the value between
    /// WaterWellMap (174) and Apple (176). MP18 below continues at 262.
    /// </summary>
    M1917 = 175,
    MP18 = 262,
    MetalAxe = 263,
    Ammo45Caliber = 264,
    Ammo38Caliber = 265,
    Ammo303Caliber = 266,
    Buckshot = 267,
    Compass = 268,
    SoftWood = 269,
    PlantFibres = 270,
    FrankinsenseBark = 271,
    SilkCocoon = 272,
    Sinew = 273,
    Horn = 274,
    Feathers = 275,
    MuskGland = 276,
    Emerald = 277,
    Sapphire = 278,
    Diamond = 279,
    GoldOre = 280,
    CopperOre = 281,
    IronOre = 282,
    Tallow = 283,
    MuskPowder = 284,
    SinewCord = 285,
    PlantCord = 286,
    SoftLeather = 287,
    HardLeather = 288,
    CopperBar = 289,
    IronBar = 290,
    IncenseResin = 291,
    SilkTwine = 292,
    AcaciaOintment = 293,
    Nuts = 294,
    JuniperBerries = 295,
    Acacia = 296,
    BanditHandBandages = 297,
    BanditWaistClothBelt = 298,
    BanditUpperShirt = 299,
    BanditLowerPants = 300,
    BanditRobeBelt = 301,
    BlackShimagh = 302,
    WoodenKnife = 303,
    StoneKnife = 304,
    BoneKnife = 305,
    DriedPoultry = 306,
    DriedMeat = 307,
    Clay = 308,
    CowHide = 309,
    DonkeyHide = 310,
    GoatHide = 311,
    GreyhoundHide = 312,
    HyenaHide = 313,
    IbexHide = 314,
    LeopardHide = 315,
    LionHide = 316,
    LynxHide = 317,
    OryxHide = 318,
    SheepHide = 319,
    WolfHide = 320,
    ClothArmor = 321,
    GazelleHide = 322,
    DeerHide = 323,
    CopperfitCrossbow = 324,
    HornCrossbow = 325,
    IronCrossbow = 326,
    PrimitiveCrossbow = 327,
    SoftwoodCrossbow = 328,
    Arrows = 329,
}

/// <summary>
/// Internal and explicitly numbered 0 to 3, so LeftBracket is the default.
/// </summary>
internal enum LocalizeCharacter
{
    LeftBracket = 0,
    RightBracket = 1,
    BackSlash = 2,
    ForwardSlash = 3,
}

/// <summary>
/// Word is 0 and the default; Number is 2.
/// </summary>
public enum LocalizedInputType
{
    Word = 0,
    Character = 1,
    Number = 2,
}

/// <summary>
/// Serializable, so Unity can save its public fields as part of a serialized object. Its fields
/// mirror a UI transform's anchors, offsets, pivot and local position, rotation and scale. All
/// fields are Unity value types, so copying the struct copies every number and copies do not affect
/// one another.
/// </summary>
[System.Serializable]
public struct RectTransformData
{
    public Vector2 AnchorMax;
    public Vector2 AnchorMin;
    public Vector3 LocalPosition;
    public Quaternion LocalRotation;
    public Vector3 LocalScale;
    public Vector2 OffsetMax;
    public Vector2 OffsetMin;
    public Vector2 Pivot;
}
