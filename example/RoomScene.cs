// The game scenes that the project scenes name (a room with its spawn point and content), and the
// prefabs that the code loads by name: the player characters and what the room instantiates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string ShopDomain = "gallery-shop.example.org";
    /// <summary>
    /// Prefabs made by MakeRoomPrefabs and read by RoomContent and InGameCanvas, so MakeRoomPrefabs
    /// has to run before the room is built; otherwise those panels and contents get null prefabs.
    /// </summary>
    static GameObject textLog, navButton, questionButton, variantImage, checkoutItem, info3D, multiInfo3D, studio;

    /// <summary>
    /// Turns a file in DataFolder into a file URI; Uri throws UriFormatException for a relative
    /// path, so DataFolder must be absolute, and AbsoluteUri escapes characters such as spaces (as
    /// %20).
    /// </summary>
    static string FileUrl(string file) => new Uri(Path.Combine(DataFolder, file)).AbsoluteUri;

    static void MakeRoomPrefabs()
    {
        // The three characters share one setup, but each name still gets its own prefab and its
        // own resource entry.
        foreach (var name in new[] { "Male01-Player", "Male02-Player", "Female01-Player" })
            Resources.Add(name, Engine.Prefab(name, go =>
            {
                // Layer 9 is the one bit cleared from the camera's InteractablesSystem hit layers
                // in BuildRoom, which keeps the player out of them.
                go.tag = "Player";
                go.layer = 9;
                go.AddComponent<Animator>();
                go.AddComponent<Rigidbody>();
                // Feet at the origin: a centre of 0.9 with a height of 1.8 spans y 0 to 1.8, and
                // the camera pivot below sits at 1.6, the same height as the scene camera.
                var body = go.AddComponent<BoxCollider>();
                body.size = new Vector3(0.5f, 1.8f, 0.5f);
                body.center = new Vector3(0, 0.9f, 0);
                go.AddComponent<SphereCollider>().isTrigger = true;
                go.AddComponent<RootMotion.FinalIK.LookAtIK>();
                go.AddComponent<RootMotion.FinalIK.FullBodyBipedIK>();
                go.AddComponent<OnFootController>();
                go.AddComponent<OnFootUiController>();
                var pivot = Make("CameraPivot", go.transform).transform;
                pivot.localPosition = new Vector3(0, 1.6f, 0);
                // Set takes the field name as a string, which the compiler does not check against
                // PlayerManager; the same holds for every Set below.
                Set(go.AddComponent<PlayerManager>(), "_cameraPivot", pivot);
                go.AddComponent<BoltEntity>();
                go.AddComponent<PlayerBehaviour>();
                go.AddComponent<ChatEnabler>();
                go.AddComponent<Dissonance.Integrations.PhotonBolt.Demo.Scripts.VoiceChatPlayerTracking>();
                Set(go.AddComponent<PointProjector>(), "teleportedObject", go); // the player teleports itself to a projected point
            }));
        // Unlike the players, the NameTag resource is the NameTag component, not its GameObject.
        Resources.Add("NameTag", Engine.Prefab("NameTag", go => Set(go.AddComponent<NameTag>(), "nametag", Make<TextMeshPro>("Name", go.transform))).GetComponent<NameTag>());
        MakeBuildPrefabs();

        textLog = Engine.Prefab("TextLog", go => go.AddComponent<Text>());
        navButton = Engine.Prefab("NavButton", go => { go.AddComponent<Image>(); go.AddComponent<Button>(); Set(go.AddComponent<NavPanelButton>(), "buttonText", Make<Text>("Text", go.transform)); });
        questionButton = Engine.Prefab("QuestionButton", go => { go.AddComponent<Button>(); Set(go.AddComponent<QuestionButton>(), "questionTextLocalize", Localized<Text>("Text", go.transform)); });
        variantImage = Engine.Prefab("VariantImage", go => { go.AddComponent<Image>(); go.AddComponent<Button>(); go.AddComponent<VariantImage>(); });
        checkoutItem = Engine.Prefab("CheckoutItem", go => go.AddComponent<CheckoutItem>());
        info3D = Engine.Prefab("InfoPanel3D", go =>
        {
            go.AddComponent<InfoPanel3D>();
            go.transform.localScale = Vector3.one * 0.01f; // a world-space canvas, as the paged panel
        });
        multiInfo3D = Engine.Prefab("MultiInfoPanel3D", go =>
        {
            var text = Make<TextMeshProUGUI>("DisplayedText", go.transform);
            text.gameObject.AddComponent<Localize>();
            go.AddComponent<AudioSource>();
            go.AddComponent<Localize>();
            go.AddComponent<MultiInfoPanel>().DisplayedText = text;
            go.transform.localScale = Vector3.one * 0.01f; // a world-space canvas: 1 unit a metre / 100
        });
        studio = Engine.Prefab("InspectionStudio", go => go.AddComponent<InspectionStudio>());
        // The Id is the Base64 of a gid string's UTF-8 bytes, and the description is HTML with a
        // style attribute, bold, italics and a list.
        var product = new Shopify.Unity.Product { Id = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("gid://shopify/Product/1001")), Title = "Print of the red study", DescriptionHtml = "<p style=\"text-align: center\">A <strong>signed</strong> print, <em>numbered</em>.</p><ol><li>Paper</li><li>Ink</li></ol>", Vendor = "Gallery", ProductType = "Print" };
        product.Images.Add(new Shopify.Unity.Image(FileUrl("artwork1.png")));
        // Images[0] exists only because the image was added just above; the variants with an image
        // all share it.
        product.Variants.Add(new Shopify.Unity.ProductVariant { Id = "v1", Title = "Small", Price = 20, Image = product.Images[0] });
        product.Variants.Add(new Shopify.Unity.ProductVariant { Id = "v2", Title = "Large", Price = 45, Image = product.Images[0] });
        // Of the four variants, v3 alone is marked not for sale.
        product.Variants.Add(new Shopify.Unity.ProductVariant { Id = "v3", Title = "Framed", Price = 90, Image = product.Images[0], AvailableForSale = false });
        product.Variants.Add(new Shopify.Unity.ProductVariant { Id = "v4", Title = "Unsigned", Price = 15 }); // no image of its own
        Shopify.Unity.ShopifyBuy.AddProduct(ShopDomain, product);
    }

    /// <summary>
    /// Makes a named object at position, turned yaw degrees about the vertical, with a box collider
    /// width wide, 2 high and 0.2 deep, and returns the new T; the default yaw of 180 turns its
    /// front to face -z.
    /// </summary>
    static T Thing<T>(string name, Vector3 position, float yaw = 180, float width = 1) where T : Component
    {
        var go = Make(name);
        go.transform.position = position;
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        go.AddComponent<BoxCollider>().size = new Vector3(width, 2, 0.2f);
        return go.AddComponent<T>();
    }

    static void BuildRoom(string name)
    {
        FrameworkLoader();
        // Any scene whose name ends in Large, such as Gallery_Hall_Large, gets a 40-unit square
        // room; every other scene gets 20.
        float size = name.EndsWith("Large") ? 40 : 20;
        var floor = Make<BoxCollider>("Floor");
        // It is 0.2 thick with its centre at -0.1, so the floor's top is exactly at y 0, where the
        // walls start.
        floor.size = new Vector3(size, 0.2f, size);
        floor.transform.position = new Vector3(0, -0.1f, 0);
        floor.tag = "Floor";
        foreach (var (wall, dir, yaw) in new[] { ("WallN", Vector3.forward, 180f), ("WallS", Vector3.back, 0f), ("WallE", Vector3.right, 270f), ("WallW", Vector3.left, 90f) })
        {
            // Each wall sits half the room size out along its direction and 2 up: in the 20 room,
            // WallE is at (10, 2, 0) turned 270, and resizing the box to 4 high makes it span y 0
            // to 4.
            var box = Thing<MeshRenderer>(wall, dir * size / 2 + Vector3.up * 2, yaw, size).GetComponent<BoxCollider>();
            box.size = new Vector3(size, 4, 0.2f);
            box.tag = "Wall";
            Surface(box.GetComponent<MeshRenderer>());
        }
        Make<HashIDs>("GameController").tag = "GameController";
        Make<SpawnManager>("SpawnManager");
        Make<SpawnPoint>("SpawnPoint");
        Make<BoltNavigationManager>("NavigationManager");
        Make<LocalTeleporter>("LocalTeleporter");
        // Entrance and Gallery are the hotspot names that the navigation buttons and the door ask
        // for by string.
        Make<HotspotPosition>("Entrance").Name = "Entrance";
        var gallery = Make<HotspotPosition>("GalleryHotspot");
        gallery.Name = "Gallery";
        // Gallery is at (5, 0, 5) in every room; in the 20 room that is halfway from the centre to
        // the north-east corner.
        gallery.transform.position = new Vector3(5, 0, 5);
        Make<UserInfoManager>("UserInfoManager");
        Make<Dissonance.DissonanceComms>("DissonanceSetup");

        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1.6f, -3);
        cam.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
        cam.gameObject.AddComponent<OnFootCamController>();
        cam.gameObject.AddComponent<ShooterGameCamera>();
        cam.gameObject.AddComponent<FirstPersonMouseLook>();
        cam.gameObject.AddComponent<DroneCam>();
        cam.gameObject.AddComponent<LookAtTarget>();
        cam.gameObject.AddComponent<CamManager>();
        var interactables = cam.gameObject.AddComponent<InteractablesSystem>();
        // 1 << 9 is 512, and ~ clears only that bit, so both hit masks take every layer but 9, the
        // players' layer.
        Set(interactables, "normalHitLayers", (LayerMask)~(1 << 9));
        Set(interactables, "materialEditingHitLayers", (LayerMask)~(1 << 9));
        Set(interactables, "minimumRangeToUseInteractables", 6f);

        Make<RoomManager>("RoomManager");
        Make<ImageContentLoader>("ImageContentLoader");
        // Unity promises no order of Start between objects: the large hall's HUD starts before its content.
        if (size > 20) InGameCanvas(name);
        RoomContent();
        if (size <= 20) InGameCanvas(name);
    }

    /// <summary>What a visitor looks at and uses; the stands face the spawn point (south).</summary>
    static void RoomContent()
    {
        // An artwork: a slideshow with its info, for sale.
        var art = Thing<MultiMediaPanel>("Artwork", new Vector3(0, 1.5f, 4), 180, 3.2f);
        var images = art.gameObject.AddComponent<ImagesContent>();
        Set(images, "_renderer", art.gameObject.AddComponent<MeshRenderer>());
        images.ImagesUrls = new List<string> { FileUrl("artwork1.png"), FileUrl("artwork2.png") };
        images.controlOptions = new ContentControlsOptions { PlayByInteracting = true };
        var info = art.gameObject.AddComponent<EditableInfo>();
        // The same four field names, without the underscore, become the rows of the
        // ImageDescriptionPanel in InGameCanvas.
        Set(info, "_title", "Red study");
        Set(info, "_date", "2019");
        Set(info, "_description", "Oil on canvas");
        Set(info, "_dimensions", "60 x 40 cm");
        var print = Thing<Interactable>("PrintForSale", new Vector3(-5, 1, 0), 90, 3.2f);
        Set(print.gameObject.AddComponent<Buyable>(), "productID", "1001");

        // Media: audio, video, a 3D info panel and a scale effect, played by walking up to the stand.
        var media = Thing<MultiMediaPanel>("MediaStand", new Vector3(5, 1.5f, 4), 180, 3.2f);
        // This one renderer is the video's screen; the audio, the info panel and the scale add
        // none of their own.
        var screen = media.gameObject.AddComponent<MeshRenderer>();
        // The audio, the info panel and the scale all take play's enter and exit options; only the
        // video takes PlayByInteracting.
        var play = new ContentControlsOptions { PlayByEnteringCollider = true, StopByExitingCollider = true };
        var audio = media.gameObject.AddComponent<AudioContent>();
        audio.controlOptions = play;
        Set(audio, "audioUrl", FileUrl("chime.wav"));
        Set(audio, "loop", true);
        Set(audio, "audioFile", Missing(new AudioClip())); // its sound comes by URL
        var video = media.gameObject.AddComponent<VideoContent>();
        video.controlOptions = new ContentControlsOptions { PlayByInteracting = true };
        Set(video, "_renderer", screen);
        Set(video, "mediaPlayer", media.gameObject.AddComponent<UniversalMediaPlayer>());
        // Built from AppContext.BaseDirectory rather than DataFolder; the film below reads this
        // same string back from the video.
        Set(video, "videoUrl", new Uri(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "intro.mp4")).AbsoluteUri);
        var text = media.gameObject.AddComponent<InfoPanelContent>();
        text.controlOptions = play;
        text.InfoPanel3D_prefab = info3D;
        text.DisplayedText = "About this room";
        text.innerTextUrl = FileUrl("info.txt");
        var scale = media.gameObject.AddComponent<ScaleContent>();
        scale.controlOptions = play;
        Set(scale, "scaleMultiplier", 1.5f);
        var trigger = Make<BoxCollider>("Trigger", media.transform);
        trigger.isTrigger = true;
        trigger.size = new Vector3(4, 3, 4);
        // A depth of 4 with a centre at z 2 puts the box on the stand's local +z side, 0 to 4 out;
        // under the stand's yaw of 180 that side faces south, toward the spawn point, so a visitor
        // walks into it before reaching the stand.
        trigger.center = new Vector3(0, 0, 2);
        Set(media, "multiMediaTrigger", trigger.gameObject.AddComponent<MultiMediaTrigger>());

        // A film on the wall, in the far corner, that plays by itself.
        var film = Thing<MultiMediaPanel>("Film", new Vector3(8, 1.5f, 8), 180, 3.2f).gameObject.AddComponent<VideoContent>();
        film.controlOptions = new ContentControlsOptions { AutoPlay = true };
        Set(film, "_renderer", film.gameObject.AddComponent<MeshRenderer>());
        Set(film, "mediaPlayer", film.gameObject.AddComponent<UniversalMediaPlayer>());
        // Get must come after the Set on the video, so the film gets the same video URL as the
        // media stand.
        Set(film, "videoUrl", Get<string>(video, "videoUrl"));

        // An always-visible sign, the first hotspot to start: the info toggle leaves it shown.
        var sign = Thing<MultiMediaPanel>("Sign", new Vector3(-8, 1.5f, 8)).gameObject.AddComponent<MultiInfoTrigger>();
        sign.AlwaysVisible = true;
        sign.controlOptions = new ContentControlsOptions { PlayByInteracting = true };
        sign.PanelTitleTerm = "Welcome";
        sign.sentences = new List<Sentence> { new Sentence { sentenceTextTerm = "Welcome to the hall." } };

        // An info hotspot: paged sentences, and an image to inspect.
        var spot = Thing<MultiMediaPanel>("InfoHotspot", new Vector3(-5, 1.5f, 4), 180, 3.2f);
        var multi = spot.gameObject.AddComponent<MultiInfoTrigger>();
        multi.controlOptions = new ContentControlsOptions { PlayByInteracting = true };
        multi.PanelTitleTerm = "About";
        multi.sentences = new List<Sentence> { new Sentence { sentenceTextTerm = "The hall opened in 2019." }, new Sentence { sentenceTextTerm = "It shows young painters." } };
        Set(multi, "multiInfo3DPrefab", multiInfo3D);
        // The scene leaves the image and the 3D item empty (a missing reference, which the engine does not fill).
        var none = Blank("none");
        // It is destroyed before it is stored, so the field holds a destroyed object from the
        // start: Unity's == reports it equal to null while the C# reference is not null; sign and
        // multi share both objects.
        UnityEngine.Object.DestroyImmediate(none);
        Set(multi, "InspectableImage", none);
        var noItem = Make("none");
        UnityEngine.Object.DestroyImmediate(noItem);
        Set(multi, "inspectableItem", noItem);
        // The sign gets its prefab and empty references here, after multi's, since none and noItem
        // exist only from this point on.
        Set(sign, "multiInfo3DPrefab", multiInfo3D);
        Set(sign, "InspectableImage", none);
        Set(sign, "inspectableItem", noItem);

        // A small sculpture's hotspot, inspected in 3D.
        var model = Thing<MultiMediaPanel>("ModelHotspot", new Vector3(0, 1, 2.5f)).gameObject.AddComponent<MultiInfoTrigger>();
        model.controlOptions = new ContentControlsOptions { PlayByInteracting = true };
        model.PanelTitleTerm = "Bust";
        model.sentences = new List<Sentence> { new Sentence { sentenceTextTerm = "Cast in bronze." }, new Sentence { sentenceTextTerm = "A gift of the city." } };
        Set(model, "multiInfo3DPrefab", multiInfo3D);
        // Unlike the other hotspots, this one gets a real item: a Bust prefab holding only a
        // MeshRenderer.
        Set(model, "inspectableItem", Engine.Prefab("Bust", go => go.AddComponent<MeshRenderer>()));
        Set(model, "InspectableImage", none);

        // A guide that answers questions, a door to the large hall's gallery hotspot, and the movement triggers.
        var guide = Thing<Questionable>("Guide", new Vector3(-5, 1, -4), 90, 3.2f);
        guide.gameObject.AddComponent<AudioSource>();
        guide.gameObject.AddComponent<Localize>();
        // Each answer carries a 2-second delay; the second question has two answers.
        Set(guide, "questions", new[]
        {
            new Question { questionTextTerm = "Who painted these?", answers = new[] { new Sentence { sentenceTextTerm = "Students of the academy.", sentenceDelayInSeconds = 2 } } },
            new Question { questionTextTerm = "When does it close?", answers = new[] { new Sentence { sentenceTextTerm = "At six.", sentenceDelayInSeconds = 2 }, new Sentence { sentenceTextTerm = "On Fridays at nine.", sentenceDelayInSeconds = 2 } } },
        });
        var door = Thing<TeleportDoor>("Door", new Vector3(5, 1, -4), 270, 3.2f);
        // Gallery_Hall_Large ends in Large, so that room is built 40 across, and Gallery names the
        // hotspot that BuildRoom places at (5, 0, 5).
        Set(door, "SceneToSwitch", "Gallery_Hall_Large");
        Set(door, "HotSpotToTeleport", "Gallery");
        // The three movement triggers stand in a row at z -3, -5.5 and -8, each a Thing box 3.2
        // wide that is set to trigger after creation, all inside the 20 room's south wall at z
        // -10.
        Thing<SlideUnderTrigger>("SlideUnder", new Vector3(0, 0.9f, -3), 180, 3.2f).GetComponent<BoxCollider>().isTrigger = true;
        Thing<WalkLedgeStopTrigger>("WalkLedgeStop", new Vector3(0, 0.9f, -5.5f), 180, 3.2f).GetComponent<BoxCollider>().isTrigger = true;
        Thing<RunLedgeStopTrigger>("RunLedgeStop", new Vector3(0, 0.9f, -8), 180, 3.2f).GetComponent<BoxCollider>().isTrigger = true;
    }

    static T Panel<T>(Transform canvas, UI_Panels type, string name = null) where T : UiPanel
    {
        // The GameObject is named after the enum value unless a name is given, so UI_Panels.Pause
        // makes Pause while the HUD passes InteractionsHUD.
        var panel = Make<T>(name ?? type.ToString(), canvas, false);
        panel.PanelType = type;
        return panel;
    }

    /// <summary>
    /// Returns the Localize added beside the new T, not the T itself; callers use GetComponent to
    /// reach the text.
    /// </summary>
    static Localize Localized<T>(string name, Transform parent) where T : Component => Make<T>(name, parent).gameObject.AddComponent<Localize>();

    /// <summary>
    /// A prefab with an Image and a T, plus a Text child only when a label is given.
    /// </summary>
    static GameObject Labelled<T>(string name, string label = null) where T : Component => Engine.Prefab(name, go =>
    {
        go.AddComponent<Image>();
        go.AddComponent<T>();
        if (label != null) Make<Text>("Text", go.transform).text = label;
    });

    /// <summary>The touch HUD: the top buttons, the buttons that mobiles show (on PC when the settings
    /// allow) and the PC prompts.</summary>
    static void TouchControls(Transform hud)
    {
        var builder = Make<TouchControllerBuilder>("TouchControls", hud);
        // the top buttons in a row above the panels, and the buttons that the builder adds beside it
        builder.transform.localPosition = new Vector3(0, Row, 0);
        builder.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = Row;
        Placed<HorizontalLayoutGroup>(builder, "TopButtonsPlace");
        foreach (var (field, label) in new[] { ("InfoButtonPrefab", "Info"), ("BuildButtonPrefab", "Build"), ("MaterialButtonPrefab", "Materials"), ("BrowseButtonPrefab", "Browse"),
            ("CartButtonPrefab", "Cart"), ("NavigationButtonPrefab", "Navigate"), ("CamButtonPrefab", "Camera"), ("ChatButtonPrefab", "Chat") })
            Set(builder, field, Labelled<Button>(field.Replace("Prefab", ""), label));
        var interact = Engine.Prefab("InteractButton1", go =>
        {
            go.AddComponent<Image>();
            var label = Localized<Text>("Text", go.transform);
            var button = go.AddComponent<MobileInteractButton>();
            // This is interact button number 1, and its Localize label is passed in as its term.
            Set(button, "InteractionNumber", 1);
            Set(button, "term", label);
        });
        // The interact button is built inline because it needs its number and label term; the
        // other two mobile-only buttons come from Labelled.
        Set(builder, "MobileOnlyButtons", new List<GameObject> { interact, Labelled<DroneRiseFallButton>("DroneRiseFall", "Rise"), Labelled<DisableMobileTextChatButton>("TextChatButton", "Chat") });
        Set(Make<UiBuilder>("Prompts", hud), "PcPromptsPrefab", Engine.Prefab("PcPrompts", go => Make<Text>("Text", go.transform).text = "E: use"));
    }

    /// <summary>The in-game UIManager canvas (the code finds it as "MainMenu") with the in-game panels.</summary>
    static void InGameCanvas(string scene)
    {
        var canvas = Make("MainMenu");
        canvas.AddComponent<CanvasScaler>();
        var t = canvas.transform;
        var pause = Panel<PausePanel>(t, UI_Panels.Pause);
        // what the pause menu's buttons open, as in the main menu: back to the main menu or out, each through its
        // confirmation; its exit button, hidden on mobiles, is last
        var exit = Make<Button>("ExitButton", pause.transform);
        Set(pause, "exitButton", exit.gameObject);
        Column(pause, Switch(UI_Panels.BackToMainMenuConfirmation, pause.transform), Switch(UI_Panels.ExitConfirmation, pause.transform), exit);
        foreach (var type in new[] { UI_Panels.BackToMainMenuConfirmation, UI_Panels.ExitConfirmation })
        {
            var confirmation = Panel<UiPanelConfirmations>(t, type);
            // Both confirmations get Channel 2 and the same Confirmation setup, differing only in
            // panel type.
            confirmation.Channel = 2;
            Confirmation(confirmation);
        }
        Make<CloseApp>("CloseApp", t);
        var hud = Panel<UiPanel>(t, UI_Panels.Interactions, "InteractionsHUD");
        hud.firstSelectedUiElement = Missing(Make<Button>("Missing")); // the HUD's buttons are made as the room starts
        // SetActive(true) leaves the HUD active whatever state Panel made it in.
        hud.gameObject.SetActive(true);
        var tips = hud.gameObject.AddComponent<InteractionTipShower>();
        foreach (var field in new[] { "FirstTipField", "SecondTipField", "ThirdTipField" })
        {
            // Each field string serves twice: as the tip object's name and as the
            // InteractionTipShower field it is set into.
            var tip = Make<InteractionTipUi>(field, hud.transform, false);
            var tipText = Make<Text>("Text", tip.transform);
            tipText.gameObject.AddComponent<Localize>();
            Set(tip, "tipTextField", tipText);
            Set(tips, field, tip);
        }
        var crosshair = hud.gameObject.AddComponent<CrosshairManager>();
        // The walking and drone crosshairs are separate Images, each with its own
        // SpriteSwitcherCross.
        Set(crosshair, "walkingCross", Make<Image>("WalkingCross", hud.transform).gameObject.AddComponent<SpriteSwitcherCross>());
        Set(crosshair, "droneCross", Make<Image>("DroneCross", hud.transform).gameObject.AddComponent<SpriteSwitcherCross>());
        TouchControls(hud.transform);
        var nav = Panel<NavigationPanel>(t, UI_Panels.NavigationPanel);
        Set(nav, "buttonPrefab", navButton);
        Placed<VerticalLayoutGroup>(nav, "buttonsArea", 0, 1);
        nav.firstSelectedUiElement = Missing(Make<Button>("Missing")); // its first button, once made
        // The navigation holds one screen for the current scene: two buttons teleport to the
        // hotspots that BuildRoom names Entrance and Gallery, and the third loads
        // Gallery_Hall_Large.
        Set(nav, "panels", new List<NavScreen> { new NavScreen { screenName = "Main", sceneName = scene, buttons = new List<NavPanelButtonProperties> {
            new NavPanelButtonProperties { Title = "Entrance", Action = NavPanelButtonProperties.Actions.Teleport, TeleportHotspotName = "Entrance" },
            new NavPanelButtonProperties { Title = "Gallery", Action = NavPanelButtonProperties.Actions.Teleport, TeleportHotspotName = "Gallery" },
            new NavPanelButtonProperties { Title = "Large hall", Action = NavPanelButtonProperties.Actions.SwitchScene, SceneToLoad = "Gallery_Hall_Large" } } } });
        Panel<ShowImagePanel>(t, UI_Panels.ShowImage);
        var questions = Panel<QuestionsPanel>(t, UI_Panels.QuestionsPanel);
        Set(questions, "questionButtonPrefab", questionButton);
        Set(questions, "answerTextLocalize", Localized<Text>("Answer", questions.transform));
        Placed<VerticalLayoutGroup>(questions, "questionsButtonsContainer", 0, 1);
        questions.firstSelectedUiElement = Missing(Make<Button>("Missing")); // its first question's button, once made
        var buy = Panel<BuyPanel>(t, UI_Panels.BuyPanel);
        Set(buy, "variantImagePrefab", variantImage);
        Placed<HorizontalLayoutGroup>(buy, "variantsImagesContainer", 1, 1); // the variants' pictures in a row beside their selector
        var variants = Make<TMP_Dropdown>("variantsSelector", buy.transform);
        // The listener drops the dropdown's new index and calls the panel's handler with no
        // argument.
        variants.onValueChanged.AddListener(_ => buy.OnVariantsSelectorValueChanged());
        Set(buy, "variantsSelector", variants);
        var quantity = Make<TextMeshProUGUI>("Quantity", buy.transform).gameObject.AddComponent<QuantityValue>();
        Set(buy, "quantityValue", quantity);
        Make<Button>("More", buy.transform).onClick.AddListener(quantity.Increase);
        Make<Button>("Less", buy.transform).onClick.AddListener(quantity.Decrease);
        var add = Make<Button>("AddToCart", buy.transform);
        Localized<Text>("Text", add.transform);
        // One click runs both listeners: the panel's AddToCart, added first, then the button's own
        // Interact.
        add.onClick.AddListener(buy.AddToCart);
        add.onClick.AddListener(add.gameObject.AddComponent<AddToCartButton>().Interact);
        Set(buy, "addToCartButton", add);
        // the variants, the quantity, then add to cart, where the panel opens: the variants' selector hides for a single variant
        Column(buy.GetComponentsInChildren<Selectable>(true));
        buy.firstSelectedUiElement = add;
        var cart = Panel<ShoppingCartPanel>(t, UI_Panels.ShoppingCartPanel);
        Set(cart, "checkoutItemPrefab", checkoutItem);
        var checkout = Make<Button>("Checkout", cart.transform);
        checkout.onClick.AddListener(cart.Checkout);
        Set(cart, "checkoutButton", checkout);
        Column(cart, checkout); // above the items, as the rooms' create button above their rows
        Placed<VerticalLayoutGroup>(cart, "checkoutItemsContainer", 0, 2);
        BuildPanels(t);
        var player = Panel<VideoPlayerPanel>(t, UI_Panels.VideoPlayePanel);
        var volume = Make<Slider>("volumeSlider", player.transform);
        // The slider is set to 1 before its listener is added, so this setting does not call
        // OnVolumeSliderChange.
        volume.value = 1;
        volume.onValueChanged.AddListener(_ => player.OnVolumeSliderChange());
        Set(player, "volumeSlider", volume);
        Column(player, Wire("PlayButton", player.transform, player.TogglePlay), Wire("MuteButton", player.transform, player.ToggleMute), volume, Placed<Slider>(player, "seekSlider"));
        var chat = Panel<ChatUiPanel>(t, UI_Panels.ChatWindow);
        chat.gameObject.AddComponent<CanvasGroup>();
        Set(chat, "_textLogPrefab", textLog);
        var inspection = Panel<ControlledInspectionPanel>(t, UI_Panels.InspectionPanel);
        Set(inspection, "blackBoxPrefab", studio);
        // The paged info panel sits inside the inspection panel, with its own AudioSource and
        // Localize.
        var pages = Make("InfoPanel", inspection.transform);
        pages.AddComponent<AudioSource>();
        pages.AddComponent<Localize>();
        var pagesPanel = pages.AddComponent<InspectionInfoPanel>();
        Set(pagesPanel, "DisplayedTitle", Localized<TextMeshProUGUI>("DisplayedTitle", pages.transform).GetComponent<TextMeshProUGUI>());
        Set(pagesPanel, "DisplayedText", Localized<TextMeshProUGUI>("DisplayedText", pages.transform).GetComponent<TextMeshProUGUI>());
        Set(inspection, "infoPanel", pagesPanel);
        var plus = Panel<PlusSubscriptionPanel>(t, UI_Panels.PlusSubscribeDialogPanel);
        Column(plus, Placed<TMP_InputField>(plus, "activationCodeInput"), Placed<Button>(plus, "activateButton"), Placed<Button>(plus, "backButton")); // the panel wires its buttons
        Popup(t);
        var infoPanel = Make<InteractableInfoPanel>("ImageDescriptionPanel", t);
        foreach (var part in new[] { "_title", "_date", "_description", "_dimensions" })
        {
            // Substring(1) drops the leading underscore: _title makes a row named title, stored in
            // _titleGo, with its text in _titleText.
            var row = Make(part.Substring(1), infoPanel.transform, false);
            Set(infoPanel, part + "Go", row);
            Set(infoPanel, part + "Text", Make<TextMeshProUGUI>("Text", row.transform));
        }
        // AddComponent runs Awake at once on an active object, so the UIManager is added last,
        // when every panel already sits under the canvas.
        canvas.AddComponent<UIManager>();
    }
}
