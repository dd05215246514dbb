using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menus, started from MainMenu as the player starts them, and the rules they rest on.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// As these tests use them, Checkbox2 is the box that the LockX pref sets and Checkbox3 the one
    /// that clicking SOUNDS ON checks.
    /// </summary>
    private static Checkbox Box(string name) { return GameObject.Find(name).GetComponent<Checkbox>(); }

    [Fact]
    public void FirstStartGoesToOptionsWhoseDialogClosesOntoThePanel()
    {
        Engine.LoadScene("MainMenu");

        Assert.Equal("Options", Scene);
        // No colour is saved yet, so the background is gray moved three quarters toward white: 0.5
        // + 0.5 * 0.75 = 0.875 on each channel.
        AssertColor(Color.Lerp(Color.gray, Color.white, 0.75f), Camera.main.backgroundColor);
        // Texts come in the order of Engine.Objects, that is, the order in which the objects were
        // made, so these lists check order as well as content.
        Assert.Equal(new[] { "PICK A COLOR SCHEME", "OK" }, Texts);
        Click("OK");
        Assert.Equal(new[] { "COLOR SCHEME", "EASY SLIDE", "LOCK X", "SOUNDS ON", "LOCK FILL" }, Texts);
    }

    [Fact]
    public void FirstOptionsPickAColourToggleAndGoToTheTutorialWithThem()
    {
        Engine.LoadScene("MainMenu");
        Click("OK");
        Color red = new Color(1, 0, 0, 1);
        // Writes red into the picker's texture at (150, 100); the click on the next line at
        // (1.505, 1.005) is where the asserts expect that colour to be picked up.
        GameObject.Find("ColorPicker").GetComponent<SpriteRenderer>().sprite.texture.SetPixel(150, 100, red);

        Engine.Click(new Vector2(1.505f, 1.005f));
        AssertColor(red, GameObject.Find("Palette").transform.Find("Color3").GetComponent<SpriteRenderer>().color);
        // Red lerped 0.75 toward white is (1, 0.75, 0.75, 1), and 0.35 toward black is (0.65, 0,
        // 0, 1) for the label.
        AssertColor(Color.Lerp(red, Color.white, 0.75f), Camera.main.backgroundColor);
        AssertColor(Color.Lerp(red, Color.black, 0.35f), GameObject.Find("Checkbox1").transform.Find("Label").GetComponent<TextMesh>().color);
        Assert.Contains("OK", Texts);

        Click("SOUNDS ON");
        // The drag starts on LOCK X and is released at y 3.5, off the label; Checkbox2 staying
        // unchecked shows that a box toggles only when released over it.
        Engine.Drag(At("LOCK X"), new Vector2(At("LOCK X").x, 3.5f));
        Assert.True(Box("Checkbox3").Checked);
        Assert.False(Box("Checkbox2").Checked);

        Click("OK");
        Assert.Equal("Tutorial", Scene);
        // The tile colour is saved as comma-joined r,g,b,a, so pure red reads "1,0,0,1".
        Assert.Equal("1,0,0,1", PlayerPrefs.GetString("TileColor"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundsOn"));
        Assert.True(ApplicationModel.SoundsOn);
        AssertColor(red, ApplicationModel.TileColor);
    }

    [Fact]
    public void AColourSavedWhereTheDecimalSeparatorIsACommaReadsBackTheSame()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A culture whose only change is a comma as decimal separator; were the channels written
        // in it, 0.2 would become "0,2" and clash with the commas between the channels.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Engine.LoadScene("MainMenu");
            Click("OK");
            Color blue = new Color(0.2f, 0.4f, 0.8f, 1);
            GameObject.Find("ColorPicker").GetComponent<SpriteRenderer>().sprite.texture.SetPixel(150, 100, blue);
            Engine.Click(new Vector2(1.505f, 1.005f));
            Click("OK");
            AssertColor(blue, ApplicationModel.TileColor);

            Engine.LoadScene("MainMenu");
            Click("OPTIONS");
            // Loading MainMenu again and opening Options must show the saved blue in the picker,
            // so the text has to parse back under the same comma culture.
            AssertColor(blue, GameObject.Find("ColorPicker").GetComponent<ColorTest>().SelectedColor.color);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void LaterOptionsShowTheSavedTogglesAndOkGoesToMainMenu()
    {
        // Set before the first load, so Options reads LOCK X as already saved.
        PlayerPrefs.SetInt("LockX", 1);
        LaterStart();
        Click("OPTIONS");

        Assert.Equal("Options", Scene);
        Assert.DoesNotContain("PICK A COLOR SCHEME", Texts);
        Assert.True(Box("Checkbox2").Checked);
        Click("LOCK FILL");
        Click("OK");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LockFill"));
        Assert.True(ApplicationModel.LockFill);

        Click("OPTIONS");
        Engine.PressKey(KeyCode.Escape);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LaterStartShowsTheMenuWhoseButtonsActOnReleaseOverThem()
    {
        LaterStart("0.2,0.4,0.8,1");

        Assert.Equal("MainMenu", Scene);
        Assert.Equal(new[] { "PLAY", "OPTIONS", "ABOUT" }, Texts);
        // With (0.2, 0.4, 0.8), three quarters toward white gives (0.8, 0.85, 0.95).
        AssertColor(Color.Lerp(new Color(0.2f, 0.4f, 0.8f), Color.white, 0.75f), Camera.main.backgroundColor);
        // The PLAY label's parent holds the Background sprite whose colour shows whether the
        // button is pressed.
        SpriteRenderer play = Engine.VisibleTexts().First(t => t.text == "PLAY").transform.parent.Find("Background").GetComponent<SpriteRenderer>();

        Engine.Press(At("PLAY"));
        AssertColor(ApplicationModel.BorderDarkColor, play.color);
        // Moving off the button before releasing must leave the menu loaded; Settle runs enough
        // frames for a pending scene load to happen.
        Engine.Hold(new Vector2(3.5f, 1));
        Engine.Release();
        Engine.Settle();
        Assert.Equal("MainMenu", Scene);
        AssertColor(ApplicationModel.TileColor, play.color);

        // Escape on the main menu quits, which the stub records in QuitRequested.
        Engine.PressKey(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void DifficultySelectCountsSolvedPuzzlesAndOpensEachSize()
    {
        PlayerPrefs.SetString("CompletedLevels", "101,102,201");
        LaterStart();
        Click("PLAY");

        // Levels 101 and 102 count toward 5 x 5 and 201 toward 10 x 10, giving 2, 1 and 0 of 5
        // solved.
        Assert.Equal(new[] { "DIFFICULTY SELECT", "TUTORIAL", "5 x 5", "2 / 5 PUZZLES SOLVED", "10 x 10", "1 / 5 PUZZLES SOLVED",
            "15 x 15", "0 / 5 PUZZLES SOLVED", "BACK" }, Texts);
        foreach (string[] size in new[] { new[] { "5 x 5", "EASY" }, new[] { "10 x 10", "MODERATE" }, new[] { "15 x 15", "HARD" } })
        {
            Click(size[0]);
            Assert.Equal("LevelSelect", Scene);
            Assert.Contains("LEVEL SELECT:  " + size[1], Texts);
            // Solved levels show no number, so for EASY only "3", "4" and "5" remain among the
            // one-character texts.
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }.Except(size[1] == "EASY" ? new[] { "1", "2" } : size[1] == "MODERATE" ? new[] { "1" } : new string[0]),
                Texts.Where(t => t.Length == 1));
            Engine.PressKey(KeyCode.Escape);
            Assert.Equal("DifficultySelect", Scene);
        }

        Click("BACK");
        Assert.Equal("MainMenu", Scene);
        // The five easy buttons stay in ApplicationModel.EasyLevels after leaving LevelSelect.
        Assert.Equal(5, ApplicationModel.EasyLevels[0].Count);
        Click("PLAY");
        Engine.PressKey(KeyCode.Escape);
        Assert.Equal("MainMenu", Scene);
        Click("PLAY");
        Click("TUTORIAL");
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void LevelSelectOpensALevelAndShowsASolvedOnesPicture()
    {
        PlayerPrefs.SetString("CompletedLevels", "102");
        LaterStart();
        Click("PLAY");
        Click("5 x 5");

        // With 102 solved, the second button's Background picture is on.
        Assert.True(ApplicationModel.EasyLevels[0][1].transform.Find("Background").GetComponent<SpriteRenderer>().enabled);
        Click("3");
        // The third button opens level id 103 in scene level1, with a five-column Data grid, and
        // the level buttons are hidden while it runs.
        Assert.Equal("level1", Scene);
        Assert.Equal("103", ApplicationModel.LevelID);
        Assert.Same(ApplicationModel.EasyLevels[0][2], ApplicationModel.LoadedLevelButton);
        Assert.Equal(5, ApplicationModel.Data.GetLength(1));
        Assert.False(ApplicationModel.EasyLevels[0][0].activeInHierarchy);

        Click("BACK");
        Assert.Equal("LevelSelect", Scene);
        Click("BACK");
        Assert.Equal("DifficultySelect", Scene);
    }

    [Fact]
    public void SavedProgressOpensTheResetBoxWhoseButtonsRestartOrContinue()
    {
        // Saved progress for level 101, one character per cell of its 5 x 5 board (25 in all).
        PlayerPrefs.SetString("101", "1000000000000000000000000");
        LaterStart();
        Click("PLAY");
        Click("5 x 5");

        Assert.DoesNotContain("RESTART", Texts);
        Click("1");
        Assert.Equal("LevelSelect", Scene);
        Assert.Contains("RESTART", Texts);
        // While the reset box shows, every level button's collider is off, so clicks reach only
        // the box.
        Assert.All(ApplicationModel.EasyLevels[0], level => Assert.False(level.GetComponent<BoxCollider2D>().enabled));
        Click("CONTINUE");
        Assert.Equal("level1", Scene);
        // CONTINUE keeps the saved progress, while RESTART below deletes it before loading.
        Assert.True(PlayerPrefs.HasKey("101"));

        Engine.PressKey(KeyCode.Escape);
        Click("1");
        Click("RESTART");
        Assert.Equal("level1", Scene);
        Assert.False(PlayerPrefs.HasKey("101"));
    }

    [Fact]
    public void AboutShowsItsTitleAndGoesBackByButtonOrEscape()
    {
        LaterStart();
        Click("ABOUT");

        Assert.Equal("About", Scene);
        // Sorted, so the check does not depend on which of the two texts was made first.
        Assert.Equal(new[] { "ABOUT", "BACK" }, Texts.OrderBy(t => t));
        Click("BACK");
        Assert.Equal("MainMenu", Scene);
        Click("ABOUT");
        Engine.PressKey(KeyCode.Escape);
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData(1f, 0f, 0f, 0f, 1f, 0.5f)]
    [InlineData(1f, 0f, 0.5f, 0.9167f, 1f, 0.5f)]
    [InlineData(0.2f, 0.8f, 0.4f, 0.3889f, 0.6f, 0.5f)]
    [InlineData(0.2f, 0.4f, 0.8f, 0.6111f, 0.6f, 0.5f)]
    [InlineData(0.8f, 0.9f, 1f, 0.5833f, 1f, 0.9f)]
    [InlineData(0.5f, 0.5f, 0.5f, 0f, 0f, 0.5f)]
    public void RGB2HSLGivesHueSaturationAndLuminosityOnZeroToOne(float r, float g, float b, float h, float s, float l)
    {
        float hue, saturation, luminosity;
        ApplicationModel.RGB2HSL(new Color(r, g, b), out hue, out saturation, out luminosity);

        Assert.Equal(h, hue, 3);
        Assert.Equal(s, saturation, 3);
        Assert.Equal(l, luminosity, 3);
    }

    [Theory]
    [InlineData("0.2,0.4,0.8,1", 0.95686275f, 0.95686275f, 0.6039216f)]
    [InlineData("1,0,0,1", 0.6039216f, 0.84313726f, 0.9647059f)]
    public void LoadColorsDerivesTheSchemeFromTheSavedTileColour(string saved, float hr, float hg, float hb)
    {
        PlayerPrefs.SetString("TileColor", saved);
        ApplicationModel.LoadColors();

        Color tile = ApplicationModel.TileColor;
        // Rebuilding the saved text from the parsed channels checks that each one reads back to
        // the same float.
        Assert.Equal(saved, tile.r + "," + tile.g + "," + tile.b + "," + tile.a);
        AssertColor(Color.Lerp(tile, Color.black, 0.8f), ApplicationModel.TextColor);
        AssertColor(Color.Lerp(tile, Color.black, 0.35f), ApplicationModel.BorderDarkColor);
        AssertColor(Color.Lerp(tile, Color.white, 0.45f), ApplicationModel.BorderColor);
        AssertColor(Color.Lerp(tile, Color.white, 0.75f), ApplicationModel.BackgroundColor);
        AssertColor(new Color(hr, hg, hb), ApplicationModel.HighlightColor);
    }

    [Fact]
    public void SetDataCountsASolvedLevelAndDrawsItsPictureDownEachColumn()
    {
        PlayerPrefs.SetString("CompletedLevels", "5,7");
        LevelButton solved = (Object.Instantiate(Resources.Load("LevelButton")) as GameObject).GetComponent<LevelButton>();
        LevelButton open = (Object.Instantiate(Resources.Load("LevelButton")) as GameObject).GetComponent<LevelButton>();

        // The solved data is id 7 followed by 100 cells, a 10 x 10 grid; the open one is id 8 with
        // 25 cells, so its width is 5.
        solved.SetData("7,0,1" + string.Concat(Enumerable.Repeat(",0", 98)));
        open.SetData("8" + string.Concat(Enumerable.Repeat(",0", 25)));

        Assert.True(solved.Solved);
        Assert.False(open.Solved);
        Assert.Equal(5, open.Width);
        // Only levels given to SetData are counted: 7 is solved and moderate, 8 is not in the
        // list, and 5 is never set, so easy stays 0.
        Assert.Equal(1, ApplicationModel.ModerateLevelsCompleted);
        Assert.Equal(0, ApplicationModel.EasyLevelsCompleted);
        Texture2D picture = solved.transform.Find("Background").GetComponent<SpriteRenderer>().sprite.texture;
        // As the asserts expect, cells run down each column from the top: with 10 rows, cell k
        // lands at x = k / 10, y = 9 - k % 10. Cell 1 (value 1) gives black at (0, 8), and cell 10
        // (value 0) gives white at (1, 9).
        AssertColor(Color.black, picture.GetPixel(0, 8));
        AssertColor(Color.white, picture.GetPixel(1, 9));
    }
}
