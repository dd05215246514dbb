using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// State shared by all scenes: the colour scheme, the options, the level buttons and the level that
/// is being played.
/// </summary>
public static class ApplicationModel
{
    // Colour scheme, derived from the tile colour.
    public static Color TextColor;
    public static Color TileColor;
    public static Color BorderColor;
    public static Color BorderDarkColor;
    public static Color BackgroundColor;
    public static Color HighlightColor;

    // Options, as OKButton saves them.
    public static bool SoundsOn;
    public static bool LockX;
    public static bool LockFill;
    public static bool EasySlide;

    // Level buttons by page, created once by LoadLevels and kept across scenes.
    public static bool Loaded;
    public static Dictionary<int, List<GameObject>> EasyLevels = new Dictionary<int, List<GameObject>> { { 0, new List<GameObject>() } };
    public static Dictionary<int, List<GameObject>> ModerateLevels = new Dictionary<int, List<GameObject>> { { 0, new List<GameObject>() } };
    public static Dictionary<int, List<GameObject>> HardLevels = new Dictionary<int, List<GameObject>> { { 0, new List<GameObject>() } };
    public static int EasyLevelsCount;
    public static int ModerateLevelsCount;
    public static int HardLevelsCount;
    public static int EasyLevelsCompleted;
    public static int ModerateLevelsCompleted;
    public static int HardLevelsCompleted;

    // Selection and the level being played.
    public static int SelectedPage;
    public static DifficultyType SelectedDifficulty;
    // The first start goes from Options to the tutorial without the difficulty select setting this.
    public static string TutorialData = "0,1,1,1,1,1";
    public static string LevelID;
    public static GameObject LoadedLevelButton;
    public static int[,] Data;
    public static ScreenOrientation Orientation;

    public static void LoadOptions()
    {
        SoundsOn = PlayerPrefs.GetInt("SoundsOn") == 1;
        LockX = PlayerPrefs.GetInt("LockX") == 1;
        LockFill = PlayerPrefs.GetInt("LockFill") == 1;
        EasySlide = PlayerPrefs.GetInt("EasySlide") == 1;
    }

    /// <summary>
    /// Derives the scheme from the saved "r,g,b,a" tile colour as ColorTest.UpdateColor does from a
    /// picked one: text 80% and dark border 35% toward black, light border 45% and background 75%
    /// toward white, highlight by the hue band.
    /// </summary>
    public static void LoadColors()
    {
        string[] values = PlayerPrefs.GetString("TileColor").Split(',');
        TileColor = new Color(Convert.ToSingle(values[0], CultureInfo.InvariantCulture), Convert.ToSingle(values[1], CultureInfo.InvariantCulture),
            Convert.ToSingle(values[2], CultureInfo.InvariantCulture), Convert.ToSingle(values[3], CultureInfo.InvariantCulture));
        TextColor = Color.Lerp(TileColor, Color.black, 0.8f);
        BorderDarkColor = Color.Lerp(TileColor, Color.black, 0.35f);
        BorderColor = Color.Lerp(TileColor, Color.white, 0.45f);
        BackgroundColor = Color.Lerp(TileColor, Color.white, 0.75f);

        float h, s, l;
        RGB2HSL(TileColor, out h, out s, out l);
        if (h > 0.38f && h < 0.75f)
        {
            HighlightColor = new Color(0.95686275f, 0.95686275f, 0.6039216f, 1);
        }
        else
        {
            HighlightColor = new Color(0.6039216f, 0.84313726f, 0.9647059f, 1);
        }
    }

    /// <summary>
    /// Hue, saturation and luminosity of a colour, each on 0..1.
    /// </summary>
    public static void RGB2HSL(Color color, out float h, out float s, out float l)
    {
        float max = Math.Max(color.r, Math.Max(color.g, color.b));
        float min = Math.Min(color.r, Math.Min(color.g, color.b));
        float delta = max - min;
        l = (max + min) / 2;
        h = 0;
        s = 0;
        if (delta == 0) { return; }
        s = l > 0.5f ? delta / (2 - max - min) : delta / (max + min);
        if (max == color.r) { h = (color.g - color.b) / delta + (color.g < color.b ? 6 : 0); }
        else if (max == color.g) { h = (color.b - color.r) / delta + 2; }
        else { h = (color.r - color.g) / delta + 4; }
        h /= 6;
    }

    /// <summary>
    /// Creates one hidden LevelButton per line of Resources/Levels.txt ("id,cell,cell,..."), numbers
    /// them within their size and lays them out five to a row in the frame that LevelSelect.LoadData
    /// gives that size.
    /// </summary>
    public static void LoadLevels()
    {
        TextAsset file = Resources.Load("Levels") as TextAsset;
        foreach (string line in file.text.Split('\n'))
        {
            string data = line.Trim();
            if (data.Length == 0) { continue; }
            GameObject level = UnityEngine.Object.Instantiate(Resources.Load("LevelButton")) as GameObject;
            UnityEngine.Object.DontDestroyOnLoad(level);
            LevelButton button = level.GetComponent<LevelButton>();
            button.SetData(data);

            int index;
            if (button.Width == 5) { index = EasyLevelsCount++; EasyLevels[0].Add(level); }
            else if (button.Width == 10) { index = ModerateLevelsCount++; ModerateLevels[0].Add(level); }
            else { index = HardLevelsCount++; HardLevels[0].Add(level); }
            button.SetLevelNumber(index + 1);

            // The picture is Width pixels at 100 per unit, so scale 100 makes it Width units wide;
            // the frames of the larger sizes are two and three times the easy one.
            float k = button.Width / 5f;
            float pitch = 6.35f * k;
            level.transform.localScale = new Vector3(100, 100, 1);
            level.GetComponent<BoxCollider2D>().size = new Vector2(button.Width / 100f, button.Height / 100f);
            level.transform.position = new Vector2(-k + pitch * (index % 5 + 0.5f), -2 * k - pitch * (index / 5));
            button.SetVisibility(false);
        }
        Loaded = true;
    }

    /// <summary>
    /// Level buttons live across scenes; outside LevelSelect they neither show nor take presses.
    /// </summary>
    public static void HideAllLevels()
    {
        foreach (Dictionary<int, List<GameObject>> levels in new[] { EasyLevels, ModerateLevels, HardLevels })
        {
            SetActive(levels, false);
        }
    }

    public static void ActivateAllLevels(Dictionary<int, List<GameObject>> levels)
    {
        SetActive(levels, true);
    }

    private static void SetActive(Dictionary<int, List<GameObject>> levels, bool active)
    {
        foreach (KeyValuePair<int, List<GameObject>> page in levels)
        {
            foreach (GameObject level in page.Value) { level.SetActive(active); }
        }
    }
}
