/// <summary>
/// Input schemes; UserInfoController, for one, allows the Character and Drone schemes.
/// </summary>
public enum ControllerScheme {
    InGameMenu,
    MainMenu,
    Character,
    ChatWindow,
    MultiInfoPanel,
    Building,
    Drone,
    InspectionPanel
}
