using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>P and M jobs: a visitor in a room, entered from the main menu.</summary>
public class RoomTests
{
    const string Enter = "click Choose;wait 4;set GameManager.SelectedScene Gallery_Hall_Small;call GameManager.StartGame;wait 6;call NavigationManager.Teleport Entrance;";
    // First person at the entrance, walked up to the artwork (it stands 4 m north).
    const string AtArtwork = Enter + "action Switch_Cam;axis Move_Vertical 0.5;wait 1;axis Move_Vertical 0;wait 1;";
    // First person, walked east and north into the media stand's trigger.
    const string AtMedia = Enter + "action Switch_Cam;axis Move_Horizontal 0.5;wait 6.9;axis Move_Horizontal 0;axis Move_Vertical 0.5;wait 1.5;axis Move_Vertical 0;wait 1;";

    // Third person: the camera turned west by the mouse (one frame at -8, 11 degrees a unit), walked south and west up to the guide.
    const string AtGuide = Enter + "axis Horizontal_Mouse -8;axis Horizontal_Mouse 0;axis Move_Horizontal -0.5;wait 5.3;axis Move_Horizontal 0;axis Move_Vertical 0.5;wait 3;axis Move_Vertical 0;wait 0.5;";

    // Third person, put by the point projector before the film in the far corner (north-east).
    const string ToFilm = "call PointProjector.ProjectOn 8,0,5;call PointProjector.CommitTeleport;wait 1;call InteractablesSystem.get_CurrentlyLookedAtInteractable;";

    static string Room(string commands, params string[] options) => Start.Run(commands, null, options);
    /// <summary>The lines printed after each command that starts so, joined with commas.</summary>
    static string Printed(string output, string command)
    {
        var lines = output.Replace("\r", "").Split('\n');
        return string.Join(",", Enumerable.Range(1, lines.Length - 1).Where(i => lines[i - 1].StartsWith("> " + command)).Select(i => lines[i]));
    }

    static string Float(string name) => "call Animator.GetFloat " + Animator.StringToHash(name);
    static string Bool(string name) => "call Animator.GetBool " + Animator.StringToHash(name);

    [Fact]
    public void P1_WalkCrouchRunAndTheMovementTriggers()
    {
        var output = Room(Enter + "axis Move_Vertical -0.5;wait 3.6;" + Float("Speed") + ";" + Bool("SlideUnder") + ";action Player_Crouch;" + Float("Speed") +
            ";wait 3;" + Bool("SlideUnder") + ";action Player_Crouch;wait 1.3;" + Bool("LedgeStop") + ";axis Move_Vertical -1;wait 0.4;" + Bool("LedgeStop") + ";wait 0.2;" + Float("Speed") + ";" + Bool("LedgeStop"));
        // walking into the slide trigger, crouched, out of it, walking into the walk ledge, running past it, into the run ledge
        Assert.Equal("1.5,True,1,False,True,False,4,True", Printed(output, "call Animator"));
    }

    [Fact]
    public void P2_CamerasSwitchThirdFirstDrone_DroneButtonOnlyInDrone()
    {
        var output = Room(Enter + "call CamManager.get_CurrentMode;action Switch_Cam;call CamManager.get_CurrentMode;action Switch_Cam;call CamManager.get_CurrentMode;show;action Switch_Cam;call CamManager.get_CurrentMode;show");
        Assert.Contains("(ShooterGameCamera)\n> action Switch_Cam\n> call CamManager.get_CurrentMode\nMain Camera (FirstPersonMouseLook)\n> action Switch_Cam\n> call CamManager.get_CurrentMode\nMain Camera (DroneCam)", output);
        Assert.Contains("DroneRiseFall(Clone)", Start.After(output, "call CamManager.get_CurrentMode\nMain Camera (DroneCam)").Split("> action")[0]);
        Assert.Contains("(ShooterGameCamera)", Start.After(output, "action Switch_Cam"));
        Assert.DoesNotContain("DroneRiseFall(Clone)", Start.After(output, "action Switch_Cam"));
        // First person, the head bobs while walking and rests while standing (the camera found by its name among the transforms).
        var camera = Printed(Room(Enter + "action Switch_Cam;" + string.Concat(Enumerable.Range(0, 40).Select(i => $"call Transform[{i}].get_name;"))), "call Transform").Split(',').ToList().IndexOf("Main Camera");
        output = Room(Enter + $"action Switch_Cam;wait 3;axis Move_Vertical -0.5;wait 1.5;call Transform[{camera}].get_localPosition;axis Move_Vertical 0;wait 3;call Transform[{camera}].get_localPosition");
        var positions = Printed(output, "call Transform").Replace("-0.0", "0.0");
        Assert.DoesNotContain("(0.0, 0.0, 0.4),", positions);
        Assert.EndsWith(",(0.0, 0.0, 0.4)", positions);
    }

    [Fact]
    public void P3_LookAtTheArtworkShowsItsTipsAndTheHud_UseOpensFullScreen()
    {
        var output = Room(AtArtwork + "call InteractablesSystem.get_CurrentlyLookedAtInteractable;show;action InteractSecond;wait 0.5;show;call NavigationManager.SwitchScene Gallery_Hall_Large;wait 3;show");
        Assert.Contains("Artwork (MultiMediaPanel)", output);
        var shown = output.Split("> show").Skip(1).ToArray();
        foreach (var text in new[] { "Text \"Play\"", "Text \"FULLSCREEN\"", "Text \"ShowInfo\"", "InteractButton1(Clone)", "CamButton(Clone)", "CartButton(Clone)", "PcPrompts(Clone)", "InfoButton(Clone)" })
            Assert.Contains(text, shown[1]);
        Assert.Contains("  ShowImage\n    image", shown[1]);
        // The Info button comes whichever starts first (the hotspots here, the HUD in the large hall), after an always-visible sign.
        Assert.Contains("InfoButton(Clone)", shown[2]);
    }

    [Fact]
    public void P4_MediaStandPlaysOnEntering_VideoByUse_PanelOpensAndCloses()
    {
        // First, before the film in the far corner, which plays by itself: its use pauses it.
        var output = Room(Enter + ToFilm + "action Interact;wait 0.5;call VideoContent[1].get_IsPlaying;action InteractSecond;wait 0.5;call UIManager.LastOpenPanel;action UI_InGamePause;wait 0.5;call UIManager.LastOpenPanel;call NavigationManager.Teleport Entrance;" + AtMedia.Substring(Enter.Length) +
            "set InfoPanelContent.innerTextUrl " + Url("missing.txt") + ";call InfoPanelContent.LoadContentFromUrl;set AudioContent.audioUrl " + Url("missing.wav") + ";call AudioContent.LoadAudioFromUrl;wait 0.1;call AudioContent.get_IsPlaying;action Interact;wait 1;call VideoContent.get_IsPlaying;action InteractSecond;wait 1;show;set VideoPlayerPanel.volumeSlider 0.35;call UniversalMediaPlayer.get_Volume;" +
            "call VideoPlayerPanel.ToggleMute;call UniversalMediaPlayer.get_Volume;call VideoPlayerPanel.ToggleMute;call UniversalMediaPlayer.get_Volume;action UI_InGamePause;wait 0.5;show;wait 2;call ScaleContent.get_IsPlaying;call AudioContent.get_IsPlaying;axis Move_Vertical -1;wait 2;show;call AudioContent.get_IsPlaying");
        Assert.Contains("get_IsPlaying\nTrue\n> action Interact\n> wait 1\n> call VideoContent.get_IsPlaying\nTrue", output);
        Assert.Contains("Film (MultiMediaPanel)", output);
        Assert.Contains("> call VideoContent[1].get_IsPlaying\nFalse", output);
        // Its second use opens its full-screen player, and one Back closes it.
        Assert.StartsWith("VideoPlayePanel", Printed(output, "call UIManager.LastOpenPanel"));
        Assert.DoesNotContain("VideoPlayePanel", Printed(output, "call UIManager.LastOpenPanel").Split(',')[1]);
        // A text or sound address that fails to load keeps the text shown and the sound playing.
        Assert.Contains("DisplayedText \"This hall shows the work of young painters.", Start.After(output, "call InfoPanelContent.LoadContentFromUrl"));
        Assert.Contains("VideoPlayePanel", Start.After(output, "action InteractSecond").Split("> action")[1]);
        // The full-screen volume follows the slider, mute and unmute.
        Assert.Equal("35,0,35", Printed(output, "call UniversalMediaPlayer.get_Volume"));
        Assert.DoesNotContain("VideoPlayePanel", Start.After(output, "action UI_InGamePause"));
        // Standing still, the grown stand keeps playing; walking away closes the info panel and pauses the audio.
        Assert.Equal("True,True", Printed(output, "call ScaleContent.get_IsPlaying") + "," + Printed(output, "call AudioContent.get_IsPlaying").Split(',')[1]);
        Assert.DoesNotContain("InfoPanel3D", Start.After(output, "axis Move_Vertical -1"));
        Assert.EndsWith("False\n> quit\n", output);
        // A room entered by its id, where the author placed a screen on the floor and a frame upright behind it: the visitor plays the video and its sound by use,
        // opens it full screen, and plays the frame's slideshow.
        static string Component(string type, string data) => "{\"type\":\"" + type + "\",\"data\":" + System.Text.Json.JsonSerializer.Serialize(data) + "}";
        static string Placed(string name, string place, string content, string data, string sound = null) => "{\"name\":\"" + name + "\"," + place + ",\"scale\":{\"x\":1,\"y\":1,\"z\":1},\"components\":["
            + Component("PlacedEntity", "{\"_entityPlaced\":true,\"_entityBuilt\":true}") + "," + Component(content, data) + (sound == null ? "" : "," + Component("AudioContent", "{\"AudioUrl\":\"" + sound + "\"}")) + "]}";
        static string Url(string file) => new System.Uri(System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", file)).AbsoluteUri;
        var save = "{\"entities\":[" + Placed("Screen", "\"position\":{\"x\":0,\"y\":0,\"z\":2},\"rotation\":{\"x\":-0.7071068,\"y\":0,\"z\":0,\"w\":0.7071068}", "VideoContent", "{\"_videoUrl\":\"https://stream.example.com/film.mp4\"}", Url("chime.wav"))
            + "," + Placed("Frame", "\"position\":{\"x\":0,\"y\":1.6,\"z\":3},\"rotation\":{\"x\":0,\"y\":0,\"z\":0,\"w\":1}", "ImagesContent", "{\"_imagesUrls\":[\"" + Url("artwork1.png") + "\",\"" + Url("artwork2.png") + "\"]}") + "],\"objects\":[]}";
        var data = Start.NewFolder();
        var db = System.IO.Path.Combine(data, "db.json");
        System.IO.File.WriteAllText(db, "{\"Rooms\":{\"r5\":{\"roomID\":\"r5\",\"theme\":\"0\",\"size\":\"0\",\"save\":" + System.Text.Json.JsonSerializer.Serialize(save) + "}}}");
        output = Start.Run("set LanguageSelectionScene.RoomID r5;call LanguageSelectionScene.SelectLanguage;wait 6;call NavigationManager.Teleport Entrance;axis Vertical_Mouse -1.5;axis Vertical_Mouse 0;wait 0.5;show;action Interact;wait 0.1;call AudioContent[1].get_IsPlaying;wait 0.9;call VideoContent[2].get_IsPlaying;" +
            "action InteractSecond;wait 1;show;action UI_InGamePause;wait 0.5;axis Vertical_Mouse 2;axis Vertical_Mouse 0;wait 0.5;show;action Interact;wait 1;call ImagesContent[1].get_IsPlaying", data, "--db", db);
        var shown = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("FirstTipField\n      Text \"Play\"\n      icon\n    SecondTipField\n      Text \"FULLSCREEN\"", shown[0]);
        Assert.Contains("AudioContent[1].get_IsPlaying\nTrue", output); // the screen's sound (a short chime) too
        Assert.Contains("VideoContent[2].get_IsPlaying\nTrue", output);
        Assert.Contains("VideoPlayePanel", shown[1]);
        Assert.Contains("FirstTipField\n      Text \"Play\"", shown[2]);
        Assert.Contains("ImagesContent[1].get_IsPlaying\nTrue", output);
    }

    [Fact]
    public void P5_InfoHotspotsShowOnToggle_PagedPanelOpensPagesAndCloses()
    {
        var output = Room(Enter + "action Switch_Cam;axis Move_Horizontal -0.5;wait 6.9;axis Move_Horizontal 0;axis Move_Vertical 0.5;wait 1.5;axis Move_Vertical 0;wait 1;show;" +
            "action ToggleInfoView;wait 0.5;action Interact;wait 1.5;show;action UI_MultiInfo_Next;wait 0.5;show;action UI_Cancel;wait 1.5;call CamManager.get_CurrentMode;show");
        Assert.DoesNotContain("InfoHotspot", output.Split("> action ToggleInfoView")[0]);
        Assert.Contains("DisplayedText \"The hall opened in 2019.\"\n  pageNumberArea \"1/2\"\n  nextButton", Start.After(output, "action Interact"));
        Assert.Contains("DisplayedText \"It shows young painters.\"\n  pageNumberArea \"2/2\"\n  backButton", Start.After(output, "action UI_MultiInfo_Next"));
        Assert.Contains("Main Camera (FirstPersonMouseLook)", Start.After(output, "action UI_Cancel"));
        Assert.DoesNotContain("MultiInfoPanel3D", Start.After(output, "action UI_Cancel"));
    }

    [Fact]
    public void P5_ModelHotspotInspectsItsItemIn3D_PagesAndCloses()
    {
        var output = Room(Enter + "action ToggleInfoView;wait 0.5;action Interact;wait 1;show;action NextPageButton;wait 0.5;show;action Cancel;wait 1;show");
        var shown = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("InspectionPanel\n    InfoPanel\n      DisplayedTitle \"Bust\"\n      DisplayedText \"Cast in bronze.\"\n      pageNumberArea \"1/2\"\n      nextButton\n    renderArea", shown[0]);
        Assert.Contains("inspectedPosition\n    Bust(Clone)", shown[0]);
        Assert.Contains("DisplayedText \"A gift of the city.\"\n      pageNumberArea \"2/2\"\n      backButton", shown[1]);
        Assert.DoesNotContain("InspectionPanel", shown[2]);
        Assert.DoesNotContain("Bust(Clone)", shown[2]);
    }

    [Fact]
    public void P6_ArtworkInfoShowsAndHidesWhenLookingAway()
    {
        var output = Room(AtArtwork + "action InteractThird;wait 0.5;show;axis Move_Vertical -1;wait 1;axis Move_Vertical 0;show");
        Assert.Contains("title\n      Text \"Red study\"\n    date\n      Text \"2019\"\n    description\n      Text \"Oil on canvas\"\n    dimensions\n      Text \"60 x 40 cm\"", output);
        Assert.DoesNotContain("Red study", Start.After(output, "axis Move_Vertical 0"));
    }

    [Fact]
    public void P7_NavigationPanelTeleportsThePlayer()
    {
        // Then back at the entrance, the camera turned east, walked south and east up to the door to the large hall's gallery hotspot.
        var output = Room(Enter + ToFilm + "call NavigationManager.Teleport Entrance;wait 1;call InteractablesSystem.get_CurrentlyLookedAtInteractable;action OpenNavigationTab;wait 0.5;show;click NavPanelButton[1];wait 2;show;call InteractablesSystem.get_CurrentlyLookedAtInteractable;" +
            "call NavigationManager.Teleport Entrance;axis Horizontal_Mouse 8;axis Horizontal_Mouse 0;axis Move_Horizontal 0.5;wait 5.3;axis Move_Horizontal 0;axis Move_Vertical 0.5;wait 3;axis Move_Vertical 0;wait 0.5;action Interact;wait 3;call SceneManager.GetActiveScene;call InteractablesSystem.get_CurrentlyLookedAtInteractable");
        // The point projector puts the player where it projected.
        Assert.Contains("get_CurrentlyLookedAtInteractable\nFilm (MultiMediaPanel)", output);
        Assert.Contains("NavButton(Clone)\n        Text \"Entrance\"\n      NavButton(Clone)\n        Text \"Gallery\"\n      NavButton(Clone)\n        Text \"Large hall\"", output);
        Assert.DoesNotContain("MediaStand (MultiMediaPanel)", output.Split("> click")[0]);
        Assert.DoesNotContain("NavigationPanel", Start.After(output, "click NavPanelButton[1]"));
        // The third-person camera behind the player at the gallery hotspot now faces the media stand.
        Assert.Contains("MediaStand (MultiMediaPanel)", Start.After(output, "click NavPanelButton[1]").Split("> call NavigationManager")[0]);
        // The door loads the large hall and puts the player at its gallery hotspot, before the media stand.
        Assert.EndsWith("Gallery_Hall_Large\n> call InteractablesSystem.get_CurrentlyLookedAtInteractable\nMediaStand (MultiMediaPanel)\n> quit\n", output);
    }

    [Fact]
    public void P8_AskTheGuide_AnswerSentencesFollow_InteractSkips_ClosesAndAsksAgain()
    {
        // The first Interact opens the panel, the second (nothing asked yet) does nothing.
        var output = Room(AtGuide + "action Interact;wait 0.5;action Interact;click QuestionButton[1];wait 0.5;show;wait 2;show;action Interact;show;action UI_InGamePause;wait 0.5;show;action Interact;wait 0.5;show");
        var shown = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("Answer \"At six.\"", shown[0]);
        Assert.Contains("Answer \"On Fridays at nine.\"", shown[1]);
        Assert.Contains("Answer\n    questionsButtonsContainer", shown[2]);
        Assert.DoesNotContain("QuestionsPanel", shown[3]);
        Assert.Contains("Answer\n    questionsButtonsContainer\n      QuestionButton(Clone)\n        Text \"Who painted these?\"\n      QuestionButton(Clone)\n        Text \"When does it close?\"\n  GalleryOrCameraPanel", shown[4]);
    }

    [Fact]
    public void P9_BuyAPrintByVariantAndQuantity_CartTotals_CheckoutStaysUnpaid()
    {
        var data = Start.NewFolder();
        var db = System.IO.Path.Combine(data, "db.json");
        System.IO.File.WriteAllText(db, "{\"Rooms\":{\"r5\":{\"roomID\":\"r5\",\"theme\":\"0\",\"size\":\"0\",\"accessToken\":\"token5\",\"shopDomain\":\"gallery-shop.example.org\"}}}");
        // Entered by the room's id; the camera turned west, walked up to the print; Buy, the large one, two of them.
        // A description's span colored by rgb() and a paragraph indented after another px value parse (unformatted, indented).
        var output = Start.Output("call HTMLToRichTextParser.Parse \"<span style='color: rgb(255, 0, 0)'>red</span>\";call HTMLToRichTextParser.Parse \"<p style='margin-left: 5px; text-align: center; padding-left: 40px'>Paper</p>\";" +
            "set ShopifyBuy.TestCheckoutPaid True;set LanguageSelectionScene.RoomID r5;call LanguageSelectionScene.SelectLanguage;wait 6;call NavigationManager.Teleport Entrance;" +
            "axis Horizontal_Mouse -8;axis Horizontal_Mouse 0;axis Move_Vertical 0.5;wait 3;axis Move_Vertical 0;wait 0.5;action InteractThird;wait 1;click VariantImage[1];call QuantityValue.Increase;click BuyPanel.addToCartButton;show;" +
            "action UI_InGamePause;wait 0.5;action InteractThird;wait 1;call BuyPanel.IsVariantsLoaded;action UI_InGamePause;wait 0.5;action OpenShoppingCart;wait 0.5;show;click ShoppingCartPanel.checkoutButton;wait 0.5;call BuyableCart.get_Total", data, "--db", db);
        // The start refuses the checkout's paid switch, and only that command fails.
        Assert.Contains("> set ShopifyBuy.TestCheckoutPaid True\nerror: no field ShopifyBuy.TestCheckoutPaid\n", output);
        Assert.Equal(2, output.Split("\nerror:").Length);
        Assert.DoesNotContain("Exception", output);
        Assert.Equal("red,<align=\"center\"><pos=40px>Paper</pos> </align>", Printed(output, "call HTMLToRichTextParser"));
        Assert.Contains("Quantity \"2\"\n    More\n    Less\n    AddToCart\n      Text \"Added to your cart\"\n    productTitle \"Print of the red study\"\n" +
            "    productDescription \"<align=\"center\">A <b>signed</b> print, <i>numbered</i>.</align><indent=10%>1.<indent=15%>Paper</indent></indent><indent=10%>2.<indent=15%>Ink</indent></indent>\"\n    productPrice \"Price: 45 SR\"", output);
        // Buying again shows the product again (its variants are not added twice).
        Assert.StartsWith("True", Start.After(output, "call BuyPanel.IsVariantsLoaded").Split('\n')[1]);
        Assert.Contains("totalPrice \"90 SR\"\n        price \"45 SR\"\n        quantity \"2\"\n        title \"Print of the red study (Large)\"", output);
        Assert.Contains("total \"Grand Total: 90 SR\"", output);
        Assert.Contains("Shopify checkout: 2 item(s), total 90: not paid (cancelled)\nUser cancelled out of the web checkout.", output);
        Assert.EndsWith("Total\n90\n> quit\n", output);
    }

    const string Host = "click Choose;wait 4;click StartMenuButton;click MultiPlayerButton;set UiPanelAvatarSelection.playerNameField Ann;click AvatarNextMenuButton;" +
        "click CreateSessionButton;click Create;wait 0.2;click SceneSelectionButton;click StartButton;wait 8;";

    [Fact]
    public void M3_HostSpawnsItsOwnAvatarThroughBolt()
    {
        var output = Room(Host + "call GameManager.get_SessionType;call BoltNetwork.get_isServer;call BoltEntity.get_isOwner;call BoltEntity.get_isAttached;call PlayerManager.get_enabled;show;call UnityEngine.SceneManagement.SceneManager.LoadScene 03_MainMenu;wait 1;" +
            "call CharacterSelector.SetCharacterName Bo;call SessionTypeMenuButton[1].ShowPanel;call UIManager.OpenPanel MultiplayerSession;call UIManager.OpenPanel JoinSession;wait 2.5;call SessionStrip.JoinClicked;wait 2;show", "--user", "u1:me@example.org");
        Assert.Contains("get_SessionType\nMultiPlayer\n> call BoltNetwork.get_isServer\nTrue\n> call BoltEntity.get_isOwner\nTrue\n> call BoltEntity.get_isAttached\nTrue\n> call PlayerManager.get_enabled\nTrue", output);
        // The own avatar carries no name tag (only other players' avatars do).
        var hosting = output.Split("> call UnityEngine")[0];
        Assert.Contains("Male01-Player(Clone)", Start.After(hosting, "show"));
        Assert.DoesNotContain("NameTag", hosting);
        // Bo, joining the session, sees the host's avatar with a tag of the host's name.
        Assert.Contains("Male01-Player(Clone)\n  CameraPivot\n  NameTag(Clone)\n    Name \"Ann\"", Start.After(output, "show"));
    }

    [Fact]
    public void M4_TextChatSendsEchoesAndFadesAway()
    {
        // Another player's message opens the window; once it fades, the player walks and types again.
        var output = Room(Enter + "show;call TextChat.Receive Ann Global hi;wait 0.5;show;wait 23;call InputTransmitter.get_ActiveScheme;"
            + "action GlobalChatEnter;wait 0.5;show;set ChatUiPanel.inputField hello all;action Return;wait 0.5;show;wait 23;show;call InputTransmitter.get_ActiveScheme;"
            // Pause opened over a message and closed once it has faded returns to walking.
            + "call TextChat.Receive Ann Global hi;wait 0.5;action Back;wait 24;action UI_InGamePause;wait 0.5;call InputTransmitter.get_ActiveScheme;"
            // Typing mode left with nothing typed (the field's end of edit in a build) sends nothing.
            + "action GlobalChatEnter;wait 0.5;call ChatUiPanel.OnInputEndEdit \"\";wait 0.5;show");
        var shown = output.Split("> show").Skip(1).ToArray();
        Assert.Contains("TextChatButton(Clone)", shown[0]);
        Assert.Contains("_chatBoxTr\n      TextLog(Clone) \"<color=#0000ffff>Ann</color> (Global): hi\"", shown[1]);
        Assert.Equal("Character,Character,Character", Printed(output, "call InputTransmitter.get_ActiveScheme"));
        Assert.Contains("ChatWindow\n    inputField\n", shown[2]);
        Assert.Contains("TextLog(Clone) \"<color=#FFCE00FF>Me</color> (Global): hello all\"", shown[3]);
        Assert.DoesNotContain("ChatWindow", shown[4]);
        Assert.DoesNotContain("(Global): \"", shown[5]);
    }

    [Fact]
    public void M5_VoiceTriggerOnThePlayerUnlessTheDatabaseTurnsChatOff()
    {
        foreach (var on in new[] { true, false })
        {
            var data = Start.NewFolder();
            var db = System.IO.Path.Combine(data, "db.json");
            System.IO.File.WriteAllText(db, "{\"settings\":{\"chatEnabled\":" + (on ? "true" : "false") + "}}");
            // hosting with chat on: the voice id in the player's state is the player's name
            var output = Start.Output((on ? Host : Enter) + "call VoiceBroadcastTrigger.get_ChannelType;call VoiceBroadcastTrigger.get_UseColliderTrigger;call VoiceChatPlayerTracking.get_PlayerId", data, "--db", db);
            Assert.Contains(on ? "get_ChannelType\nSelf\n> call VoiceBroadcastTrigger.get_UseColliderTrigger\nTrue\n> call VoiceChatPlayerTracking.get_PlayerId\nAnn\n" : "no VoiceBroadcastTrigger in the scene", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
