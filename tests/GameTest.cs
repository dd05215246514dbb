using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and ApplicationModel are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, empty prefs and a fresh ApplicationModel.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        // Strings (the level id, the tutorial's data) are only ever set before they are read.
        foreach (FieldInfo field in typeof(ApplicationModel).GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => f.FieldType != typeof(string)))
        {
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType)
                : field.FieldType == typeof(Dictionary<int, List<GameObject>>) ? new Dictionary<int, List<GameObject>> { { 0, new List<GameObject>() } } : null);
        }
        SceneTable.Install();
    }

    protected static string Scene { get { return Application.loadedLevelName; } }

    protected static List<string> Texts { get { return Engine.VisibleTexts().Select(t => t.text).ToList(); } }

    protected static void Click(string text) { Assert.True(Engine.ClickText(text), "no visible text " + text); }

    protected static Vector2 At(string text) { return Engine.VisibleTexts().First(t => t.text == text).transform.position; }

    /// <summary>A start after the first, with a saved tile colour.</summary>
    protected static void LaterStart(string tileColor = "0.2,0.4,0.8,1")
    {
        PlayerPrefs.SetString("TileColor", tileColor);
        Engine.LoadScene("MainMenu");
    }

    /// <summary>Where the tile of a row and column sits.</summary>
    protected static Vector2 Cell(int row, int column) { return new Vector2(column * 0.32f, -row * 0.32f); }

    protected static string[] Board()
    {
        Grid grid = UnityEngine.Object.FindObjectOfType<Grid>();
        return Enumerable.Range(0, grid.Height)
            .Select(r => string.Concat(Enumerable.Range(0, grid.Width).Select(c => ".#x"[(int)grid.Tiles[r, c].State]))).ToArray();
    }

    protected static void AssertColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
        Assert.Equal(expected.a, actual.a, 3);
    }
}
