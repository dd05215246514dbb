/*
 * Tests the Tutorial scene, which is reached through PLAY and TUTORIAL. One test plays its row to
 * the end and checks that it returns to DifficultySelect without writing any PlayerPrefs progress.
 * Another checks that BACK and Escape lead to the same scene. The last checks that the camera
 * keeps the board, its clues and the instructions inside the view.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Tutorial scene: one row played with the puzzle's rules.</summary>
public class TutorialTests : GameTest
{
    [Fact]
    public void FillingTheTutorialRowLeadsToDifficultySelectAndSavesNothing()
    {
        LaterStart();
        Click("PLAY");
        Click("TUTORIAL");
        Assert.Equal("Tutorial", Scene);
        Assert.Contains("TAP A TILE TO FILL IT, OR SWIPE ALONG THE ROW", Texts);

        Engine.Drag(Cell(0, 0), Cell(0, 1), Cell(0, 2));
        Assert.Equal("###..", Board()[0]);
        // The two drags together cover all five tiles of the row, and the second one ends the
        // tutorial.
        Engine.Drag(Cell(0, 3), Cell(0, 4));

        Assert.Equal("DifficultySelect", Scene);
        Assert.False(PlayerPrefs.HasKey("CompletedLevels"));
        // The tutorial writes neither a completed list nor a progress key.
        Assert.False(PlayerPrefs.HasKey("0"));
    }

    [Fact]
    public void TutorialBackAndEscapeGoToDifficultySelect()
    {
        Engine.LoadScene("Tutorial");
        Click("BACK");
        Assert.Equal("DifficultySelect", Scene);

        Engine.LoadScene("Tutorial");
        Engine.PressKey(KeyCode.Escape);
        Assert.Equal("DifficultySelect", Scene);
    }

    [Fact]
    public void TheCameraFramesTheBoardItsCluesAndTheInstructions()
    {
        ApplicationModel.TutorialData = "0,1,0,1,1,0,0,1";
        Engine.LoadScene("Tutorial");
        Tutorial tutorial = Object.FindObjectOfType<Tutorial>();

        Assert.Equal(new[] { 7, 1, 3, 1 }, new[] { tutorial.Width, tutorial.Height, tutorial.WidestMeta, tutorial.TallestMeta });
        Camera camera = Camera.main;
        // The expected x is the midpoint of TopLeftMost.x and 6 * 0.32, compared to two decimal
        // places.
        Assert.Equal((tutorial.TopLeftMost.x + 6 * 0.32f) / 2, camera.transform.position.x, 2);
        Vector2[] shown = tutorial.Tiles.Cast<Tile>().Select(t => (Vector2)t.transform.position)
            .Concat(tutorial.RowMetas[0].Concat(tutorial.ColumnMetas.SelectMany(m => m)).Select(m => (Vector2)m.transform.position))
            .Concat(new[] { (Vector2)tutorial.transform.Find("Instructions").position }).ToArray();
        Assert.All(shown, p =>
        {
            // A viewport coordinate between 0 and 1 on both axes means the point is inside the
            // camera's view.
            Vector3 v = camera.WorldToViewportPoint(p);
            Assert.InRange(v.x, 0f, 1f);
            Assert.InRange(v.y, 0f, 1f);
        });
    }
}
