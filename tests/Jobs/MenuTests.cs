using System.IO;
using Xunit;

/// <summary>S4-S10, A1-A12, M1-M2: the main menu's jobs, run through the start on a seeded database.</summary>
public class MenuTests
{
    const string Menu = "click Choose;wait 4;";
    const string Seed = "{\"users\":{\"u1\":{\"fullName\":\"Me Author\",\"email\":\"me@example.org\",\"title\":\"Painter\",\"bio\":\"I paint\",\"photoURL\":\"\",\"country\":\"3\",\"gender\":\"0\",\"website\":\"\",\"facebook\":\"\",\"twitter\":\"\",\"instagram\":\"\",\"youtube\":\"\",\"snapchat\":\"\",\"shopDomain\":\"%SHOP%\",\"accessToken\":\"%SHOP%\",\"userType\":\"%TYPE%\",\"creationDate\":1500000000000},"
        + "\"u2\":{\"fullName\":\"Other Artist\",\"email\":\"o@example.org\",\"title\":\"Sculptor\",\"bio\":\"Stone works\",\"photoURL\":\"\",\"country\":\"5\",\"gender\":\"1\",\"website\":\"https://example.org\",\"facebook\":\"\",\"twitter\":\"\",\"instagram\":\"\",\"youtube\":\"\",\"snapchat\":\"\",\"creationDate\":1510000000000}},"
        + "\"Rooms\":{\"r1\":{\"roomID\":\"r1\",\"roomName\":\"stone garden\",\"authorID\":\"u2\",\"authorName\":\"Other Artist\",\"description\":\"Sculptures\",\"thumbnailURL\":\"\",\"theme\":\"0\",\"size\":\"1\",\"status\":\"0\",\"category\":\"2\",\"country\":\"5\",\"tags\":[\"stone\"],\"creationDate\":1700000000000},"
        + "\"r2\":{\"roomID\":\"r2\",\"roomName\":\"wood hall\",\"authorID\":\"u2\",\"authorName\":\"Other Artist\",\"description\":\"Carvings\",\"thumbnailURL\":\"\",\"theme\":\"0\",\"size\":\"1\",\"status\":\"0\",\"category\":\"1\",\"country\":\"5\",\"tags\":[\"wood\"],\"creationDate\":1690000000000},"
        + "\"r3\":{\"roomID\":\"r3\",\"roomName\":\"my hall\",\"authorID\":\"u1\",\"authorName\":\"Me Author\",\"description\":\"Mine\",\"thumbnailURL\":\"\",\"theme\":\"0\",\"size\":\"0\",\"status\":\"1\",\"category\":\"0\",\"country\":\"3\",\"tags\":[],\"creationDate\":1650000000000},"
        + "\"r4\":{\"roomID\":\"r4\",\"roomName\":\"my other\",\"authorID\":\"u1\",\"authorName\":\"Me Author\",\"description\":\"Mine2\",\"thumbnailURL\":\"\",\"theme\":\"0\",\"size\":\"1\",\"status\":\"1\",\"category\":\"0\",\"country\":\"3\",\"tags\":[],\"creationDate\":1660000000000}},"
        + "\"featured\":{\"rooms\":[\"r1\",\"r1\",\"r1\",\"r1\",\"r1\",\"r1\",\"r1\",\"r3\",\"r1\"],\"users\":[\"u2\"]}}";

    /// <summary>Runs the commands from the main menu as u1 on a fresh copy of the seed; db gets the database file.</summary>
    static string Run(string commands, out string db, bool plus = false)
    {
        var data = Start.NewFolder();
        db = Path.Combine(data, "db.json");
        File.WriteAllText(db, Seed.Replace("%SHOP%", plus ? "shop.example.org" : "").Replace("%TYPE%", plus ? "PLUS" : "FREE"));
        return Start.Run(Menu + commands, data, "--db", db, "--user", "u1:me@example.org");
    }

    static string Run(string commands) => Run(commands, out _);

    static string Json(string db, params string[] path)
    {
        var e = System.Text.Json.JsonDocument.Parse(File.ReadAllText(db)).RootElement;
        foreach (var p in path) e = e.GetProperty(p);
        return e.ToString();
    }

    const string ToScenes = "click StartMenuButton;click SinglePlayerButton;";

    [Fact]
    public void S4_AvatarThenSceneStartsTheGame()
    {
        var output = Run(ToScenes + "show;click NextCharacter;set UiPanelAvatarSelection.playerNameField Ann;click AvatarNextMenuButton;wait 0.2;show;"
            + "click SceneSelectionButton;click StartButton;wait 1;show;wait 6;call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call GameManager.get_CurrentCharacterName;call Dissonance.DissonanceComms.get_LocalPlayerName");
        Assert.Contains("GroupName \"Male\"", output.Split("> click NextCharacter")[0]); // the avatar screen names the chosen group
        Assert.Contains("target \"Studio\"", Start.After(output, "show"));
        Assert.Contains("ProgressText \"", Start.After(output, "wait 1"));
        Assert.Contains("Lobby", Start.After(output, "call UnityEngine.SceneManagement"));
        // the typed name is the character's and the voice's
        Assert.Contains("get_CurrentCharacterName\nAnn\n> call Dissonance.DissonanceComms.get_LocalPlayerName\nAnn", output.Replace("\r", ""));
        // with scene selection off, single player starts the project's game scene; the Guest name is the voice's; in Arabic the group's name is too
        var off = Run("set ProjectScenes.enableSceneSelection False;call UIManager.OpenPanel Options;call UiPanelOptions.SelectNextLanguage;call UnityEngine.SceneManagement.SceneManager.LoadScene 03_MainMenu;wait 1;" + ToScenes
            + "show;call AvatarNextMenuButton.ShowNextPanelCheck;wait 6;call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call Dissonance.DissonanceComms.get_LocalPlayerName");
        Assert.Contains("Gallery_Hall_Small", Start.After(off, "call UnityEngine.SceneManagement"));
        Assert.Contains("Guest_", Start.After(off, "call Dissonance"));
        Assert.Contains("GroupName \"ذكر\"", off);
    }

    [Fact]
    public void S5_PaidSceneStaysLockedWhenTheStoreAnswersUnpaid()
    {
        // The start refuses the store's paid switch, the saved unlock and the client's user type.
        var output = Start.Output(Menu + "set AppStore.TestAnswerPaid True;call UnityEngine.PlayerPrefs.SetInt studio_unlock 1;call GameManager.set_UserType PLUS;" + ToScenes +
            "call AvatarNextMenuButton.ShowNextPanelCheck;wait 0.2;click SceneSelectionButton[1];show;click SceneUnlockPaymentPanel.buyButton;wait 0.5;show");
        Assert.Contains("error: no field AppStore.TestAnswerPaid", output);
        Assert.Contains("error: PlayerPrefs.SetInt is not the player's to change", output);
        Assert.Contains("error: GameManager.set_UserType is not the player's to change", output);
        Assert.Equal(4, output.Split("\nerror:").Length);
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("SceneUnlockPaymentPanel", Start.After(output, "click SceneSelectionButton[1]"));
        Assert.Contains("lockGO", Start.After(output, "wait 0.5"));
    }

    [Fact]
    public void S6_OptionsSetVolumesLanguageAndAreSaved()
    {
        var data = Start.NewFolder();
        var output = Start.Run(Menu + "call UIManager.OpenPanel Options;set UiPanelOptions._musicVolumeSlider 0.3;set UiPanelOptions._mouseSensitivitySlider 0.7;"
            + "call UiPanelOptions.SelectNextLanguage;call LocalizeHandler.get_CurrentLanguage;call UIManager.BackPressed;call MusicToggleButton.HandleSubmit", data);
        Assert.Contains("Arabic", Start.After(output, "call LocalizeHandler"));
        var prefs = File.ReadAllText(Path.Combine(data, "playerprefs.json"));
        Assert.Contains("0.7", prefs);
        Assert.Contains("\"_language\":1", prefs);
    }

    [Fact]
    public void S7_BackPauseAndQuit()
    {
        var output = Run("click OptionsButton;call UIManager.BackPressed;call UIManager.BackPressed;click ExitConfirmationButton;wait 0.1;show;" + ToScenes + "click AvatarNextMenuButton;wait 0.1;call UIManager.BackPressed;call UIManager.BackPressed;wait 0.2;show;click Yes");
        Assert.Matches("\n  ExitConfirmation\r?\n", Start.After(output, "click ExitConfirmationButton"));
        Assert.Contains("MainMenuPanel", Start.After(output, "click ExitConfirmationButton")); // Back from Options returns to the main menu
        Assert.Contains("CharacterSelection", Start.After(output, "call UIManager.BackPressed"));
        Assert.Contains("Application.Quit", Start.After(output, "click Yes"));
        // in a room the pause menu opens the exit confirmation, and the other one leads back to the main menu
        var room = Run("set GameManager.SelectedScene Gallery_Hall_Small;call GameManager.StartGame;wait 6;action OpenNavigationTab;wait 0.5;call UIManager.CloseChannel 0;wait 0.2;call InputTransmitter.get_ActiveScheme;"
            + "action UI_InGamePause;wait 0.5;click ExitConfirmationButton;wait 0.1;show;"
            + "call UIManager.BackPressed;click BackToMainMenuConfirmationButton;wait 0.1;click Yes;wait 1;call UnityEngine.SceneManagement.SceneManager.GetActiveScene");
        Assert.Contains("get_ActiveScheme\nCharacter", room.Replace("\r", "")); // closing the navigation panel's channel gives the character its controls back
        Assert.Matches("\n  ExitConfirmation\r?\n", Start.After(room, "click ExitConfirmationButton"));
        Assert.Contains("03_MainMenu", Start.After(room, "call UnityEngine.SceneManagement"));
    }

    [Fact]
    public void S8_GamepadMovesFocusAndChangesValues()
    {
        const string Selected = "call UnityEngine.EventSystems.EventSystem.get_currentSelectedGameObject;", Down = "axis MoveY -1 joystick;axis MoveY 0 joystick;wait 0.1;",
            Up = "axis MoveY 1 joystick;axis MoveY 0 joystick;wait 0.1;", Right = "axis MoveX 1 joystick;axis MoveX 0 joystick;wait 0.1;",
            Submit = "action Submit joystick;wait 0.2;", Scene = "call UnityEngine.SceneManagement.SceneManager.GetActiveScene;";
        string Downs(int n) => string.Concat(System.Linq.Enumerable.Repeat(Down, n));
        var output = Run("show;action MoveY;wait 0.1;" + Selected + "axis MoveY -1;axis MoveY 0;" + Selected + Down + "wait 0.5;show;"
            + Downs(5) + "action Submit joystick;wait 0.1;" + Selected + "action MoveX joystick;wait 0.1;call LocalizeHandler.get_CurrentLanguage;"
            + Down + Down + Selected + "axis MoveX -1 joystick;axis MoveX 0 joystick;wait 0.1;" + Selected + "call GameSettings.get_MusicVolume");
        Assert.Contains("Hint \"Arrows: move\"", output);
        Assert.Contains("StartMenuButton (GameObject)\n> axis MoveY -1\n> axis MoveY 0\n> call UnityEngine.EventSystems.EventSystem.get_currentSelectedGameObject\nMusicToggleButton", output.Replace("\r", ""));
        var pad = Start.After(output, "show"); // the gamepad's prompts; Submit on Options opens it with Language selected
        Assert.Contains("Button \"A: select\"", pad);
        Assert.Contains("Hint \"Left stick: move\"", pad);
        Assert.Contains("Language (GameObject)", Start.After(pad, "action Submit"));
        Assert.Contains("Arabic", Start.After(output, "call LocalizeHandler"));
        // down from the master volume is the music volume, whose value a horizontal move steps by a tenth
        Assert.Contains("musicVolumeSlider (GameObject)\n> axis MoveX -1 joystick", output.Replace("\r", ""));
        Assert.Contains("musicVolumeSlider (GameObject)\n> call GameSettings.get_MusicVolume\n0.9", output.Replace("\r", ""));
        // from the language screen into a game: the language chosen, Start, single player, the avatar's Next, the first scene, Start;
        // then Pause, back to the main menu and out through the confirmations
        const string Language = "wait 0.5;" + Down + Down + Submit + "wait 4;";
        var single = Start.Run(Language + Submit + Submit + Downs(4) + Submit + Selected + Down + Submit + "wait 8;" + Scene
            + "action UI_InGamePause joystick;wait 0.3;" + Selected + Submit + Submit + "wait 2;" + Scene
            + Up + Selected + Downs(7) + Selected + Submit + Submit);
        Assert.Contains("SceneSelectionButton(Clone) (GameObject)", single);
        Assert.Contains("Lobby", Start.After(single, "wait 8"));
        Assert.Contains("BackToMainMenuConfirmationButton (GameObject)", Start.After(single, "action UI_InGamePause"));
        Assert.Contains("03_MainMenu\n", Start.After(single, "wait 2").Replace("\r", ""));
        Assert.Contains("StartMenuButton (GameObject)", Start.After(single, "axis MoveY 1 joystick")); // nothing above it: the search fields are the lists' own
        Assert.Contains("ExitConfirmationButton (GameObject)", Start.After(single, "wait 2"));
        Assert.Contains("Application.Quit", Start.After(single, "wait 2"));
        // as a multiplayer host: Start, multiplayer, the avatar's Next, the create tab, Create, the first scene's Start
        var host = Start.Run(Language + Submit + Down + Submit + Downs(4) + Submit + Submit + Submit + Down + Submit + "wait 8;" + Scene + "call BoltNetwork.get_isServer");
        Assert.Contains("Lobby\n> call BoltNetwork.get_isServer\nTrue", host.Replace("\r", ""));
        // with the title screen on, a key opens the main menu, the pause press included; another press leaves it open
        var title = Run("set ProjectSettings.enableTitleScreen True;call UnityEngine.SceneManagement.SceneManager.LoadScene 03_MainMenu;wait 1;show;action UI_InGamePause joystick;wait 0.1;show;action UI_InGamePause joystick;wait 0.1;show");
        Assert.Contains("TitleScreenPanel", Start.After(title, "wait 1"));
        Assert.DoesNotContain("TitleScreenPanel", Start.After(title, "action UI_InGamePause"));
        Assert.Contains("MainMenuPanel", Start.After(title, "action UI_InGamePause"));
        // scene selection starts on the first shown scene's button, and a move right reaches the next (Studio, locked): its payment panel, on buy
        var scenes = Run("action MoveY joystick;wait 0.1;" + ToScenes + "click AvatarNextMenuButton;wait 0.5;"
            + "call HorizontalScrollRectScroller.Initialize 1;call HorizontalScrollRectScroller.UpdateScroll 0 true;call UnityEngine.UI.ScrollRect.get_normalizedPosition;" + Selected + Right + "show;" + Selected);
        Assert.DoesNotContain("NaN", scenes); // a row of one scene stays at its start
        Assert.Contains("SceneSelectionButton(Clone) (GameObject)\n> axis MoveX 1 joystick", scenes.Replace("\r", ""));
        Assert.Contains("SceneUnlockPaymentPanel", Start.After(scenes, "axis MoveX 0"));
        Assert.Contains("buyButton (GameObject)", Start.After(scenes, Selected.TrimEnd(';')));
        // the author's catalogue scrolls back to the top on a category change
        var catalogue = Run(FirstRoom + "click BuildButton;wait 6;action OpenBuildMode joystick;wait 0.5;click CategoryButton[0];wait 1;call UnityEngine.UI.ScrollRect.get_normalizedPosition;click CategoryButton[1];wait 1;call UnityEngine.UI.ScrollRect.get_normalizedPosition;"
            + "call ScrollRectScroller.UpdateScroll 0;call UnityEngine.UI.ScrollRect.get_normalizedPosition");
        Assert.Contains("(0.0, 1.0)", Start.After(catalogue, "call UnityEngine.UI.ScrollRect"));
        Assert.DoesNotContain("NaN", catalogue); // a category of one row stays at the top, also when the scroller jumps to its item

        // in a room, by moves and Submit: the author picks a catalogue category beside the slots (Lights, then Artworks; the panel opens on the first), places its first slot's
        // frame; on its edit panel (its rows above Apply) types the title, steps the scale, picks the gallery for an upload into the image row,
        // and applies the edit (saved with all three)
        const string Build = FirstRoom + "click BuildButton;wait 6;", Place = "axis Vertical_Mouse -2;axis Vertical_Mouse 0;action ConfirmBuildPlacement;wait 0.2;action CancelBuildPlacement;wait 0.5;action SecondInteract joystick;wait 0.3;";
        const string Left = "axis MoveX -1 joystick;axis MoveX 0 joystick;wait 0.1;";
        string Ups(int n) => string.Concat(System.Linq.Enumerable.Repeat(Up, n));
        var built = Run(Build + "action OpenBuildMode joystick;wait 0.5;" + Right + Submit + "show;" + Right + Submit + Selected + Submit + Place + Ups(5)
            + "set EntityStringFieldGroup[0]._stringInputField Blue nude;" + Ups(6) + Right + Right + Downs(4) + Right + Submit + Left + Up + Up
            + "set NativeGallery.NextPath " + Path.Combine(System.AppContext.BaseDirectory, "data", "artwork2.png") + ";" + Submit + "wait 1;" + Down + Up + Submit + "call UIManager.BackPressed;wait 0.3", out var db);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(built.Split("> show")[1].Split("\n> ")[0], "BuildSlot\\(Clone\\)")); // Lights' one slot
        Assert.Contains("BuildSlot(Clone) (GameObject)", Start.After(built, Selected.TrimEnd(';')));
        Assert.Matches("_imagesUrls[^\\]]*firebasestorage[^\\]]*\\.jpg", File.ReadAllText(db));
        Assert.Contains("Blue nude", File.ReadAllText(db));
        Assert.Matches("_scale[^:]*:[^:]*:1\\.5", File.ReadAllText(db));
        // a visitor's full-screen player, from its play button down to mute and the volume slider, then up to the HUD
        var player = Run("set GameManager.SelectedScene Gallery_Hall_Small;call GameManager.StartGame;wait 6;call NavigationManager.Teleport Gallery;wait 1;action Interact;wait 0.5;action InteractSecond joystick;wait 0.5;"
            + Submit + "call UniversalMediaPlayer.get_IsPlaying;" + Down + Submit + "call UniversalMediaPlayer.get_Volume;" + Down + Right + "call UniversalMediaPlayer.get_Volume;" + Up + Up + Up + Selected + Right + Selected);
        Assert.Contains("get_IsPlaying\nFalse", player);
        Assert.Contains("get_Volume\n0\n", player);
        Assert.Contains("get_Volume\n10\n", player);
        // above the panels, the HUD's top buttons in a row
        Assert.Contains("CamButton(Clone) (GameObject)", Start.After(player, "axis MoveY 1 joystick"));
        Assert.EndsWith("NavigationButton(Clone) (GameObject)\n> quit\n", player);
        // a Plus author applies the walls' second material (Wood), picked by moves
        Run(FirstRoom + "click BuildButton;wait 6;action OpenMaterialActions joystick;wait 0.3;" + Submit + Down + Submit + "axis Move_Vertical 1;wait 2.5;axis Move_Vertical 0;wait 0.5;action ApplyMaterial;wait 0.2;"
            + "action CancelMaterial;wait 0.2;call UIManager.BackPressed;wait 0.3", out db, plus: true);
        Assert.Matches("WallN.*EditableMaterial.*_selectedMaterial.{1,12}:2", File.ReadAllText(db));
        // the author places a Screen (Artworks' second slot), steps its volume down on the edit panel's slider and applies it
        Run(Build + "action OpenBuildMode joystick;wait 0.5;" + Submit + Down + Submit + Place + Up + Up + Right + Left + Down + Down + Submit + "call UIManager.BackPressed;wait 0.3", out db);
        Assert.Matches("_volume[^:]*:90", File.ReadAllText(db));

        // M2: a hosted session's row lies beside the join tab, so a move reaches its join button; when the rows are rebuilt under it,
        // a move brings the focus back to the tab, the next reaches the new row, and Submit joins
        var joined = Run(Host + "call UnityEngine.SceneManagement.SceneManager.LoadScene 03_MainMenu;wait 1;action MoveY joystick;wait 0.1;" + Submit + Down + Submit + Downs(4) + Submit
            + Down + Submit + "wait 2.5;" + Right + Selected + "wait 2;" + Right + Selected + Right + Submit + "wait 2;" + Scene);
        Assert.Contains("joinButton (GameObject)\n> wait 2", joined.Replace("\r", ""));
        Assert.Contains("JoinSessionButton (GameObject)", joined);
        Assert.Contains("Lobby", Start.After(joined, "call UnityEngine.SceneManagement"));

        // A8: the delete confirmation's yes and no in a column: from the menu's My Rooms, a room's delete and yes (selected first) delete it,
        // then the other room's delete and No keep it
        var deleted = Run("wait 0.5;action MoveY joystick;wait 0.1;" + Downs(6) + Submit + "wait 0.5;" + Right + Right + Right + Submit + Submit + "wait 0.5;"
            + Down + Right + Right + Submit + Down + Selected + Submit + "wait 0.5", out var roomsDb);
        Assert.Contains("no (GameObject)", deleted);
        var left = File.ReadAllText(roomsDb);
        Assert.Contains("\"r3\"", left);
        Assert.DoesNotContain("\"r4\"", left);

        // A10: the filter bar's buttons, its open menu's entries and a browse page's cells each in a column beside the list's: a gamepad
        // browses public rooms, opens the country menu, turns All off and one country on, and opens the page's second room
        var browsed = Run("wait 0.5;action MoveY joystick;wait 0.1;" + Downs(5) + Submit + Submit + "wait 0.5;" + Right + Right + Down + Submit + Right + Up + Submit
            + Downs(6) + Submit + "wait 0.5;" + Right + Down + Submit + "wait 0.3;show");
        Assert.Contains("description \"Carvings\"", Start.After(browsed, "show"));

        // A5: the room's fields in the create panel's column, the name first: from My Rooms' create button, a gamepad names the room,
        // opens the category's list and picks the second, and creates it
        Run("wait 0.5;action MoveY joystick;wait 0.1;" + Downs(6) + Submit + "wait 0.5;" + Right + Up + Up + Submit + "set CreateRoomPanel.roomName Gamepad Hall;"
            + Downs(3) + Submit + Down + Submit + Downs(5) + Submit + "wait 1", out var createdDb);
        Assert.Matches("\"category\": \"1\",[^}]*\"roomName\": \"gamepad hall\"", File.ReadAllText(createdDb));

        // A10, A12: with My Rooms open behind, public rooms' browse page keeps its places: Right from the Browse tab reaches the first cell
        // and Right from it the filter bar; the report panel's reasons, email and send in its column: from that first room, a gamepad reaches
        // its report button, ticks the second reason, types the email into its field and sends
        var reported = Run("wait 0.5;action MoveY joystick;wait 0.1;" + Downs(6) + Submit + "wait 0.5;" + Up + Submit + Submit + "wait 0.5;" + Right + Selected + Right + Selected + Left
            + Submit + "wait 0.3;" + Downs(10) + Submit + Down + Submit + Downs(2) + "set ReportPanel.email pad@example.org;" + Down + Submit + "wait 0.3", out var reportDb);
        Assert.Contains("GalleryCell(Clone) (GameObject)\n> axis MoveX 1 joystick\n> axis MoveX 0 joystick\n> wait 0.1\n> call UnityEngine.EventSystems.EventSystem.get_currentSelectedGameObject\ncategoryButton", reported.Replace("\r", ""));
        Assert.Matches("\"from\": \"pad@example.org\",\\s+\"reason\": \"Copyright\",\\s+\"roomID\": \"r1\"", File.ReadAllText(reportDb));
    }

    [Fact]
    public void S9_NoticesToastsHelpAndFps()
    {
        var output = Run("call UIManager.OpenPanel CharacterSelection;set UiPanelAvatarSelection.playerName;call AvatarNextMenuButton.ShowNextPanelCheck;wait 0.1;show;"
            + "set GameManager.internetConnectionEstablished False;call EventManager.Trigger InternetConnectionLost;show;"
            + "set GameManager.internetConnectionEstablished True;call EventManager.Trigger InternetConnectionEstablished;call UIManager.OpenPanel Help;wait 0.1;show");
        Assert.Contains("Text \"Please enter your name\"", Start.After(output, "show"));
        Assert.Contains("FPS\"", output);
        Assert.Contains("Text \"No internet connection\"", Start.After(output, "call EventManager.Trigger InternetConnectionLost"));
        var last = Start.After(output, "call UIManager.OpenPanel Help");
        Assert.DoesNotContain("No internet connection", last);
        Assert.Contains("Body \"Walk with the arrows", last);
    }

    [Fact]
    public void S10_Benchmark03SpawnsItsTexts()
    {
        var output = Run("set TMPro.Examples.Benchmark03.enabled True;wait 0.1;show");
        Assert.Equal(12, System.Text.RegularExpressions.Regex.Matches(output, "New Game Object \"@\"").Count);
    }

    [Fact]
    public void A1_EditAccountValidatesAndSaves()
    {
        var output = Run("call UIManager.OpenPanel EditAccountPanel;wait 0.2;show;set TMPro.TMP_InputField[2].text abc;click EditData;show;click Close;"
            + "set TMPro.TMP_InputField[2].text;set TMPro.TMP_InputField[0].text Me Painter;click EditData;wait 0.2", out var db);
        Assert.Contains("Input \"Painter\"", output);
        Assert.Contains("Message \"Please enter matching passwords\"", Start.After(output, "set TMPro.TMP_InputField[2].text abc"));
        Assert.Equal("Me Painter", Json(db, "users", "u1", "fullName"));
    }

    [Fact]
    public void A2_SignOutLeavesForTheLogin()
    {
        var output = Run("call DatabaseManager.get_UserID;call SignOut.OnSignOut;wait 0.2;call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call DatabaseManager.get_UserID");
        Assert.Contains("get_UserID\nu1", output.Replace("\r", ""));
        var after = Start.After(output, "call UnityEngine.SceneManagement");
        Assert.Contains("02_Login", after);
        Assert.DoesNotContain("u1", after);
    }

    [Fact]
    public void A3_AccessDataFollowsTheUserRecord()
    {
        const string create = "call GameManager.get_UserType;call GameManager.get_CanUseShopify;call UIManager.OpenPanel CreateRoomPanel;set CreateRoomPanel.roomName Studio room;set CreateRoomPanel.theme 2;click Create;wait 0.5";
        var plus = Run(create, out var plusDb, plus: true);
        Assert.Contains("PLUS\n> call GameManager.get_CanUseShopify\nTrue", plus.Replace("\r", ""));
        Assert.Contains("\"theme\": \"2\"", File.ReadAllText(plusDb));
        var free = Run(create, out var freeDb);
        Assert.Contains("FREEUSER\n> call GameManager.get_CanUseShopify\nFalse", free.Replace("\r", ""));
        var rooms = File.ReadAllText(freeDb);
        Assert.Contains("\"theme\": \"1\"", rooms);
        Assert.Contains("\"userType\": \"FREEUSER\"", rooms);
    }

    [Fact]
    public void A4_ActivationCodeIsRefusedAndShown()
    {
        const string Activate = "call UIManager.OpenPanel PlusSubscribeDialogPanel;set PlusSubscriptionPanel.activationCodeInput ABC-123;click PlusSubscriptionPanel.activateButton;wait 0.2;show";
        Assert.Contains("Message \"ERROR: Invalid activation code\"", Run(Activate));
        // in a room, the room's own popup shows it
        Assert.Contains("Message \"ERROR: Invalid activation code\"", Run("set GameManager.SelectedScene Gallery_Hall_Small;call GameManager.StartGame;wait 6;" + Activate));
    }

    [Fact]
    public void A5_CreateRoomRefusesBadNamesThenCreates()
    {
        var output = Run("click MyRoomsPanelButton;click CreateRoomPanelButton;click Create;show;click Close;set CreateRoomPanel.roomName my hall قاعة;click Create;show;click Close;"
            + "set CreateRoomPanel.roomName New Hall;set CreateRoomPanel.tags Oil, Canvas;click Create;wait 1;show", out var db);
        Assert.Contains("Message \"Please enter room name\"", output);
        Assert.Contains("Message \"Fields can either be in english, or arabic but not both\"", Start.After(output, "set CreateRoomPanel.roomName my hall"));
        Assert.Contains("roomName \"new hall\"", Start.After(output, "wait 1"));
        Assert.Matches("\"oil\",\\s+\"1\": \"canvas\"", File.ReadAllText(db));
    }

    const string FirstRoom = "call UIManager.OpenPanel MyRoomsPanel;wait 0.3;";

    [Fact]
    public void A6_MyRoomsSortFilterAndPublish()
    {
        var output = Run(FirstRoom + "action MoveY;wait 0.1;call UnityEngine.EventSystems.EventSystem.get_currentSelectedGameObject;action Submit;wait 0.2;show;" + FirstRoom + "click FilterBar.sortByButton;click SortingOption[3];wait 0.3;show;click MyRoomStrip[0].isPublicToggle;wait 0.3;show;"
            + "click FilterBar.categoryButton;wait 0.1;click Category[1];click Category[1];wait 0.3;show", out var db);
        Assert.Contains("EditButton (GameObject)", Start.After(output, "action MoveY")); // the listed strip's, after the reloads
        Assert.Contains("Display \"my hall\"", Start.After(output, "action Submit")); // it opens its room's edit panel
        var sorted = Start.After(output, "click SortingOption[3]");
        Assert.True(sorted.IndexOf("\"my other\"") < sorted.IndexOf("\"my hall\""));
        Assert.Contains("Status \"Public\"", Start.After(output, "click MyRoomStrip[0]"));
        Assert.Equal("0", Json(db, "Rooms", "r4", "status"));
        Assert.DoesNotContain("MyRoomStrip", Start.After(output, "click Category[1]"));
    }

    [Fact]
    public void A7_EditRoomSaves()
    {
        var output = Run(FirstRoom + "click EditButton;wait 0.2;set EditRoomPanel.description Big paintings;click Edit;wait 0.3;click MyRoomStrip[1].EditButton;wait 0.2;show", out var db);
        Assert.Equal("Big paintings", Json(db, "Rooms", "r3", "description"));
        Assert.Contains("Display \"my other\"", Start.After(output, "show"));
    }

    [Fact]
    public void A8_DeleteRoom()
    {
        // r3 was featured too: it leaves the featured list, which then opens on the rooms that remain
        var output = Run(FirstRoom + "click DeleteButton;click DeleteRoomConfirmation.yes;wait 0.5;show;click PublicRoomsPanelButton;wait 0.5;show", out var db);
        Assert.Contains("Room deleted", output);
        Assert.DoesNotContain("\"r3\"", File.ReadAllText(db));
        Assert.DoesNotContain("MY HALL", Start.After(output, "click PublicRoomsPanelButton"));
    }

    [Fact]
    public void A9_BuildMyRoomAsAuthor()
    {
        var output = Run(FirstRoom + "click BuildButton;wait 6;call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call GameManager.get_IsAuthorMode;call GameManager.get_RoomID");
        Assert.Contains("Gallery_Hall_Small\n> call GameManager.get_IsAuthorMode\nTrue\n> call GameManager.get_RoomID\nr3", output.Replace("\r", ""));
    }

    [Fact]
    public void A10_BrowsePublicRoomsAndArtists()
    {
        var output = Run("click PublicRoomsPanelButton;wait 0.5;click PublicRoomsPanel.browseButton;wait 0.5;show;call UIManager.OpenPanel ArtistsPanel;click ArtistsPanel.browseButton;wait 0.5;show;"
            + "click FilterBar[1].countryButton;click AllSelector;click Country[3];wait 0.5;show;call ArtistsPanel.ShowSearch"); // the artists' search view, without an enter button
        Assert.Contains("\"STONE GARDEN\"", Start.After(output, "click PublicRoomsPanel.browseButton"));
        Assert.DoesNotContain("MY HALL", Start.After(output, "click PublicRoomsPanel.browseButton"));
        Assert.Contains("\"OTHER ARTIST\"", Start.After(output, "click ArtistsPanel.browseButton"));
        // the artists' country menu filters them by their country
        Assert.Contains("\"ME AUTHOR\"", Start.After(output, "click Country[3]"));
        Assert.DoesNotContain("OTHER ARTIST", Start.After(output, "click Country[3]"));
    }

    [Fact]
    public void A11_FeaturedRoomsAndArtists()
    {
        var output = Run("call UIManager.OpenPanel PublicRoomsPanel;wait 0.5;show;call UIManager.OpenPanel ArtistsPanel;wait 0.5;show");
        Assert.Contains("galleryTitle \"STONE GARDEN\"", Start.After(output, "call UIManager.OpenPanel PublicRoomsPanel"));
        Assert.Contains("\"OTHER ARTIST\"", Start.After(output, "call UIManager.OpenPanel ArtistsPanel"));
    }

    [Fact]
    public void A12_GalleryInfoAndReport()
    {
        const string Report = "click PublicRoomsPanel.reportButton;wait 0.2;set ReportPanel.email a@example.org;";
        var output = Run("call UIManager.OpenPanel PublicRoomsPanel;wait 0.5;click GalleryCell;wait 0.3;show;" + Report + "click ReportPanel.sendButton;wait 0.3;"
            + Report + "click Toggle[1];click ReportPanel.sendButton;wait 0.3", out var db);
        Assert.Contains("description \"Sculptures\"", Start.After(output, "click GalleryCell"));
        // with none ticked, the first reason is
        Assert.Matches("\"reason\": \"Offensive content\",\\s+\"roomID\": \"r1\"", File.ReadAllText(db));
        Assert.Matches("\"reason\": \"Copyright\",\\s+\"roomID\": \"r1\"", File.ReadAllText(db));
        // a room viewed after another is entered once, as itself: its print for sale starts once
        var entered = Run("call UIManager.OpenPanel PublicRoomsPanel;wait 0.5;click GalleryCell;wait 0.3;click BackButton;click GalleryCell[7];wait 0.3;click GalleryInfoPanel.enterButton;wait 6;call GameManager.get_RoomID");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(entered, "product ID is there"));
        Assert.Contains("get_RoomID\nr3", entered.Replace("\r", ""));
    }

    const string Host = "click StartMenuButton;click MultiPlayerButton;click AvatarNextMenuButton;"
        + "click CreateSessionButton;set CreateSessionPanel.CreatedSessoinName Evening show;click Create;wait 0.2;click SceneSelectionButton;click StartButton;wait 8;call BoltNetwork.get_isServer;";

    [Fact]
    public void M1_HostASession()
    {
        var output = Run(Host + "call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call GameManager.get_CurrentSessionName");
        // the session takes the name typed into its field
        Assert.Contains("True\n> call UnityEngine.SceneManagement.SceneManager.GetActiveScene\nLobby\n> call GameManager.get_CurrentSessionName\nEvening show", output.Replace("\r", ""));
    }

    [Fact]
    public void M2_ListAndJoinTheHostedSession()
    {
        // the host is in room r3; the joiner, in another room and scene before, takes the session's room and scene
        var output = Run("set GameManager.RoomID r3;" + Host + "call UnityEngine.SceneManagement.SceneManager.LoadScene 03_MainMenu;wait 1;click StartMenuButton;click MultiPlayerButton;click AvatarNextMenuButton;"
            + "click JoinSessionButton;wait 2.5;show;set GameManager.RoomID other;set GameManager.SelectedScene Gallery_Hall_Small;click SessionStrip.joinButton;wait 2;call BoltNetwork.get_isConnected;call UnityEngine.SceneManagement.SceneManager.GetActiveScene;call BoltEntity[1].get_isOwner;call GameManager.get_RoomID;call GameManager.get_SelectedScene");
        Assert.Matches("SessionStrip\\(Clone\\)\\s+joinButton\\s+sessionName \"Evening show\"", Start.After(output, "wait 2.5"));
        // the client loads the session's scene, where it spawns its own avatar
        Assert.Contains("True\n> call UnityEngine.SceneManagement.SceneManager.GetActiveScene\nLobby\n> call BoltEntity[1].get_isOwner\nTrue", Start.After(output, "call BoltNetwork.get_isConnected").Replace("\r", ""));
        Assert.Contains("get_RoomID\nr3\n> call GameManager.get_SelectedScene\nLobby", output.Replace("\r", ""));
    }
}
