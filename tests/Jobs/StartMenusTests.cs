/*
 * Runs the app through `Start.Run` with a semicolon-separated script of commands and checks the
 * text it prints. The commands are show, call, click, set, wait and key. `Start.After` narrows an
 * assertion to the output that follows a given command. `Start.NewFolder` gives a data folder that
 * can be passed to several runs, so saved settings carry from one start to the next.
 */
using System.IO;
using Xunit;

/// <summary>S1-S3: the app starts, the language is chosen and saved, the intro leads to the main menu.</summary>
public class StartMenusTests
{
    [Fact]
    public void S1_StartLoadsSettingsCountriesAndManagers()
    {
        // One run with no data folder checks the default language and both country lists.
        var output = Start.Run("show;call GameManager.get_EnglishCountries;call GameManager.get_ArabicCountries;call I2.Loc.LocalizationManager.get_CurrentLanguage");
        Assert.Contains("GameManager(Clone)", output);
        Assert.Contains("DatabaseManager(Clone)", output);
        Assert.Contains("Language \"English\"", output);
        Assert.Contains("Egypt, Jordan, Saudi Arabia", output);
        Assert.Contains("مصر, الأردن", output);
    }

    [Fact]
    public void S2_ChosenLanguageIsSavedAndKeptAtTheNextStart()
    {
        // This folder is shared by two runs, so the language saved by the first becomes the start
        // state of the second.
        var data = Start.NewFolder();
        var output = Start.Run("click Next;show;click Choose;wait 0.5;show", data);
        Assert.Contains("Language \"العربية\"", Start.After(output, "click Next"));
        Assert.Contains("LogoScene", Start.After(output, "show"));
        // Arabic is saved as `_language` 1 in the prefs file.
        Assert.Contains("\"_language\":1", File.ReadAllText(Path.Combine(data, "playerprefs.json")));
        Assert.Contains("Language \"العربية\"", Start.Run("show", data));
    }

    [Fact]
    public void S2_RoomIdOpensThatRoomInstead()
    {
        var data = Start.NewFolder();
        var db = Path.Combine(data, "db.json");
        // Seeds the database with the single room `r1` that the script asks for.
        File.WriteAllText(db, "{\"Rooms\":{\"r1\":{\"roomID\":\"r1\",\"roomName\":\"Blue\",\"theme\":\"0\",\"size\":\"1\",\"status\":\"0\"}}}");
        // The seeded file is passed with `--db`, and the long wait leaves time for the room's
        // scene to load.
        var output = Start.Run("set LanguageSelectionScene.RoomID r1;call LanguageSelectionScene.SelectLanguage;wait 8;call UnityEngine.SceneManagement.SceneManager.GetActiveScene", data, "--db", db);
        Assert.Contains("Gallery_Hall_Large", Start.After(output, "call UnityEngine.SceneManagement"));
    }

    [Fact]
    public void S3_IntroPlaysThenMainMenu_AnyKeySkips()
    {
        var output = Start.Run("call LanguageSelectionScene.SelectLanguage;wait 1;show;wait 2.5;show");
        Assert.Contains("VideoScreen", Start.After(output, "wait 1"));
        Assert.Contains("MainMenuPanel", Start.After(output, "wait 2.5"));
        // Space is pressed at 0.8 seconds in total, well before the 3.5 seconds the first run
        // needed to reach the menu.
        var skipped = Start.Run("call LanguageSelectionScene.SelectLanguage;wait 0.5;key Space;wait 0.3;show");
        Assert.Contains("MainMenuPanel", Start.After(skipped, "show"));
    }
}
