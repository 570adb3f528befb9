/*
 * Drives the program through scripted input to check room building and editing. Each test joins a
 * command string of clicks, waits, input actions and axes, field sets, method calls and show
 * listings onto Enter. It runs that string with Start.Run against a fresh db.json and asserts on
 * the text that comes back. Start.After picks the text after a given command, and several checks
 * cut it again at a later command so that only one listing is searched. Checks of saving run twice
 * on the same db path (and data folder), so the second run sees what the first one stored.
 */
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>B1-B6: the author builds in their room, edits, uploads, applies materials, saves and loads it back.</summary>
public class BuildTests
{
    // The author enters their room from My rooms.
    const string Enter = "click Choose;wait 4;click MyRoomsPanelButton;wait 1;click BuildButton;wait 6;";
    // A frame from the catalogue, placed on the floor ahead, then placing stops.
    const string PlaceFrame = "action OpenBuildMode;wait 0.5;click BuildSlot[0];wait 0.2;axis Vertical_Mouse -2;axis Vertical_Mouse 0;action ConfirmBuildPlacement;wait 0.2;action CancelBuildPlacement;wait 0.5;";

    /// <summary>
    /// Each call writes a new db.json in a new folder, so a test that calls it twice gets two
    /// separate states; its one room r3 has authorID u1, the user that Run logs in as.
    /// </summary>
    static string Db()
    {
        var db = Path.Combine(Start.NewFolder(), "db.json");
        File.WriteAllText(db, "{\"users\":{\"u1\":{\"fullName\":\"Me Author\"}},\"Rooms\":{\"r3\":{\"roomID\":\"r3\",\"roomName\":\"my hall\",\"authorID\":\"u1\",\"authorName\":\"Me Author\",\"theme\":\"0\",\"size\":\"0\",\"status\":\"0\"}}}");
        return db;
    }

    /// <summary>
    /// Every script starts with Enter, so all commands run inside the author's room; data is passed
    /// on unchanged to Start.Run, and B6 gives the same folder to both of its runs.
    /// </summary>
    static string Run(string commands, string db, string data = null)
        => Start.Run(Enter + commands, data, "--db", db, "--user", "u1:me@example.org");

    [Fact]
    public void B1_CatalogueByCategory_PremiumSlotOpensPlusDialog()
    {
        var output = Run("action OpenBuildMode;wait 0.5;show;click CategoryButton[1];wait 0.1;show;click BuildSlot[0];wait 0.2;show;call PlayerManager.get_IsBuilding", Db());
        var all = Start.After(output, "action OpenBuildMode");
        Assert.Contains("Name \"Artworks\"", all);
        Assert.Contains("Name \"Lights\"", all);
        // Cutting at the first echoed "> click" keeps only the listing taken right after
        // OpenBuildMode, which must hold three catalogue slots.
        Assert.Equal(3, Regex.Matches(all.Substring(0, all.IndexOf("> click")), "BuildSlot\\(Clone\\)").Count);
        var lights = Start.After(output, "click CategoryButton[1]");
        // After CategoryButton[1] the listing before the slot click holds exactly one slot.
        Assert.Single(Regex.Matches(lights.Substring(0, lights.IndexOf("> click BuildSlot")), "BuildSlot\\(Clone\\)"));
        // A premium slot opens the Plus dialog instead of starting placement, which is why
        // IsBuilding then reads False.
        Assert.Contains("PlusSubscribeDialogPanel", Start.After(output, "click BuildSlot[0]"));
        Assert.Contains("False", Start.After(output, "call PlayerManager.get_IsBuilding"));
    }

    [Fact]
    public void B2_PlaceMoveAndDeleteAnEntity()
    {
        var output = Run(PlaceFrame + "show;action FirstInteract;wait 0.2;call PlayerManager.get_IsBuilding;action ConfirmBuildPlacement;wait 0.2;call PlayerManager.get_IsBuilding;wait 0.5;show;action ThirdInteract;wait 0.3;show", Db());
        var placed = Start.After(output, "action CancelBuildPlacement");
        // The cut at FirstInteract keeps only the listing taken after placement stopped, so the
        // frame found there is the placed one.
        Assert.Contains("Frame(Clone)", placed.Substring(0, placed.IndexOf("> action FirstInteract")));
        // FirstInteract on the placed frame picks it up again, so IsBuilding turns True; the
        // following ConfirmBuildPlacement puts it down and turns it False.
        Assert.Contains("True", Start.After(output, "action FirstInteract"));
        Assert.Contains("False", Start.After(output, "action ConfirmBuildPlacement"));
        // Searched from the first IsBuilding call on, the listing after placement must show Delete
        // as the third tip, the action that ThirdInteract then performs.
        Assert.Contains("ThirdTipField\n      Text \"Delete\"", Start.After(output, "call PlayerManager.get_IsBuilding"));
        Assert.DoesNotContain("Frame(Clone)", Start.After(output, "action ThirdInteract"));
        // A look at the floor, then round and up past the author at nothing: the floor, no longer aimed at, takes no frame.
        output = Run(PlaceFrame.Replace("Mouse 0;", "Mouse 0;axis Horizontal_Mouse 180;axis Horizontal_Mouse 0;axis Vertical_Mouse 2;axis Vertical_Mouse 0;") + "show", Db());
        Assert.DoesNotContain("Frame(Clone)", Start.After(output, "show"));
    }

    [Fact]
    public void B3_EditAnEntitysFields()
    {
        var output = Run(PlaceFrame + "action SecondInteract;wait 0.3;show;set EntityStringFieldGroup[0]._stringInputField Blue nude;set EntitySliderFieldGroup._valueInputField 2;call SelectionFieldGroup.Select 1;wait 0.2;call EditEntityPanel.ApplyEdit;wait 0.2;" +
            "call EditableInfo[1].get_Title;call EditableScale.get_CurrentScale;call EditableImageFrame.get_FrameType;call ImagesContent[1].get_CurrentTexture", Db());
        var panel = Start.After(output, "action SecondInteract");
        // These are the field groups the edit panel must list for a frame.
        foreach (var field in new[] { "Scale", "FrameType", "FrameColor", "ImageUrl", "ImageDuration", "Title", "Date", "Description", "Dimensions" })
            Assert.Contains("Name \"" + field + "\"", panel);
        Assert.Contains("Blue nude", Start.After(output, "call EditableInfo[1].get_Title"));
        // The slider value 2 scales the frame evenly on all three axes.
        Assert.Contains("(2.0, 2.0, 2.0)", Start.After(output, "call EditableScale.get_CurrentScale"));
        // Select 1 on the selection group sets the frame type to 1.
        Assert.Contains("1", Start.After(output, "call EditableImageFrame.get_FrameType"));
        // The frame's own picture stays first in its slideshow after its addresses are applied.
        Assert.Contains("get_CurrentTexture\nSample (Texture2D)", output);
        // A new screen's volume slider starts full, and an Apply of only its address keeps the volume at 100 through a save and a reload.
        var db = Db();
        // Replace turns BuildSlot[0] into BuildSlot[1], the screen, and BackPressed ends the edit
        // before the second Run reads the same db back.
        output = Run("call NavigationManager.Teleport Entrance;" + PlaceFrame.Replace("Slot[0]", "Slot[1]") + "action SecondInteract;wait 0.3;show;" +
            "set EntityStringFieldGroup._stringInputField https://stream.example.com/film.mp4;call EditEntityPanel.ApplyEdit;wait 0.2;call UIManager.BackPressed;wait 0.3", db);
        // The slider holds volume as a fraction, so "1" here is the 100 that get_Volume reports
        // after the reload, as 0.4 gives 40 in B6.
        Assert.Contains("_valueInputField \"1\"", Start.After(output, "action SecondInteract"));
        Assert.Contains("get_Volume\n100\n", Run("call VideoContent[2].get_Volume", db));
    }

    [Fact]
    public void B4_ApplyAMaterialToAWall()
    {
        var db = Db();
        // Holding Move_Vertical at 1 for 2.5 seconds walks the author forward until a wall is
        // aimed at; BackPressed then stores the room in db.
        var output = Run("action OpenMaterialActions;wait 0.3;click MaterialSlot[0];wait 0.3;call PlayerManager.get_IsMaterialMode;axis Move_Vertical 1;wait 2.5;axis Move_Vertical 0;wait 0.5;" +
            "call InteractablesSystem.get_CurrentlyLookedAtInteractable;action ApplyMaterial;wait 0.2;action CancelMaterial;wait 0.2;call UIManager.BackPressed;wait 0.3", db);
        Assert.Contains("True", Start.After(output, "call PlayerManager.get_IsMaterialMode"));
        Assert.Contains("WallN (EditableMaterial)", Start.After(output, "call InteractablesSystem"));
        // The gaps of up to 12 characters let keys and values sit behind quotes or escape
        // characters in the stored JSON, while requiring material 1 and the edited flag on the
        // same wall entry.
        Assert.Matches("WallN.*EditableMaterial.*_selectedMaterial.{1,12}:1,.{1,12}_isEdited.{1,12}:true", File.ReadAllText(db));
    }

    [Fact]
    public void B5_UploadAnImageIntoAnImageUrl_AFailedUploadTakesTheLoadingPanelDown()
    {
        var folder = Start.NewFolder();
        var image = Path.Combine(folder, "photo.png");
        // The upload source is a copy of a test image in a fresh folder, which later also serves
        // as the working storage folder.
        File.WriteAllBytes(image, File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", "artwork2.png")));
        // First the storage fails (its folder is a file), then it works.
        const string upload = "set NativeGallery.NextPath {0};click UploadButton.button;wait 0.1;show;call GalleryOrCameraPanel.ChooseGallery;wait 1;show;";
        // The format string is applied three times: a failing upload into row 0, a working one
        // into row 0, and after the cancelled pick a working one into row 1.
        var output = Run(PlaceFrame + "action SecondInteract;wait 0.3;set FirebaseStorage.StorageFolder " + image + ";" + string.Format(upload, image) + "set FirebaseStorage.StorageFolder " + folder + ";" + string.Format(upload, image)
            // A cancelled pick on row 0, then a pick into an added row 1, leaves row 0 as it was.
            + "set NativeGallery.NextPath;click UploadButton.button;call GalleryOrCameraPanel.ChooseGallery;wait 0.2;click EntityMultiStringFieldGroup._addButton;wait 0.1;" + string.Format(upload.Replace("UploadButton", "UploadButton[1]"), image), Db());
        Assert.Contains("Upload failed", output);
        // LastIndexOf finds the second storage set, so the text checked runs from the first
        // ChooseGallery to the start of the working upload and covers only the failed attempt.
        Assert.DoesNotContain("\n    Loading\n", Start.After(output.Substring(0, output.LastIndexOf("> set FirebaseStorage")), "call GalleryOrCameraPanel.ChooseGallery"));
        Assert.Contains("GalleryOrCameraPanel\n    panel", Start.After(output, "click UploadButton.button"));
        // Distinct merges the same address repeated by later listings; two remain, one per
        // uploaded row, so neither the failed upload nor the cancelled pick adds one, and the PNG
        // comes back as a .jpg address.
        var urls = Regex.Matches(output, "Row\\(Clone\\) \"(file://[^\"]+\\.jpg)\"").Select(m => m.Groups[1].Value).Distinct();
        Assert.Equal(2, urls.Count());
        Assert.All(urls, u => Assert.True(File.Exists(new System.Uri(u).LocalPath)));
        // A video upload into a screen's VideoUrl row fails and takes the loading panel down; the next is applied and saved.
        var db = Db();
        var video = "set NativeGallery.NextPath " + Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "intro.mp4") + ";click UploadButton.button;wait 0.1;call GalleryOrCameraPanel.ChooseGallery;wait 1;";
        output = Run(PlaceFrame.Replace("BuildSlot[0]", "BuildSlot[1]") + "action SecondInteract;wait 0.3;set FirebaseStorage.StorageFolder " + image + ";" + video + "show;set FirebaseStorage.StorageFolder " + folder + ";" + video +
            "call EditEntityPanel.ApplyEdit;wait 0.2;call UIManager.BackPressed;wait 0.3", db);
        // After the first show, which follows the failed video upload, no Loading panel may
        // appear.
        Assert.DoesNotContain("\n    Loading\n", Start.After(output, "show"));
        // The stored video address must be a file address ending in .mp4, which only the second,
        // working upload gives.
        Assert.Matches("_videoUrl[^:]*:[^:]*file://[^\\\\]+\\.mp4", File.ReadAllText(db));
    }

    [Fact]
    public void B6_SavedRoomLoadsBack()
    {
        var db = Db();
        var data = Start.NewFolder();
        // Select 1 sets frame type 1, and BackPressed stores the room, so the second run starts
        // from db and data alone.
        Run(PlaceFrame + "action SecondInteract;wait 0.3;call SelectionFieldGroup.Select 1;wait 0.2;call EditEntityPanel.ApplyEdit;wait 0.2;call UIManager.BackPressed;wait 0.3", db, data);
        Assert.Contains("Frame", File.ReadAllText(db));
        // With no building commands, the frame and its type 1 can only come from what the first
        // run saved.
        var output = Run("show;call EditableImageFrame.get_FrameType", db, data);
        Assert.Contains("Frame(Clone)", Start.After(output, "show"));
        Assert.Contains("get_FrameType\n1\n", output);
        // A screen keeps its address as typed, its loop and its volume, also through an unchanged Apply once loaded.
        db = Db();
        var atScreen = "call NavigationManager.Teleport Entrance;" + PlaceFrame.Replace("Slot[0]", "Slot[1]") + "action SecondInteract;wait 0.3;";
        const string apply = "call EditEntityPanel.ApplyEdit;wait 0.2;call UIManager.BackPressed;wait 0.3;call VideoContent[2].get_Volume";
        // A slider value of 0.4 is stored and later read back as volume 40.
        Run(atScreen + "set EntityStringFieldGroup._stringInputField https://stream.example.com/film.mp4;set EntityBoolFieldGroup._toggle True;set EntitySliderFieldGroup._valueInputField 0.4;wait 0.1;" + apply, db, data);
        Assert.Contains("https://stream.example.com/film.mp4", File.ReadAllText(db));
        // Removing the one ConfirmBuildPlacement leaves the catalogue pick unplaced, so
        // SecondInteract opens the screen loaded from db and the Apply changes nothing on it.
        output = Run("call VideoContent[2].get_Loop;" + atScreen.Replace("action ConfirmBuildPlacement;wait 0.2;", "") + apply, db, data);
        Assert.Contains("get_Loop\nTrue", output);
        Assert.Contains("get_Volume\n40\n", output);
    }
}
