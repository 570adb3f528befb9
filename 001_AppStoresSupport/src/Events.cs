/// <summary>
/// Names the events sent through EventManager; TypingInputPanel raises TypingStarted and
/// TypingEnded as it is enabled and disabled, and UiPanelOptions raises MusicVolumeChanged and
/// listens for MusicVolumeToggle to refresh its sliders.
/// </summary>
public enum Events {
    Pause,
    UnPause,
    LookedAtInteractable,
    LookedAwayFromInteractables,

    TypingStarted,
    TypingEnded,

    PanelOpened,
    PanelClosed,

    StartingNewGame,
    MultiplayerConnectionEstablished,
    MultiplayerConnectionLost,
    InternetConnectionLost,
    InternetConnectionEstablished,
    JoiningSessionStarted,
    SessionNameIsMissing,

    NameIsMissing,

    ControllerChanged,
    UpdateControllerBasedUi,

    RefreshInteractableTips,

    InputOpenMM,
    InputUse,
    InputOpenNavigation,
    InputOpenCart,

    MusicVolumeChanged,
    MusicVolumeToggle,

    BuildModeStarted,
    BuildModeEnded,

    MaterialModeStarted,
    MaterialModeEnded,

    ItemAddedToCart,
    ItemRemovedFromCart,

    CartUpdated,
    ShowImageInfoPanel,
    HideImageInfoPanel,

    OnLoadComplete,

    KeyPressedInTitleSceren
}
