// The main menu scene (03_MainMenu): the UIManager's canvas with the menu panels, and the
// prefabs that the menu panels instantiate.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject sceneButtonPrefab, sessionStripPrefab, galleryCellPrefab, gridPrefab, roomStripPrefab, messagePrefab;
    static GameObject allTogglePrefab, categoryPrefab, countryPrefab, socialIconPrefab;

    static void MakeMenuPrefabs()
    {
        sceneButtonPrefab = Engine.Prefab("SceneSelectionButton", go => go.AddComponent<SceneSelectionButton>());
        // the rows' buttons call their row, as the prefabs' persistent calls do
        sessionStripPrefab = Engine.Prefab("SessionStrip", go =>
        {
            var strip = go.AddComponent<SessionStrip>();
            var join = Make<Button>("joinButton", go.transform);
            UnityEditor.Events.UnityEventTools.AddPersistentListener(join.onClick, strip.JoinClicked);
            Set(strip, "joinButton", join);
        });
        galleryCellPrefab = Engine.Prefab("GalleryCell", go => { go.AddComponent<Button>(); go.AddComponent<GalleryCell>(); });
        // a page's cells in a column beside its list's (the stand-in lays out rows and columns, not grids)
        gridPrefab = Engine.Prefab("Grid", go =>
        {
            go.AddComponent<VerticalLayoutGroup>().spacing = Row;
            go.transform.localPosition = new Vector3(Row * 5, -Row, 0);
        });
        roomStripPrefab = Engine.Prefab("MyRoomStrip", go =>
        {
            var strip = go.AddComponent<MyRoomStrip>();
            Set(strip, "toggleText", Make<Text>("Status", go.transform).gameObject.AddComponent<I2.Loc.Localize>());
            // the row's buttons beside each other: edit, build, delete, then its public toggle
            var row = new Selectable[] { strip.EditButton = Wire("EditButton", go.transform, strip.EditClicked), Wire("BuildButton", go.transform, strip.BuildClicked),
                Wire("DeleteButton", go.transform, strip.DeleteClicked), Make<Toggle>("isPublicToggle", go.transform) };
            Set(strip, "isPublicToggle", row[3]);
            for (int i = 0; i < row.Length; i++) row[i].transform.localPosition = new Vector3(Row * i, 0, 0);
        });
        messagePrefab = Engine.Prefab("AnnouncedMsg", go => Set(go.AddComponent<AnnouncedMsg>(), "textMsg", Make<Text>("Text", go.transform).gameObject.AddComponent<I2.Loc.Localize>()));
        socialIconPrefab = Engine.Prefab("SocialIcon", go => { go.AddComponent<Image>(); go.AddComponent<SocialIcon>(); });
        GameObject Toggle<T>(string name) where T : Component => Engine.Prefab(name, go =>
        {
            go.AddComponent<Toggle>();
            Make<TextMeshProUGUI>("Label", go.transform);
            go.AddComponent<T>();
        });
        allTogglePrefab = Toggle<AllSelector>("All");
        categoryPrefab = Toggle<Category>("Category");
        countryPrefab = Toggle<Country>("Country");
    }

    static T Panel<T>(Transform parent, string name, UI_Panels type, int channel = 0) where T : UiPanel
    {
        var panel = Make<T>(name, parent, false);
        panel.PanelType = type;
        panel.Channel = channel;
        return panel;
    }

    /// <summary>A button inside its own group object, for code that shows or hides the button's parent.</summary>
    static T Grouped<T>(string name, Transform parent) where T : Component => Make<T>(name, Make(name + "Group", parent).transform);

    /// <summary>A room panel's fields in the code's order (the size in its group, which shows for a theme with sizes), then its button.</summary>
    static Selectable[] RoomFields(UiPanel panel, Button button)
    {
        var size = Grouped<TMP_Dropdown>("size", panel.transform);
        Set(panel, "size", size);
        return Held(panel, "roomName", "thumbnailURL", "description", "category").Append(size).Concat(Held(panel, "theme", "status", "tags")).Append(button).ToArray();
    }

    /// <summary>A button on go whose OnClick makes these calls, as a scene's persistent calls.</summary>
    static Button Wire(GameObject go, params UnityAction[] calls)
    {
        var button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        foreach (var call in calls) UnityEditor.Events.UnityEventTools.AddPersistentListener(button.onClick, call);
        return button;
    }

    static Button Wire(string name, Transform parent, params UnityAction[] calls) => Wire(Make(name, parent), calls);

    /// <summary>Buttons held in fields of owner, each wired to its call.</summary>
    static Button[] Wired(Component owner, params (string field, UnityAction call)[] buttons)
        => buttons.Select(b => { var button = Wire(b.field, owner.transform, b.call); Set(owner, b.field, button); return button; }).ToArray();

    /// <summary>Selectables held in fields of owner, each of its field's type on a child named after the field, as the code uses them.</summary>
    static Selectable[] Held(Component owner, params string[] fields)
        => fields.Select(field => (Selectable)Placed(owner, field, Field(owner, field).FieldType, 0, 0)).ToArray();

    /// <summary>A panel opened over another sits beside it, so that moves stay in its column.</summary>
    static void Beside(Component panel) => panel.transform.localPosition = new Vector3(Row * 5, 0, 0);

    /// <summary>A panel's selectables in its column, the first of them selected when it opens.</summary>
    static void Column(UiPanel panel, params Selectable[] items)
    {
        Column(items);
        panel.firstSelectedUiElement = items[0];
    }

    /// <summary>A confirmation beside what it opens over: yes leaves (out of the game, or back to the main menu), no closes it.</summary>
    static void Confirmation(UiPanelConfirmations panel)
    {
        Beside(panel);
        Column(panel, Wire("Yes", panel.transform, panel.PanelType == UI_Panels.ExitConfirmation ? panel.ExitGame : (UnityAction)panel.BackToMainMenu), Wire("No", panel.transform, panel.Close));
    }

    /// <summary>A button that opens a panel, or closes it when open.</summary>
    static Button Switch(UI_Panels panel, Transform parent)
    {
        var button = Make<Button>(panel + "Button", parent);
        button.gameObject.AddComponent<MenuSwitchButton>().panel = panel;
        return button;
    }

    /// <summary>A reference that the scene leaves empty (an optional element that this panel lacks).</summary>
    static T Missing<T>(T missing) where T : Object
    {
        Object.DestroyImmediate(missing is Component c ? c.gameObject : missing);
        return missing;
    }

    static void BuildMainMenu()
    {
        FrameworkLoader();
        // the scene's own event system first, so that it takes the UI input before the menus do
        EventSystem();
        var canvas = Make("MainMenu").transform;
        canvas.gameObject.AddComponent<CanvasScaler>();
        canvas.gameObject.AddComponent<PanelsWizard>();
        Popup(canvas);
        var announce = Make<AnnouncePanel>("AnnouncePanel", canvas);
        announce.MsgPrefab = messagePrefab;
        Make<NetworkingAnnouncer>("NetworkingAnnouncer", canvas).announcePanel = announce;
        Make<AudioSource>("ProjectMusicPlayer", canvas).gameObject.AddComponent<ProjectMusicPlayer>();

        // the wizard: main menu, session type, avatar, sessions, scenes, public rooms, artists
        var main = Panel<UiPanelMainMenu>(canvas, "MainMenuPanel", UI_Panels.MainMenu);
        main.OpenOnStart = true;
        var start = Make<FButton>("StartMenuButton", main.transform);
        start.onClick.AddListener(start.gameObject.AddComponent<StartMenuButton>().ShowPanel);
        main.firstSelectedUiElement = start;
        Set(main, "exitButton", Make<Button>("ExitButton", main.transform).gameObject);
        Make<CloseApp>("CloseApp", main.transform);
        Make<MusicToggleButton>("MusicToggleButton", main.transform);
        Make<Button>("SignOut", main.transform).gameObject.AddComponent<SignOut>();
        Make<UpdateUserData>("UpdateUserData", main.transform);
        Make<ProjectVersionLocalized>("ProjectVersionLocalized", main.transform).gameObject.AddComponent<CustomLocalizer>().term = "Version";
        foreach (var panel in new[] { UI_Panels.PublicRoomsPanel, UI_Panels.MyRoomsPanel, UI_Panels.EditAccountPanel, UI_Panels.Options, UI_Panels.Help, UI_Panels.ExitConfirmation })
            Switch(panel, main.transform);
        Column(main.GetComponentsInChildren<Selectable>(true));
        Prompts(main.transform);
        Make<ShowHelpPanelIfNeeded>("HelpNotice", main.transform);
        Make<TextMeshProUGUI>("FpsCounter", canvas).gameObject.AddComponent<FpsCounter>();
        // the no-connection notice that FrameworkLoader adds when a connection is required, here
        // also without, so that its events can be raised (the example runs offline)
        if (Object.FindObjectOfType<NotificationsPanelHandler>() == null) Object.Instantiate(notificationsPrefab);
        // TMPro's Benchmark03, left disabled: enabling it spawns its text objects
        Make<TMPro.Examples.Benchmark03>("Benchmark03").enabled = false;

        var session = Panel<UiPanelSessionType>(canvas, "SessionPlayers", UI_Panels.SessionPlayers);
        var types = new[] { SessionType.SinglePlayer, SessionType.MultiPlayer }.Select(type =>
        {
            var button = Make<SessionTypeMenuButton>(type + "Button", session.transform); // SinglePlayerButton, MultiPlayerButton
            button.sessionType = type;
            return button;
        }).ToArray();

        var avatar = Panel<UiPanelAvatarSelection>(canvas, "CharacterSelection", UI_Panels.CharacterSelection);
        // each session type's button picks it, then the avatar screen opens
        Column(session, types.Select(type => Wire(type.gameObject, type.ShowPanel, avatar.Open)).ToArray());
        var selector = Make<CharacterSelector>("CharacterSelector", avatar.transform);
        Set(avatar, "genderText", Make<Text>("GroupName", avatar.transform).gameObject.AddComponent<I2.Loc.Localize>()); // the chosen group's name
        var characters = new[] { Wire("PreviousCharacter", avatar.transform, selector.PreviousCharacter, avatar.UpdateUI),
            Wire("NextCharacter", avatar.transform, selector.NextCharacter, avatar.UpdateUI), Wire("SwitchGroups", avatar.transform, selector.SwitchGroups, avatar.UpdateUI) };
        var playerNameField = Make<InputField>("PlayerNameField", avatar.transform);
        playerNameField.onValueChanged.AddListener(selector.SetCharacterName); // a typed name and the Guest name that AfterOpen writes
        Set(avatar, "playerNameField", playerNameField);
        var playerName = playerNameField.textComponent; // the field's text, as the scene links it
        Set(avatar, "playerName", playerName);
        var next = Make<AvatarNextMenuButton>("NextButton", avatar.transform);
        Set(next, "playerName", playerName);
        Set(avatar, "nextButton", next.gameObject);
        var avatarBack = Make<AvatarBackMenuButton>("BackButton", avatar.transform);
        Set(avatar, "backButton", avatarBack.gameObject);
        Column(avatar, characters.Concat(new Selectable[] { playerNameField, Wire(next.gameObject, next.ShowNextPanelCheck), Wire(avatarBack.gameObject, avatarBack.ShowPanel) }).ToArray());

        var multiplayer = Panel<MultiplayerPanel>(canvas, "MultiplayerSession", UI_Panels.MultiplayerSession);
        // its tabs open the create and join panels beside them
        var multiplayerBack = Make<MultiplayerSessionBackButton>("BackButton", multiplayer.transform);
        var tabs = new Selectable[] { Switch(UI_Panels.CreateSession, multiplayer.transform), Switch(UI_Panels.JoinSession, multiplayer.transform), Wire(multiplayerBack.gameObject, multiplayerBack.ShowPanel) };
        Column(multiplayer, tabs);
        var createSession = Panel<CreateSessionPanel>(multiplayer.transform, "CreateSession", UI_Panels.CreateSession, 1);
        Beside(createSession);
        var sessionNameField = Make<InputField>("CreatedSessoinName", createSession.transform);
        Set(createSession, "CreatedSessoinName", sessionNameField);
        Set(createSession, "sessoinNameText", sessionNameField.textComponent);
        var createButton = Wire("Create", createSession.transform, createSession.CreateClicked);
        Column(new Selectable[] { sessionNameField, createButton });
        createSession.firstSelectedUiElement = createButton;
        var joinSession = Panel<JoinSessionPanel>(multiplayer.transform, "JoinSession", UI_Panels.JoinSession, 1);
        Beside(joinSession);
        Set(joinSession, "sessionStripPrefab", sessionStripPrefab);
        // the session rows in a column, which a move from the join tab reaches; the tab is the first selected, which lasts when the rows are rebuilt every 2 s
        Placed<VerticalLayoutGroup>(joinSession, "sessionsArea", 0, 1);
        joinSession.firstSelectedUiElement = tabs[1];

        var scenes = Panel<UiScenesPanel>(canvas, "SceneSelectionMainPanel", UI_Panels.SceneSelectionMainPanel);
        var levelBack = Make<LevelSelectionBackButton>("BackButton", scenes.transform);
        var sub = Panel<UiScenesSubPanel>(scenes.transform, "SceneSelectionSubPanel", UI_Panels.SceneSelectionSubPanel, 1);
        sub.gameObject.AddComponent<CanvasGroup>();
        sub.sceneSelectionButton = sceneButtonPrefab.GetComponent<SceneSelectionButton>();
        var sceneList = Make<ScrollRect>("SceneList", sub.transform);
        var sceneRow = Make<HorizontalLayoutGroup>("Content", sceneList.transform); // the scene buttons in a row
        sceneRow.spacing = Row;
        sub.sceneButtonsParent = sceneRow.transform;
        var scroller = sceneList.gameObject.AddComponent<HorizontalScrollRectScroller>();
        scroller.handlerPanel = UI_Panels.SceneSelectionSubPanel;
        Set(scroller, "_sr", sceneList);
        // below the scene row: the start button, then the screen's back button
        var startLevel = Wire("StartButton", sub.transform, sub.StartSelectedLevel);
        scenes.firstSelectedUiElement = Wire(levelBack.gameObject, levelBack.ShowPanel);
        Column(new Selectable[] { startLevel, scenes.firstSelectedUiElement });
        sub.firstSelectedUiElement = startLevel; // until its scene buttons are made

        // the lists' panels: their tabs first, then their own search field, each selectable in their column
        var rooms = Panel<PublicRoomsPanel>(canvas, "PublicRoomsPanel", UI_Panels.PublicRoomsPanel);
        Wired(rooms, ("browseButton", rooms.ShowBrowse), ("featuredButton", rooms.ShowFeatured), ("newButton", rooms.ShowNew), ("popularButton", rooms.ShowPopular));
        Held(rooms, "artistPanelButton");
        var search = Make<TMP_InputField>("SearchField", rooms.transform);
        Held(rooms, "searchButton");
        var enter = Grouped<Button>("EnterButton", rooms.transform);
        var authorRooms = Grouped<Button>("ArtistGalleriesButton", rooms.transform);
        var report = Grouped<Button>("ReportButton", rooms.transform);
        var profile = Grouped<Button>("ArtistProfileButton", rooms.transform);
        var share = Grouped<Button>("ShareButton", rooms.transform);
        foreach (var (field, value) in new (string, object)[] { ("enterButton", enter), ("artistGalleriesButton", authorRooms), ("reportButton", report),
                     ("artistProfileButton", profile), ("shareButton", share), ("backButton", Make<FButton>("BackButton", rooms.transform)), ("searchField", search) })
            Set(rooms, field, value);
        var roomBrowse = Browse(rooms.transform, UI_Panels.PublicRoomsPanel, search);
        Set(rooms, "browsePanel", roomBrowse.gameObject);
        Set(rooms, "featuredPanel", Featured(rooms.transform, UI_Panels.PublicRoomsPanel));
        var roomInfo = Make<GalleryInfoPanel>("GalleryInfoPanel", rooms.transform, false);
        foreach (var (field, value) in new (string, object)[] { ("enterButton", enter), ("artistGalleriesButton", authorRooms), ("reportButton", report),
                     ("artistProfileButton", profile), ("shareButton", share), ("parentPanel", UI_Panels.PublicRoomsPanel), ("defaultArtistThumbnail", Missing(Blank("None"))) })
            Set(roomInfo, field, value);
        Set(rooms, "galleryInfoPanel", roomInfo.gameObject);
        Column(rooms, rooms.GetComponentsInChildren<Selectable>(true));
        Set(rooms, "filterTab", Filters(rooms.transform, UI_Panels.PublicRoomsPanel, roomBrowse, true));

        var artists = Panel<ArtistsPanel>(canvas, "ArtistsPanel", UI_Panels.ArtistsPanel);
        Wired(artists, ("browseButton", artists.ShowBrowse), ("featuredButton", artists.ShowFeatured));
        Held(artists, "galleryPanelButton");
        search = Make<TMP_InputField>("SearchField", artists.transform);
        Held(artists, "searchButton");
        var artistRooms = Grouped<Button>("ArtistGalleriesButton", artists.transform);
        Set(artists, "artistGalleriesButton", artistRooms);
        Set(artists, "enterButton", Missing(Make<Button>("Missing")));
        Set(artists, "backButton", Make<FButton>("BackButton", artists.transform));
        Set(artists, "searchField", search);
        var artistBrowse = Browse(artists.transform, UI_Panels.ArtistsPanel, search);
        Set(artists, "browsePanel", artistBrowse.gameObject);
        Set(artists, "featuredPanel", Featured(artists.transform, UI_Panels.ArtistsPanel));
        var artistInfo = Make<GalleryInfoPanel>("ArtistInfoPanel", artists.transform, false);
        foreach (var field in new[] { "enterButton", "reportButton", "artistProfileButton", "shareButton" }) Set(artistInfo, field, Missing(Make<Button>("Missing")));
        Set(artistInfo, "artistGalleriesButton", artistRooms);
        Set(artistInfo, "parentPanel", UI_Panels.ArtistsPanel);
        Set(artistInfo, "socialIconTemplate", socialIconPrefab);
        Set(artistInfo, "socialMediaSprites", Enumerable.Range(0, 6).Select(i => Blank("Social" + i)).ToArray());
        Set(artists, "artistInfoPanel", artistInfo.gameObject);
        Column(artists, artists.GetComponentsInChildren<Selectable>(true));
        Set(artists, "filterTab", Filters(artists.transform, UI_Panels.ArtistsPanel, artistBrowse, true, false));
        // right of all that opens beside the main menu and stays open behind them (My rooms with its filter bar and menus, the forms),
        // so that each of their selectables keeps a place of its own
        rooms.transform.localPosition = artists.transform.localPosition = new Vector3(Row * 30, 0, 0);

        // panels beside the wizard
        var myRooms = Panel<MyRoomsPanel>(canvas, "MyRoomsPanel", UI_Panels.MyRoomsPanel, 1);
        Beside(myRooms);
        // the button that opens the room's creation, above the rooms' rows
        Column(new Selectable[] { Switch(UI_Panels.CreateRoomPanel, myRooms.transform) });
        Placed<VerticalLayoutGroup>(myRooms, "roomsArea", 0, 2);
        Set(myRooms, "roomStripPrefab", roomStripPrefab);
        Set(myRooms, "firstSelectedUiElement", Missing(Make<Button>("Missing"))); // the first strip's button, once listed
        Filters(myRooms.transform, UI_Panels.MyRoomsPanel, myRooms, false);
        var create = Panel<CreateRoomPanel>(canvas, "CreateRoomPanel", UI_Panels.CreateRoomPanel, 1);
        create.gameObject.AddComponent<CanvasGroup>();
        Beside(create);
        Column(create, RoomFields(create, Wire("Create", create.transform, create.Create)));
        var edit = Panel<EditRoomPanel>(canvas, "EditRoomPanel", UI_Panels.EditRoomPanel, 1);
        edit.gameObject.AddComponent<CanvasGroup>();
        var editFields = RoomFields(edit, Wire("Edit", edit.transform, edit.Edit));
        foreach (var field in new[] { "roomName", "description" }) Make<TextMeshProUGUI>("Display", Get<Component>(edit, field).transform);
        Beside(edit);
        Column(edit, editFields);
        var delete = Panel<DeleteRoomConfirmation>(canvas, "DeleteConfirmationPanel", UI_Panels.DeleteConfirmationPanel, 2);
        Set(delete, "myRoomsPanel", myRooms.gameObject.AddComponent<CanvasGroup>());
        Beside(delete);
        Column(delete, Held(delete, "yes", "no"));
        var account = Panel<EditAccountPanel>(canvas, "EditAccountPanel", UI_Panels.EditAccountPanel, 1);
        account.gameObject.AddComponent<CanvasGroup>();
        var fields = Make("InputFields", account.transform).transform;
        Set(account, "inputFields", fields);
        foreach (var field in new[] { "FullName", "Email", "Password", "ConfirmPassword", "Title", "Bio", "PhotoURL", "Website", "Facebook", "Twitter", "Instagram", "YouTube", "Snapchat", "StoreURL", "AccessToken" })
            Make<TMP_InputField>("Input", Make(field, fields).transform);
        foreach (var (field, names) in new[] { ("Country", GameManager.EnglishCountries), ("Gender", settings.englishGenders) })
            Make<TMP_Dropdown>("Dropdown", Make(field, fields).transform).AddOptions(names.ToList());
        Beside(account);
        Column(account, fields.GetComponentsInChildren<Selectable>(true).Append(Wire("EditData", account.transform, account.EditData)).ToArray());
        var reportPanel = Panel<ReportPanel>(canvas, "ReportPanel", UI_Panels.ReportPanel, 2);
        var reasons = Make<ToggleGroup>("Reasons", reportPanel.transform);
        foreach (var reason in new[] { "Offensive content", "Copyright", "Spam" })
        {
            var toggle = Make<Toggle>(reason, reasons.transform);
            toggle.group = reasons;
            Make<TextMeshProUGUI>("Label", toggle.transform).text = reason;
        }
        Set(reportPanel, "reportOptions", reasons);
        // the report and share panels open over the lists' panels: beside those, right of their filter bars' menus
        var besideLists = reportPanel.transform.localPosition = new Vector3(Row * 50, 0, 0);
        Column(reportPanel, reasons.GetComponentsInChildren<Selectable>(true).Concat(Held(reportPanel, "email", "sendButton")).ToArray());
        var sharePanel = Panel<SharePanel>(canvas, "SharePanel", UI_Panels.SharePanel, 2);
        sharePanel.transform.localPosition = besideLists;
        Column(sharePanel, Held(sharePanel, "linkField"));
        var plus = Panel<PlusSubscriptionPanel>(canvas, "PlusSubscribeDialogPanel", UI_Panels.PlusSubscribeDialogPanel, 2);
        plus.gameObject.AddComponent<CanvasGroup>();
        Beside(plus);
        Column(plus, Held(plus, "activationCodeInput", "activateButton", "backButton"));
        var unlock = Panel<SceneUnlockPaymentPanel>(canvas, "SceneUnlockPaymentPanel", UI_Panels.SceneUnlockPaymentPanel, 1);
        foreach (var field in new[] { "title", "description" }) Set(unlock, field, Make<Text>(field, unlock.transform).gameObject.AddComponent<I2.Loc.Localize>());
        Beside(unlock);
        Column(unlock, Held(unlock, "buyButton", "backButton")); // the panel wires them

        var options = Panel<UiPanelOptions>(canvas, "Options", UI_Panels.Options, 3); // Options and Help: a channel of their own, over the main menu
        foreach (var (field, set) in new (string, UnityEngine.Events.UnityAction<float>)[] { ("_masterVolumeSlider", options.SetMasterVolume),
                     ("_musicVolumeSlider", options.SetMusicVolume), ("_speechVolumeSlider", options.SetSpeechVolume), ("_sfxVolumeSlider", options.SetSfxVolume),
                     ("_ambientVolumeSlider", options.SetAmbientVolume), ("_mouseSensitivitySlider", options.SetMouseSensitivity) })
        {
            var slider = Make<Slider>(field.Trim('_'), options.transform);
            slider.onValueChanged.AddListener(set);
            Set(options, field, slider);
        }
        var language = Make<Selectable>("Language", options.transform).gameObject.AddComponent<ButtonGroup>();
        (language.prevButton = Make<Button>("Prev", language.transform)).onClick.AddListener(options.SelectPrevLanguage);
        (language.nextButton = Make<Button>("Next", language.transform)).onClick.AddListener(options.SelectNextLanguage);
        options.firstSelectedUiElement = language.GetComponent<Selectable>();
        Column(new[] { options.firstSelectedUiElement }.Concat(options.GetComponentsInChildren<Slider>(true)).ToArray());
        // below the main menu's column, which stays open behind it, so that moves from an option reach the next
        options.transform.localPosition = new Vector3(0, -Row * main.GetComponentsInChildren<Selectable>(true).Length, 0);
        var help = Panel<HelpPanel>(canvas, "Help", UI_Panels.Help, 3);
        Set(help, "bodyTextLocalize", Make<Text>("Body", help.transform).gameObject.AddComponent<I2.Loc.Localize>());
        Confirmation(Panel<UiPanelConfirmations>(canvas, "ExitConfirmation", UI_Panels.ExitConfirmation, 2));
        Confirmation(Panel<UiPanelConfirmations>(canvas, "BackToMainMenuConfirmation", UI_Panels.BackToMainMenuConfirmation, 2));
        if (settings.enableTitleScreen) Panel<TitleScreenPanel>(canvas, "TitleScreenPanel", UI_Panels.PressAnyKeyToPlayPanel).OpenOnStart = true;
        canvas.gameObject.AddComponent<UIManager>();
    }

    /// <summary>The ErrorPopup on a canvas, its popup hidden until shown.</summary>
    static void Popup(Transform canvas)
    {
        var error = Make<ErrorPopup>("ErrorPopup", canvas, false);
        var popup = Make("popup", error.transform);
        Set(error, "popup", popup);
        Set(error, "titleText", Make<TextMeshProUGUI>("Title", popup.transform));
        Set(error, "messageText", Make<TextMeshProUGUI>("Message", popup.transform));
        Wire("Close", popup.transform, error.Close);
        error.gameObject.SetActive(true);
    }

    /// <summary>The distance between a menu's selectables.</summary>
    const float Row = 40;

    /// <summary>Lays selectables out in a column, top down in their order, as keyboard and gamepad navigate them.</summary>
    static void Column(Selectable[] items)
    {
        for (int i = 0; i < items.Length; i++) items[i].transform.localPosition = new Vector3(0, -Row * (i + 1), 0);
    }

    /// <summary>A menu's device prompts: the keyboard's, the Xbox pad's or the PS4 pad's layout (the submit
    /// button's icon and name), the device's picture, and a hint whose term follows the device.</summary>
    static void Prompts(Transform parent)
    {
        var prompts = Make("Prompts", parent);
        var layouts = prompts.AddComponent<ControllerLayoutDisplaySwitcher>();
        foreach (var (field, name, button) in new[] { ("keyboardControllerLayout", "Keyboard", "Enter"), ("xboxControllerLayout", "Xbox", "A"), ("ps4ControllerLayout", "PS4", "Cross") })
        {
            var layout = Make(name, prompts.transform);
            Make<Image>("Icon", layout.transform).gameObject.AddComponent<ControllerIconSwitcher>().buttonInput = RewiredConsts.Action.Submit;
            Make<Text>("Button", layout.transform).text = button + ": select";
            Set(layouts, field, layout);
        }
        layouts.MobileControllerLayout = Missing(Make("Missing"));
        Make<Image>("Device", prompts.transform).gameObject.AddComponent<ControllerSpriteSwitcher>();
        var hint = Make<Text>("Hint", prompts.transform).gameObject.AddComponent<ControllerDependantText>();
        hint.text = hint.gameObject.AddComponent<I2.Loc.Localize>();
        hint.keyboardTerm = "Arrows: move";
        hint.controllerTerm = "Left stick: move";
    }

    static BrowsePanel Browse(Transform parent, UI_Panels owner, TMP_InputField search)
    {
        var browse = Make<BrowsePanel>("BrowsePanel", parent, false);
        Set(browse, "parentPanel", owner);
        Set(browse, "gridCellTemplate", galleryCellPrefab);
        Set(browse, "gridTemplate", gridPrefab);
        Set(browse, "searchField", search);
        Wired(browse, ("prevPageButton", browse.PreviousPage), ("nextPageButton", browse.NextPage));
        return browse;
    }

    /// <summary>The featured cells are the panel's children; its loading sign sits beside it.</summary>
    static GameObject Featured(Transform parent, UI_Panels owner)
    {
        var featured = Make<FeaturedPanel>("FeaturedPanel", parent, false);
        Set(featured, "parentPanel", owner);
        Set(featured, "browserLoading", Make("FeaturedLoading", parent, false));
        for (int i = 0; i < 8; i++) Make<Button>("Cell", featured.transform, false).gameObject.AddComponent<GalleryCell>();
        return featured.gameObject;
    }

    static GameObject Filters(Transform parent, UI_Panels owner, MonoBehaviour list, bool countries, bool withCategories = true)
    {
        var bar = Make<FilterBar>("FilterBar", parent);
        // beside its list and the list's grid: the bar's buttons in a column, an open menu's entries in a column beside them
        bar.transform.localPosition = new Vector3(Row * 10, 0, 0);
        var buttons = Held(bar, "categoryButton", "countryButton", "sortByButton");
        Column(buttons);
        // a list whose entries carry no category (the artists) keeps the category button hidden
        buttons[0].gameObject.SetActive(withCategories);
        var categories = Entries<PopulateCategories>("Categories", "CategoryFilterMenu", bar.transform);
        Set(categories, "categorizable", list);
        Set(categories, "allTemplate", allTogglePrefab);
        Set(categories, "categoryTemplate", categoryPrefab);
        Set(bar, "categoryFilterMenu", categories.transform.parent.gameObject);
        var sort = Make<SortByMenu>("SortByMenu", bar.transform);
        sort.transform.localPosition = new Vector3(Row * 5, 0, 0);
        Set(sort, "parentPanel", owner);
        Set(sort, "sortable", list);
        foreach (SortMethod method in System.Enum.GetValues(typeof(SortMethod)))
        {
            var option = Make<Toggle>(method.ToString(), sort.transform);
            Set(option.gameObject.AddComponent<SortingOption>(), "sortMethod", method);
        }
        Column(sort.GetComponentsInChildren<Selectable>(true));
        Set(bar, "sortByMenu", sort.gameObject);
        if (countries)
        {
            var list2 = Entries<PopulateCountriesList>("Countries", "CountryFilterMenu", bar.transform);
            Set(list2, "browsePanel", list);
            Set(list2, "allTemplate", allTogglePrefab);
            Set(list2, "countryTemplate", countryPrefab);
            Set(bar, "countryFilterMenu", list2.transform.parent.gameObject);
        }
        else Set(bar, "countryFilterMenu", Missing(Make("Missing")));
        return bar.gameObject;
    }

    /// <summary>A filter menu beside its bar's buttons, the entries that the code makes in a column.</summary>
    static T Entries<T>(string name, string menu, Transform bar) where T : Component
    {
        var entries = Make<VerticalLayoutGroup>(name, Make(menu, bar).transform);
        entries.spacing = Row;
        entries.transform.parent.localPosition = new Vector3(Row * 5, -Row, 0);
        return entries.gameObject.AddComponent<T>();
    }
}
