/// <summary>
/// Declares small enums used by other scripts as named choices; FpsCounter, for example, switches
/// on FpsCounterPosition to give its text left, middle or right alignment.
/// </summary>
public enum ADVANCE_BUTTON {
    IS_NEXT,
    IS_SELECT,
    IS_NONE,
    IS_DEFAULT
}

public enum CalibreType {
    Calibre45,
    Calibre38,
    Calibre303,
    Calibre9,
    CalibreBuckshot
}

public enum InteractionIconName {
    Default,
    Delete,
    Cart,
    Edit,
    Manipulate,
    Info,
    Play,
    Pause
}


public enum InteractionMode {
    Material,
    Normal,
    MaterialEdit
}

public enum GameLanguages {
    English,
    Arabic
}

public enum FpsCounterPosition{
    TopRight,
    TopMiddle,
    TopLeft
}

public enum CharacterGroupName {
    Male,
    Female
}

public enum ColorGroupName {
    FrameColors,
    LightColors
}

public enum InnerPanels {
    BROWSE,
    FEATURED,
    NEW,
    POPULAR,
    INFO
}
