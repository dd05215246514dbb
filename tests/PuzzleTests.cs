/*
 * Tests the level1 puzzle by seeding ApplicationModel with a solution, loading the scene and
 * driving it through Engine clicks and drags. They then check the Board() text rows, the clue
 * Metas and the PlayerPrefs state. Each board is built with at least one solution tile the test
 * never fills, so the puzzle stays unsolved and the scene stays open. Only the two solving tests
 * finish a board, and they expect a return to LevelSelect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level1 scene's Grid: playing a level from LevelSelect, and the board's rules.</summary>
public class PuzzleTests : GameTest
{
    /// <summary>Opens level1 on a solution given as rows ('#' filled), under the id "t1".</summary>
    private static Grid Puzzle(params string[] rows)
    {
        ApplicationModel.LevelID = "t1";
        // Dimensions come from the first row, so every row must be as long as rows[0]; a '#'
        // becomes 1 and anything else 0.
        ApplicationModel.Data = new int[rows.Length, rows[0].Length];
        for (int r = 0; r < rows.Length; r++)
        {
            for (int c = 0; c < rows[0].Length; c++) { ApplicationModel.Data[r, c] = rows[r][c] == '#' ? 1 : 0; }
        }
        // LevelID and Data must be set before the load, since the scene reads them when it opens.
        Engine.LoadScene("level1");
        return Object.FindObjectOfType<Grid>();
    }

    private static string Clue(System.Collections.Generic.List<Meta> metas) { return string.Join(" ", metas.Select(m => m.Value)); }

    [Fact]
    public void PlayingALevelToSolvedSavesItAndShowsItsPicture()
    {
        LaterStart();
        Click("PLAY");
        // The level reached through "5 x 5" then "1" is the one this test expects to be recorded
        // under id "101".
        Click("5 x 5");
        Click("1");
        string[] heart = { ".#.#.", "#####", "#####", ".###.", "..#.." };

        // One drag fills all of row 1, which is entirely filled in the heart; the loop then clicks
        // the other filled tiles one at a time.
        Engine.Drag(Cell(1, 0), Cell(1, 1), Cell(1, 2), Cell(1, 3), Cell(1, 4));
        for (int r = 0; r < 5; r++)
        {
            for (int c = 0; c < 5; c++)
            {
                if (r != 1 && heart[r][c] == '#') { Engine.Click(Cell(r, c)); }
            }
        }

        Assert.Equal("LevelSelect", Scene);
        Assert.Equal("101", PlayerPrefs.GetString("CompletedLevels"));
        // After a solve, only the completed list names the level; no progress key is left under
        // its id.
        Assert.False(PlayerPrefs.HasKey("101"));
        Assert.True(ApplicationModel.EasyLevels[0][0].GetComponent<LevelButton>().Solved);
        Assert.DoesNotContain("1", Texts);
        Assert.Equal(1, ApplicationModel.EasyLevelsCompleted);
    }

    [Fact]
    public void SolvingALevelSolvedBeforeAddsNothing()
    {
        // CompletedLevels is a comma-separated id list; since "t1" is already in it, solving again
        // must leave the string unchanged.
        PlayerPrefs.SetString("CompletedLevels", "9,t1");
        Puzzle("#.");

        Engine.Click(Cell(0, 0));

        Assert.Equal("LevelSelect", Scene);
        Assert.Equal("9,t1", PlayerPrefs.GetString("CompletedLevels"));
        Assert.False(PlayerPrefs.HasKey("t1"));
    }

    [Theory]
    [InlineData("##.#", "2 1")]
    [InlineData(".###", "3")]
    [InlineData("....", "0")]
    public void ALinesClueIsTheLengthsOfItsRuns(string line, string clue)
    {
        // An empty line still yields a single "0", as in the "...." case.
        Assert.Equal(clue, string.Join(" ", Grid.Clue(line.Select(c => c == '#').ToList())));
    }

    [Fact]
    public void CluesSitBesideTheirLinesAndGreyOutExactlyWhenTheFilledRunsMatch()
    {
        Grid grid = Puzzle("##.#.", ".....", "#....");

        Assert.Equal(new[] { "2 1", "0", "1" }, grid.RowMetas.Select(Clue));
        Assert.Equal(new[] { "1 1", "1", "0", "1", "0" }, grid.ColumnMetas.Select(Clue));
        // The second clue of row 0 sits left of the board at the same height as row 0; the next
        // check shows that a column's earlier clues stack higher.
        Assert.True(grid.RowMetas[0][1].transform.position.x < 0 && grid.RowMetas[0][1].transform.position.y == 0);
        Assert.True(grid.ColumnMetas[0][0].transform.position.y > grid.ColumnMetas[0][1].transform.position.y);
        // Row 1 has no filled tiles in its solution, so its "0" clue starts greyed.
        Assert.True(grid.RowMetas[1][0].Completed);

        Engine.Drag(Cell(0, 0), Cell(0, 1));
        // The row reads "##..." with runs "2", which is not "2 1", so even the first clue stays
        // active.
        Assert.False(grid.RowMetas[0][0].Completed);
        Engine.Click(Cell(0, 3));
        Assert.True(grid.RowMetas[0].All(m => m.Completed));
        AssertColor(new Color(0.7647059f, 0.7647059f, 0.7647059f), grid.RowMetas[0][0].transform.Find("Value").GetComponent<TextMesh>().color);
        Assert.False(grid.ColumnMetas[0][0].Completed);
        // "##.##" gives runs "2 2", so the row no longer matches.
        Engine.Click(Cell(0, 4));
        Assert.False(grid.RowMetas[0][1].Completed);
        Engine.Click(Cell(1, 0));
        Assert.False(grid.RowMetas[1][0].Completed);
    }

    [Fact]
    public void AStrokeFollowsThePointerOrWithEasySlideKeepsToItsFirstLine()
    {
        Puzzle(".....", ".....", ".....", "....#");

        Engine.Drag(Cell(0, 0), Cell(0, 1), Cell(1, 1));
        ApplicationModel.EasySlide = true;
        // The first step of this stroke fixes it to row 2, so the move to (3,1) lands on (2,1),
        // and "###" results.
        Engine.Drag(Cell(2, 0), Cell(2, 1), Cell(3, 1), Cell(2, 2));
        Engine.Drag(Cell(0, 4), Cell(1, 4), Cell(1, 3), Cell(2, 4));

        Assert.Equal(new[] { "##..#", ".#..#", "###.#", "....." }, Board());
    }

    [Fact]
    public void APressCyclesItsTileAndLocksKeepCrossedAndFilledTilesAStrokePasses()
    {
        Grid grid = Puzzle(".....", ".....", "....#");
        // One press turns an empty tile filled and a second turns it crossed.
        Engine.Click(Cell(0, 1));
        Engine.Click(Cell(0, 1));
        Engine.Click(Cell(1, 0));
        Engine.Click(Cell(1, 1));
        Engine.Click(Cell(2, 1));
        Engine.Click(Cell(2, 1));
        Assert.Equal(new[] { ".x...", "##...", ".x..." }, Board());
        grid.Tiles[0, 1].Hide();
        grid.Tiles[0, 1].Show();
        Assert.False(grid.Tiles[0, 1].transform.Find("Foreground").GetComponent<SpriteRenderer>().enabled);

        // With no locks, a stroke that starts on an empty tile fills every tile it passes,
        // including the crossed (2,1).
        Engine.Drag(Cell(2, 0), Cell(2, 1), Cell(2, 2));
        ApplicationModel.LockX = true;
        ApplicationModel.LockFill = true;
        Engine.Drag(Cell(0, 0), Cell(0, 1), Cell(0, 2));
        // This stroke starts on a filled tile, so it crosses; LockFill spares (1,1), LockX spared
        // (0,1) in the previous stroke, and the final click cycles that crossed tile back to
        // empty.
        Engine.Drag(Cell(1, 0), Cell(1, 1), Cell(1, 2));
        Engine.Click(Cell(0, 1));

        Assert.Equal(new[] { "#.#..", "x#x..", "###.." }, Board());
    }

    [Fact]
    public void UndoRestoresTheLastStrokeOnePressAtATime()
    {
        Puzzle(".....", "....#");
        Engine.Click(Cell(0, 0));
        // A stroke that starts on a filled tile crosses, and (0,0) itself becomes crossed.
        Engine.Drag(Cell(0, 0), Cell(0, 1), Cell(0, 2));
        Assert.Equal("xxx..", Board()[0]);

        Click("UNDO");
        Assert.Equal("#....", Board()[0]);
        // Progress holds one digit per tile in row-major order (here 10 for 2 x 5), and it is
        // saved again after the undo.
        Assert.Equal("100000000", PlayerPrefs.GetString("t1").Substring(0, 9));
        Click("UNDO");
        Assert.Equal(".....", Board()[0]);
        // With the history empty, a further undo changes nothing.
        Click("UNDO");
        Assert.Equal(".....", Board()[0]);
    }

    [Fact]
    public void ProgressIsSavedAfterEachStrokeAndRestoredWhenTheLevelOpensAgain()
    {
        Puzzle("...", "..#");
        Engine.Click(Cell(0, 0));
        Engine.Click(Cell(0, 1));
        Engine.Click(Cell(0, 1));
        // The digits read 0 for empty, 1 for filled and 2 for crossed, row by row.
        Assert.Equal("120000", PlayerPrefs.GetString("t1"));

        Engine.PressKey(KeyCode.Escape);
        Assert.Equal("LevelSelect", Scene);
        Engine.LoadScene("level1");
        Assert.Equal(new[] { "#x.", "..." }, Board());
    }
}
