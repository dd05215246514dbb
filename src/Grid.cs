using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Puzzle board of the level1 scene: lays out tiles and clue numbers from ApplicationModel.Data,
/// turns strokes into tile changes that can be undone, and saves progress until the picture is
/// solved.
/// </summary>
public class Grid : MonoBehaviour
{
    protected AudioSource[] AudioSources;
    public int Width;
    public int Height;
    public int WidestMeta;
    public int TallestMeta;
    public Vector2 TopLeftMost;

    // Tiles[row, column]; the clue numbers of each row and column, in order.
    public Tile[,] Tiles;
    public List<Meta>[] RowMetas;
    public List<Meta>[] ColumnMetas;

    protected GameObject BackButton;
    private List<Move> Moves = new List<Move>();
    private int MoveID;

    private Vector2 TouchPosition;

    // The stroke under way: its first tile, the state it gives, and the line EasySlide keeps it to.
    private bool Stroking;
    private int StrokeRow;
    private int StrokeColumn;
    private Tile.TileState StrokeState;
    private int StrokeAxis;

    protected virtual void Start()
    {
        AudioSources = GetComponents<AudioSource>();
        ApplicationModel.HideAllLevels();
        Camera.main.backgroundColor = ApplicationModel.BackgroundColor;
        BackButton = GameObject.FindWithTag("ReturnButton");
        Build(LoadData());
        LoadProgress();
        UpdateMetas();
    }

    protected virtual int[,] LoadData()
    {
        return ApplicationModel.Data;
    }

    /// <summary>
    /// data[row, column], nonzero where the solution is filled. Tiles sit 0.32 apart from the
    /// origin to the right and down; a row's clues to its left, a column's above it.
    /// </summary>
    protected void Build(int[,] data)
    {
        Height = data.GetLength(0);
        Width = data.GetLength(1);
        Tiles = new Tile[Height, Width];
        RowMetas = new List<Meta>[Height];
        ColumnMetas = new List<Meta>[Width];
        for (int row = 0; row < Height; row++)
        {
            for (int column = 0; column < Width; column++)
            {
                Tile tile = (Instantiate(Resources.Load("Tile")) as GameObject).GetComponent<Tile>();
                tile.SetPosition(new Vector2(column * 0.32f, -row * 0.32f));
                tile.SetSolvedState(data[row, column] != 0);
                Tiles[row, column] = tile;
            }
        }
        for (int row = 0; row < Height; row++)
        {
            List<int> clue = Clue(Line(row, true, t => t.GetSolvedState()));
            RowMetas[row] = new List<Meta>();
            for (int k = 0; k < clue.Count; k++)
            {
                RowMetas[row].Add(CreateMeta(clue[k], true, new Vector2((k - clue.Count) * 0.32f, -row * 0.32f)));
            }
            WidestMeta = Math.Max(WidestMeta, clue.Count);
        }
        for (int column = 0; column < Width; column++)
        {
            List<int> clue = Clue(Line(column, false, t => t.GetSolvedState()));
            ColumnMetas[column] = new List<Meta>();
            for (int k = 0; k < clue.Count; k++)
            {
                ColumnMetas[column].Add(CreateMeta(clue[k], false, new Vector2(column * 0.32f, (clue.Count - k) * 0.32f)));
            }
            TallestMeta = Math.Max(TallestMeta, clue.Count);
        }
        TopLeftMost = new Vector2(-WidestMeta * 0.32f, TallestMeta * 0.32f);
    }

    private Meta CreateMeta(int value, bool row, Vector2 position)
    {
        Meta meta = (Instantiate(Resources.Load("Meta")) as GameObject).GetComponent<Meta>();
        meta.Value = value;
        meta.Row = row;
        meta.transform.position = position;
        return meta;
    }

    private List<bool> Line(int index, bool row, Func<Tile, bool> cell)
    {
        List<bool> line = new List<bool>();
        for (int i = 0; i < (row ? Width : Height); i++)
        {
            line.Add(cell(row ? Tiles[index, i] : Tiles[i, index]));
        }
        return line;
    }

    /// <summary>
    /// The lengths of the runs of filled cells, in order; a line with none gets one 0.
    /// </summary>
    public static List<int> Clue(List<bool> line)
    {
        List<int> runs = new List<int>();
        int run = 0;
        foreach (bool filled in line)
        {
            if (filled) { run++; }
            else if (run > 0) { runs.Add(run); run = 0; }
        }
        if (run > 0 || runs.Count == 0) { runs.Add(run); }
        return runs;
    }

    /// <summary>
    /// A line's clue numbers grey out exactly when its runs of Filled tiles equal the clue.
    /// </summary>
    protected void UpdateMetas()
    {
        for (int row = 0; row < Height; row++) { SetCompleted(RowMetas[row], Line(row, true, t => t.State == Tile.TileState.Filled)); }
        for (int column = 0; column < Width; column++) { SetCompleted(ColumnMetas[column], Line(column, false, t => t.State == Tile.TileState.Filled)); }
    }

    private void SetCompleted(List<Meta> metas, List<bool> line)
    {
        List<int> runs = Clue(line);
        bool completed = runs.Count == metas.Count;
        for (int k = 0; completed && k < runs.Count; k++) { completed = runs[k] == metas[k].Value; }
        foreach (Meta meta in metas) { meta.Completed = completed; }
    }

    /// <summary>
    /// The tiles' states, one digit each row by row, under the level's id.
    /// </summary>
    protected virtual void SaveProgress()
    {
        string states = string.Empty;
        foreach (Tile tile in Tiles) { states += (int)tile.State; }
        PlayerPrefs.SetString(ApplicationModel.LevelID, states);
        PlayerPrefs.Save();
    }

    protected virtual void LoadProgress()
    {
        string states = PlayerPrefs.GetString(ApplicationModel.LevelID);
        if (states.Length != Tiles.Length) { return; }
        int i = 0;
        foreach (Tile tile in Tiles) { tile.State = (Tile.TileState)(states[i++] - '0'); }
    }

    /// <summary>
    /// A newly solved level is added to CompletedLevels, its button shows the picture and its
    /// size's count rises; the saved progress goes either way.
    /// </summary>
    protected virtual void Solved()
    {
        PlayerPrefs.DeleteKey(ApplicationModel.LevelID);
        string completed = PlayerPrefs.GetString("CompletedLevels");
        if (Array.IndexOf(completed.Split(','), ApplicationModel.LevelID) < 0)
        {
            PlayerPrefs.SetString("CompletedLevels", completed.Length == 0 ? ApplicationModel.LevelID : completed + "," + ApplicationModel.LevelID);
            LevelButton button = ApplicationModel.LoadedLevelButton.GetComponent<LevelButton>();
            button.Solved = true;
            if (button.Width == 5) { ApplicationModel.EasyLevelsCompleted++; }
            else if (button.Width == 10) { ApplicationModel.ModerateLevelsCompleted++; }
            else if (button.Width == 15) { ApplicationModel.HardLevelsCompleted++; }
        }
        PlayerPrefs.Save();
        Application.LoadLevel("LevelSelect");
    }

    protected virtual void SetBackPressed(bool pressed)
    {
        BackButton.GetComponent<ReturnButtonCompact>().Pressed = pressed;
    }

    protected virtual void GoBack()
    {
        BackButton.GetComponent<ReturnButtonCompact>().Submit();
    }

    private IEnumerator PlaySound(AudioSource source)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        GoBack();
    }

    private void Find(Tile tile, out int row, out int column)
    {
        for (row = 0; row < Height; row++)
        {
            for (column = 0; column < Width; column++)
            {
                if (Tiles[row, column] == tile) { return; }
            }
        }
        column = -1;
    }

    /// <summary>
    /// A press gives its tile the next state (Empty, Filled, Crossed, Empty again) and starts a
    /// stroke with it.
    /// </summary>
    private void BeginStroke(Tile tile)
    {
        Find(tile, out StrokeRow, out StrokeColumn);
        MoveID++;
        Stroking = true;
        StrokeAxis = 0;
        StrokeState = (Tile.TileState)(((int)tile.State + 1) % 3);
        Change(tile);
        if (ApplicationModel.SoundsOn) { AudioSources[0].Play(); }
    }

    /// <summary>
    /// Each tile the pointer passes takes the stroke's state. With EasySlide on, the stroke keeps to
    /// the row or column along which it first moves; LockX and LockFill leave Crossed and Filled
    /// tiles as they are.
    /// </summary>
    private void ContinueStroke(Tile tile)
    {
        int row, column;
        Find(tile, out row, out column);
        if (row == StrokeRow && column == StrokeColumn) { return; }
        if (ApplicationModel.EasySlide)
        {
            if (StrokeAxis == 0) { StrokeAxis = Math.Abs(column - StrokeColumn) >= Math.Abs(row - StrokeRow) ? 1 : 2; }
            if ((StrokeAxis == 1 && row != StrokeRow) || (StrokeAxis == 2 && column != StrokeColumn)) { return; }
        }
        if (ApplicationModel.LockX && tile.State == Tile.TileState.Crossed) { return; }
        if (ApplicationModel.LockFill && tile.State == Tile.TileState.Filled) { return; }
        Change(tile);
    }

    private void Change(Tile tile)
    {
        if (tile.State == StrokeState) { return; }
        Moves.Add(new Move(MoveID, tile, tile.State));
        tile.State = StrokeState;
    }

    /// <summary>
    /// Restores the tiles of the last stroke.
    /// </summary>
    private void Undo()
    {
        if (Moves.Count == 0) { return; }
        int id = Moves[Moves.Count - 1].ID;
        while (Moves.Count > 0 && Moves[Moves.Count - 1].ID == id)
        {
            Move move = Moves[Moves.Count - 1];
            move.Tile.State = move.Previous;
            Moves.RemoveAt(Moves.Count - 1);
        }
        Changed();
    }

    private void Changed()
    {
        UpdateMetas();
        SaveProgress();
        foreach (Tile tile in Tiles)
        {
            if (!tile.IsSolvedState()) { return; }
        }
        Solved();
    }

    /// <summary>
    /// Same press, hold and release handling as the menus; a stroke ends on release.
    /// </summary>
    protected virtual void Update()
    {
        SetBackPressed(false);

        if (Input.GetMouseButtonDown(0))
        {
            TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (hit.collider != null && hit.collider.tag == "Tile")
            {
                BeginStroke(hit.collider.GetComponent<Tile>());
            }
            else if (hit.collider != null && hit.collider.tag == "ReturnButton")
            {
                SetBackPressed(true);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (Stroking && hit.collider != null && hit.collider.tag == "Tile")
            {
                ContinueStroke(hit.collider.GetComponent<Tile>());
            }
            else if (!Stroking && hit.collider != null && hit.collider.tag == "ReturnButton")
            {
                SetBackPressed(true);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (Stroking)
            {
                Stroking = false;
                Changed();
            }
            else if (hit.collider != null && hit.collider.tag == "UndoButton")
            {
                Undo();
            }
            else if (hit.collider != null && hit.collider.tag == "ReturnButton")
            {
                if (ApplicationModel.SoundsOn) { StartCoroutine(PlaySound(AudioSources[1])); }
                else { GoBack(); }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
    }
}
