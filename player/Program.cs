// The console player: does Unity's part for the game. It starts at MainMenu, then reads commands
// from standard input (see README), runs frames after each until the game settles, and prints the
// scene's name. Prefs are kept in PlayerPrefs.txt in the working directory.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    private const string Help = "commands: click X Y | click TEXT | drag X1 Y1 X2 Y2 ... | key Escape | show | quit";

    public static void Main()
    {
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
        SceneTable.Install();
        Engine.LoadScene("MainMenu");
        Console.WriteLine(Application.loadedLevelName);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) { continue; }
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
            bool points = numbers.Length >= 2 && numbers.Length % 2 == 0 && !numbers.Any(float.IsNaN);
            try
            {
                if (words[0] == "click" && points && numbers.Length == 2) { Engine.Click(new Vector2(numbers[0], numbers[1])); }
                else if (words[0] == "click" && words.Length > 1)
                {
                    string text = line.Trim().Substring(5).Trim();
                    if (!Engine.ClickText(text)) { Console.WriteLine("no visible text: " + text); }
                }
                else if (words[0] == "drag" && points) { Engine.Drag(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray()); }
                else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) { Engine.PressKey(key); }
                else if (words[0] == "show") { Show(); }
                else if (words[0] == "quit") { Application.Quit(); }
                else { Console.WriteLine(Help); }
            }
            catch (Exception e)
            {
                // Unity logs a script's exception and goes on with the next frame.
                Console.Error.WriteLine(e);
            }
            Console.WriteLine(Engine.QuitRequested ? "(quit)" : Application.loadedLevelName);
        }
        PlayerPrefs.Save();
    }

    /// <summary>The scene, its background, the board where there is one, and every visible text.</summary>
    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", background " + Camera.main.backgroundColor);
        Grid grid = UnityEngine.Object.FindObjectOfType<Grid>();
        if (grid != null && grid.Tiles != null)
        {
            Console.WriteLine("board " + grid.Height + " x " + grid.Width + " (* marks a completed clue)");
            Console.WriteLine("columns: " + string.Join(" | ", grid.ColumnMetas.Select(Clue)));
            for (int row = 0; row < grid.Height; row++)
            {
                string cells = string.Concat(Enumerable.Range(0, grid.Width).Select(c => ".#x"[(int)grid.Tiles[row, c].State]));
                Console.WriteLine(Clue(grid.RowMetas[row]).PadLeft(16) + " | " + cells);
            }
        }
        foreach (TextMesh text in Engine.VisibleTexts())
        {
            // A board's clue numbers are shown above.
            if (grid != null && text.transform.parent != null && text.transform.parent.GetComponent<Meta>() != null) { continue; }
            Vector3 p = text.transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "\"{0}\" at ({1:F2}, {2:F2}) colour {3}", text.text, p.x, p.y, text.color));
        }
    }

    private static string Clue(System.Collections.Generic.List<Meta> metas)
    {
        return string.Join(" ", metas.Select(m => m.Value + (m.Completed ? "*" : "")));
    }
}
