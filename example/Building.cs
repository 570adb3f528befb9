// What the room author's jobs use: the placement object, the catalogue's entities and materials
// (Resources paths named by BuildingSettings), the catalogue panels with their buttons and slots,
// the edit panel with one row prefab per kind of entity field, and the gallery-or-camera choice.
using System;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static CategoryButton categoryButton;
    static BuildSlot buildSlot;
    static MaterialSlot materialSlot;
    static EntityFieldGroup[] fieldGroups;

    static void MakeBuildPrefabs()
    {
        Resources.Add("PlacementObject", Engine.Prefab("PlacementObject", go =>
        {
            var po = go.AddComponent<PlacementObject>();
            Set(po, "_rootTrasform", Make("Root", go.transform).transform);
            var box = Make<BoxCollider>("PlacementCollider", go.transform);
            box.gameObject.layer = 2;
            Set(po, "_placementCollider", box);
        }).GetComponent<PlacementObject>());
        // An entity's local z is the surface normal; its box rests on the surface.
        Entity<MultiMediaPanel>("Frame", new Vector3(1.2f, 0.9f, 0.1f), go =>
        {
            go.AddComponent<EditableScale>();
            var frame = go.AddComponent<EditableImageFrame>();
            Set(frame, "_frameRenderer", go.GetComponent<MeshRenderer>());
            frame.selectableElementList = new FrameList { imageFrames = new[] { "Plain", "Gilded" }.Select(n => new ImageFrame { icon = Blank(n), texture = new Texture2D(2, 2) { name = n } }).ToList() };
            var images = go.AddComponent<ImagesContent>();
            images.controlOptions = new ContentControlsOptions { PlayByInteracting = true }; // a visitor plays the slideshow by use
            Set(images, "_renderer", go.GetComponent<MeshRenderer>());
            Set(images, "images", new System.Collections.Generic.List<Texture2D> { new Texture2D(2, 2) { name = "Sample" } }); // a picture it comes with
            go.AddComponent<EditableInfo>();
            go.AddComponent<Buyable>();
        });
        Entity<MultiMediaPanel>("Screen", new Vector3(1.6f, 0.9f, 0.1f), go =>
        {
            var video = go.AddComponent<VideoContent>();
            video.controlOptions = new ContentControlsOptions { PlayByInteracting = true }; // a visitor plays the video by use
            Set(video, "_renderer", go.GetComponent<MeshRenderer>());
            Set(video, "mediaPlayer", go.AddComponent<UniversalMediaPlayer>()); // on the screen, where the full-screen player looks for it
            go.AddComponent<AudioContent>().controlOptions = video.controlOptions; // its sound too
        });
        Entity<Interactable>("Lamp", new Vector3(0.4f, 0.4f, 0.6f), go => { Set(go.AddComponent<EditableLight>(), "_lights", new[] { Make<Light>("Light", go.transform) }); go.AddComponent<EditableScale>(); });
        foreach (var (name, color) in new[] { ("Brick", Color.red), ("Wood", Color.yellow) })
            Resources.Add("Materials/" + name, new Material((Shader)null) { name = name, color = color });

        categoryButton = Engine.Prefab("CategoryButton", go => Set(go.AddComponent<CategoryButton>(), "_nameLocalize", Make<Text>("Name", go.transform).gameObject.AddComponent<Localize>())).GetComponent<CategoryButton>();
        buildSlot = Slot<BuildSlot>("BuildSlot");
        materialSlot = Slot<MaterialSlot>("MaterialSlot");
        fieldGroups = new EntityFieldGroup[]
        {
            Group<EntityStringFieldGroup>("StringGroup", g => { Placed<TMP_InputField>(g, "_stringInputField"); Set(g, "_uploadButton", Missing(Make<UploadButton>("None", g.transform))); }), // a text row has no upload button
            Group<EntityStringFieldGroup>("VideoUrlGroup", g => { var url = Placed<TMP_InputField>(g, "_stringInputField"); Set(g, "_uploadButton", Upload(url.transform, url, MEDIA_TYPE.VIDEO)); }),
            Group<EntitySliderFieldGroup>("SliderGroup", g => { Placed<InputField>(g, "_valueInputField"); Placed<SliderNavigationObject>(g, "sliderNavigationObject", 2); }),
            Group<EntityColorFieldGroup>("ColorGroup", g => { Placed<HorizontalLayoutGroup>(g, "_colorsRoot"); Set(g, "_colorButtonPrefab", Engine.Prefab("ColorButton", b => { b.AddComponent<Image>(); b.AddComponent<Button>(); }).GetComponent<Button>()); }),
            Group<EntityBoolFieldGroup>("BoolGroup", g => Placed<Toggle>(g, "_toggle")),
            // the add button beside the field's name, its rows below it
            Group<EntityMultiStringFieldGroup>("MultiStringGroup", g => { Placed<Button>(g, "_addButton"); Placed<VerticalLayoutGroup>(g, "_rowsRoot", 1, 1); Set(g, "_stringRowPrefab", Engine.Prefab("Row", r => Upload(r.transform, r.AddComponent<TMP_InputField>(), MEDIA_TYPE.IMAGE)).GetComponent<TMP_InputField>()); }),
            Group<EntityNumberFieldGroup>("NumberGroup", g => Placed<TMP_InputField>(g, "_numberInputField")),
            Group<SelectionFieldGroup>("SelectionGroup", g => { Placed<HorizontalLayoutGroup>(g, "_selectionsRoot"); Set(g, "_selectionButtonPrefab", Engine.Prefab("SelectionButton", b => { b.AddComponent<Image>(); b.AddComponent<Button>(); }).GetComponent<Button>()); }),
        };
    }

    /// <summary>A buildable entity of the catalogue (Resources "Entities/name").</summary>
    static void Entity<T>(string name, Vector3 size, Action<GameObject> build) where T : Interactable
        => Resources.Add("Entities/" + name, Engine.Prefab(name, go =>
        {
            go.AddComponent<MeshRenderer>().material = new Material((Shader)null) { name = name };
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.center = new Vector3(0, 0, size.z / 2 + 0.05f);
            var entity = go.AddComponent<PlacedEntity>();
            Set(entity, "_entityName", name);
            Set(entity, "_placementTags", new[] { "Floor", "Wall" });
            Set(entity, "_followPlaneNormal", true);
            go.AddComponent<T>(); // the visitor's slots (a media entity's panel: play, full screen; info, buy); EditableInfo and Buyable fill the first Interactable
            go.AddComponent<InteractableBuildable>();
            build(go);
        }).GetComponent<PlacedEntity>());

    /// <summary>An upload button beside the url field, that puts the stored file's address into it.</summary>
    static UploadButton Upload(Transform parent, TMP_InputField url, MEDIA_TYPE type)
    {
        var upload = Make<UploadButton>("Upload", parent);
        upload.transform.localPosition = new Vector3(Row, 0, 0);
        Make<Button>("Button", upload.transform);
        Set(upload, "urlField", url);
        Set(upload, "mediaType", type);
        return upload;
    }

    /// <summary>A surface whose material the author can change.</summary>
    static void Surface(MeshRenderer renderer)
    {
        Set(renderer.gameObject.AddComponent<EditableMaterial>(), "_targetRenderers", new[] { new MaterialChangeTarget { targetRenderer = renderer, additionalTargetRenderer = new Renderer[0], defaultMat = new Material((Shader)null) } });
        renderer.gameObject.AddComponent<SaveableMonoBehaviour>();
    }

    /// <summary>A catalogue slot; its lock icon shows only on a locked slot.</summary>
    static T Slot<T>(string name) where T : UiSlot
        => Engine.Prefab(name, go =>
        {
            var lockImage = Make<Image>("Lock", go.transform);
            lockImage.enabled = false;
            Set(go.AddComponent<T>(), "lockImage", lockImage);
        }).GetComponent<T>();

    /// <summary>A row of the edit panel: the field's localized name, then its controls to the right. A row has
    /// none of a ButtonGroup's buttons (it steps its slider), and only a slider's row has a slider.</summary>
    static T Group<T>(string name, Action<T> build) where T : EntityFieldGroup
        => Engine.Prefab(name, go =>
        {
            var group = go.AddComponent<T>();
            Set(group, "_fieldNameLocalize", Make<Text>("Name", go.transform).gameObject.AddComponent<Localize>());
            group.prevButton = group.nextButton = group.actionButton = Missing(Make<Button>("None", go.transform));
            Set(group, "sliderNavigationObject", Missing(Make<SliderNavigationObject>("None", go.transform)));
            build(group);
        }).GetComponent<T>();

    /// <summary>A control in owner's field (or the row or column where owner's code puts its entries), column
    /// places to the right of owner's spot and line places below it.</summary>
    static T Placed<T>(Component owner, string field, int column = 1, int line = 0) where T : Component => (T)Placed(owner, field, typeof(T), column, line);

    static Component Placed(Component owner, string field, Type type, int column, int line)
    {
        var control = Make(field, owner.transform).AddComponent(type);
        control.transform.localPosition = new Vector3(Row * column, -Row * line, 0);
        if (control is HorizontalOrVerticalLayoutGroup layout) layout.spacing = Row;
        var held = Field(owner, field).FieldType;
        Set(owner, field, held == typeof(Transform) ? control.transform : held == typeof(GameObject) ? control.gameObject : control);
        return control;
    }

    static void Category<THandler, TSlots>(Transform canvas, UI_Panels type, UiSlot slot) where THandler : CategoriesHandler where TSlots : SlotsHandler
    {
        var panel = Panel<CategoryPanel>(canvas, type);
        var handler = Make<THandler>("Categories", panel.transform);
        handler.transform.localPosition = new Vector3(Row, -Row, 0); // the category buttons in a row beside the slots, so that a move reaches them from a slot
        handler.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = Row;
        Set(handler, "_categoryButtonPrefab", categoryButton);
        // the panel opens on its first category button, which the handler makes once the scene has loaded
        panel.firstSelectedUiElement = Missing(Make<Button>("Missing"));
        UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> first = null;
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += first = (_, _) =>
        {
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= first;
            panel.firstSelectedUiElement = handler.GetComponentInChildren<CategoryButton>(true);
        };
        var slots = Make<TSlots>("Slots", panel.transform);
        slots.transform.localPosition = new Vector3(0, -Row, 0); // the slots in a column, one a line as the scroller counts them
        slots.gameObject.AddComponent<VerticalLayoutGroup>().spacing = Row;
        Set(slots, "_slotPrefab", slot);
        var scroller = Make<ScrollRect>("Scroll", panel.transform).gameObject.AddComponent<ScrollRectScroller>(); // the slots' list scrolls back to the top on a category change
        scroller.handler = panel;
        Set(scroller, "_updateScroll", true);
        Set(slots, "_scroller", scroller);
        Set(panel, "_categoriesHandler", handler);
        Set(panel, "_slotHandler", slots);
    }

    /// <summary>The author's panels of the in-game canvas: the two catalogues and the edit panel.</summary>
    static void BuildPanels(Transform t)
    {
        Category<BuildCategoriesHandler, BuildSlotsHandler>(t, UI_Panels.BuildingPanel, buildSlot);
        Category<MaterialCategoriesHandler, MaterialSlotsHandler>(t, UI_Panels.MaterialsPanel, materialSlot);
        var edit = Panel<EditEntityPanel>(t, UI_Panels.EditBuiltEntityPanel);
        foreach (var (field, group) in new[] { "_entityStringFieldGroupPrefab", "_entityVideoURLFieldGroupPrefab", "_entitySliderFieldGroupPrefab", "_entityColorFieldGroupPrefab",
            "_entityBoolFieldGroupPrefab", "_entityMultiStringFieldGroupPrefab", "_entityNumberFieldGroupPrefab", "_selectionFieldGroupPrefab" }.Zip(fieldGroups))
            Set(edit, field, group);
        Set(edit, "_loadingPanel", Make("Loading", edit.transform, false));
        Set(edit, "_canvasGroup", edit.gameObject.AddComponent<CanvasGroup>()); // the panel that the gallery-or-camera choice keeps from use while it asks
        // the rows one under another, each in as many lines as it takes, after what sits first (the hidden loading sign) and
        // before Apply and Revert; the panel opens on Apply
        edit.gameObject.AddComponent<VerticalLayoutGroup>().spacing = Row;
        Set(edit, "layoutPanelRoot", edit.transform);
        edit.firstSelectedUiElement = Wire("Apply", edit.transform, edit.ApplyEdit);
        Wire("Revert", edit.transform, edit.RevertChanges);
        var choice = Make<GalleryOrCameraPanel>("GalleryOrCameraPanel", t);
        var sources = Make("panel", choice.transform);
        Set(choice, "panel", sources);
        Column(new Selectable[] { Wire("Gallery", sources.transform, choice.ChooseGallery), Wire("Camera", sources.transform, choice.ChooseCamera), Wire("Cancel", sources.transform, choice.Cancel) });
    }
}
