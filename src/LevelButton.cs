/*
 * Drives one button on the level-select screen. SetData parses a string of the form
 * "ID,cell,cell,...", checks whether the ID appears in the comma-separated "CompletedLevels"
 * preference, and turns the cells into a square grid and a black-and-white pixel texture. It then
 * assigns that texture and a plain white texture to the child sprites. SetVisibility and
 * SetPressed switch between showing the level number and showing the puzzle picture, and Update
 * reapplies the pressed state every frame. Submit hands the ID, this object and the grid to
 * ApplicationModel, then either asks LevelSelect to show its reset prompt or loads the "level1"
 * scene.
 */
using System;
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public int LevelNumber;
    /// <summary>
    /// Defaults to 10 until SetData replaces Width and Height with the grid side, and
    /// SetLevelNumber picks the text size from this value.
    /// </summary>
    public int Width = 10;
    public int Height = 10;
    /// <summary>
    /// Taken from the text before the first comma in SetData, and used as the key in both the
    /// completed list and PlayerPrefs.
    /// </summary>
    private string ID;
    public bool Solved;
    /// <summary>
    /// Data[i, j] holds cell i + j * Width of the parsed string, so i changes fastest along the
    /// string.
    /// </summary>
    private int[,] Data;
    private Texture2D Texture;
    private Texture2D Background;
    private Texture2D White;
    /// <summary>
    /// Update pushes this value through SetPressed every frame, so setting the field alone is
    /// enough to change the look while visible.
    /// </summary>
    public bool Pressed;
    private SpriteRenderer PressedBackground;
    public Color PressedColor;
    /// <summary>
    /// Set to white in Start, and used as the unpressed tint of the white panel.
    /// </summary>
    private Color Color;
    /// <summary>
    /// While false, SetPressed ignores every call.
    /// </summary>
    private bool Visible;

	// Use this for initialization
	void Start () {
        // Start colours the border, text and outline copies from ApplicationModel, and it looks up
        // children by the names "BorderLight", "White", "Text" and "Border1" to "Border6", so
        // these children must exist.
        this.gameObject.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;

        Color = Color.white;

        // This replaces any PressedColor value set in the inspector.
        PressedColor = ApplicationModel.BackgroundColor;
        PressedBackground = gameObject.transform.Find("White").GetComponent<SpriteRenderer>();

        transform.Find("Text").GetComponent<TextMesh>().color = ApplicationModel.TileColor;
        transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        // A sortingOrder of -2 draws the six outline copies behind the main Text within the same
        // sorting layer.
        transform.Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().sortingOrder = -2;
        transform.Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().sortingOrder = -2;
        transform.Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().sortingOrder = -2;
        transform.Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().sortingOrder = -2;
        transform.Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().sortingOrder = -2;
        transform.Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().sortingOrder = -2;
	}

    public void SetClickable(bool clickable)
    {
        // This touches only the collider, so the button can look active but still ignore clicks.
        GetComponent<Collider2D>().enabled = clickable;
    }

    public void SetVisibility(bool visible)
    {
        // Visible is stored before SetPressed(false), so showing the button clears the pressed
        // state. When hiding, SetPressed returns early and Pressed keeps its old value.
        this.Visible = visible;
        this.transform.Find("BorderLight").GetComponent<SpriteRenderer>().enabled = visible;
        this.GetComponent<Collider2D>().enabled = visible;
        SetPressed(false);
        // A solved button shows its puzzle picture with no number or white panel. An unsolved
        // button shows the number on the white panel and hides the picture.
        if (Solved)
        {
            transform.Find("Text").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("White").GetComponent<SpriteRenderer>().enabled = false;
            transform.Find("Background").GetComponent<SpriteRenderer>().enabled = visible;
        }
        else
        {
            transform.Find("Text").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().enabled = visible;
            transform.Find("White").GetComponent<SpriteRenderer>().enabled = visible;
            transform.Find("Background").GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void SetPressed(bool pressed)
    {
        // While hidden, neither Pressed nor any renderer changes.
        if (!Visible)
        {
            return;
        }
        this.Pressed = pressed;
        if (pressed)
        {
            PressedBackground.color = PressedColor;
        }
        else
        {
            PressedBackground.color = Color;
        }

        // For a solved button, pressing swaps the picture for the number on the white panel, and
        // releasing brings the picture back. For an unsolved button, only the panel tint changes.
        if (Solved)
        {
            transform.Find("Text").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().enabled = pressed;
            transform.Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().enabled = pressed;
            PressedBackground.enabled = pressed;
            transform.Find("Background").GetComponent<SpriteRenderer>().enabled = !pressed;
        }
    }

    public void SetLevelNumber(int number)
    {
        LevelNumber = number;

        // The main text and all six outline copies get the same string so they stay lined up.
        transform.Find("Text").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().text = (number).ToString();
        transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().text = (number).ToString();

        // Only widths 10 and 15 change the size. Any other width, such as 5, keeps whatever size
        // the text already has.
        if (Width == 10)
        {
            transform.Find("Text").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().characterSize = 0.64f;
            transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().characterSize = 0.64f;
        }
        else if (Width == 15)
        {
            transform.Find("Text").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().characterSize = 0.96f;
            transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().characterSize = 0.96f;
        }

    }

    public void SetData(String data)
    {
        // If the string has no comma, IndexOf returns -1 and Substring throws
        // ArgumentOutOfRangeException.
        ID = data.Substring(0, data.IndexOf(','));
        data = data.Substring(data.IndexOf(',') + 1);
        string[] array = data.Split(',');

        //Hay que comprobar si está en la lista de completados
        if (PlayerPrefs.HasKey("CompletedLevels"))
        {
            string levelsCompleted = PlayerPrefs.GetString("CompletedLevels");
            // Each entry is compared as an exact string. Nothing here sets Solved back to false,
            // so a solved flag from an earlier call stays set.
            string[] completedArray = levelsCompleted.Split(',');
            foreach (String id in completedArray)
            {
                if (id == ID)
                {
                    this.Solved = true;
                }
            }
        }

        // The side is the square root of the cell count, rounded down. For example, 100 cells give
        // 10 and 27 cells give 5, and in the second case only the first 25 cells are read.
        int width = (int)Math.Sqrt(array.Length);
        Width = width;
        Height = width;

        // Each SetData call on a solved level adds one to the ApplicationModel counter for its
        // grid side: 5, 10 or 15. Calling it twice for the same button counts that level twice.
        if (Solved)
        {
            transform.Find("Text").GetComponent<MeshRenderer>().enabled = false;
            if (Width == 5)
            {
                ApplicationModel.EasyLevelsCompleted++;
            }
            if (Width == 10)
            {
                ApplicationModel.ModerateLevelsCompleted++;
            }
            if (Width == 15)
            {
                ApplicationModel.HardLevelsCompleted++;
            }
        }

        Data = new int[Width, Height];

        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                // Convert.ToInt32 throws FormatException on a non-numeric cell. For example, with
                // Width 5, string cell 7 lands in Data[2, 1].
                Data[i,j] = Convert.ToInt32(array[i + j * Width]);
            }
        }

        // CreateTexture reads Data, so it has to run after the loop above.
        CreateTexture();
        CreateBackground();

        SpriteRenderer renderer = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();

        // The rect covers the whole texture at 100 pixels per unit, so a grid of side 10 becomes a
        // sprite 0.1 world units across.
        Sprite sprite = Sprite.Create(this.Texture, new Rect(0, 0, this.Width, this.Height), new Vector2(0.5f, 0.5f), 100);
        Sprite sprite2 = Sprite.Create(this.White, new Rect(0, 0, this.Width, this.Height), new Vector2(0.5f, 0.5f), 100);
        renderer.sprite = sprite;
        gameObject.transform.Find("White").GetComponent<SpriteRenderer>().sprite = sprite2;
        // The white panel and the border share one sprite built from the White texture.
        gameObject.transform.Find("BorderLight").GetComponent<SpriteRenderer>().sprite = sprite2;     
    }

    public void CreateTexture()
    {
        Texture = new Texture2D(Width, Height, TextureFormat.ARGB32, false);
        // Point filtering keeps each cell a sharp square when the tiny texture is scaled up.
        Texture.filterMode = FilterMode.Point;
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                // Non-zero cells become black and zero cells white. Row i maps to y = Height - 1 -
                // i, so row 0 is drawn at the top, and j is the x coordinate.
                if (Data[i, j] != 0)
                {
                    Texture.SetPixel(j, Height - 1 - i, Color.black);
                }
                else
                {
                    Texture.SetPixel(j, Height - 1 - i, Color.white);
                }
            }
        }
        // SetPixel changes do not appear on screen until Apply uploads them.
        Texture.Apply();
    }

    private void CreateBackground()
    {
        Background = new Texture2D(Width, Height, TextureFormat.ARGB32, false);
        White = new Texture2D(Width, Height, TextureFormat.ARGB32, false);
        Background.filterMode = FilterMode.Point;
        White.filterMode = FilterMode.Point;
        
        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                // Background is filled with one solid colour and White with plain white, using the
                // same row-to-y mapping as CreateTexture.
                Background.SetPixel(j, Height - 1 - i, new Color(203.0f / 255.0f, 112.0f / 255.0f, 39.0f / 255.0f));
                White.SetPixel(j, Height - 1 - i, Color.white);
            }
        }
        Background.Apply();
        White.Apply();
    }
	
	// Update is called once per frame
	void Update () {
        // Reapplying every frame means an unsolved button keeps the pressed tint for as long as
        // Pressed stays true.
        SetPressed(Pressed);
	}

    public void Submit()
    {
        // The panel tint goes back to its unpressed colour before the level is handed off.
        PressedBackground.color = Color;
        ApplicationModel.LevelID = this.ID;
        ApplicationModel.LoadedLevelButton = gameObject;
        ApplicationModel.Data = Data;
        // A PlayerPrefs key equal to the level ID makes LevelSelect show its reset prompt.
        // Otherwise the "level1" scene loads straight away with the data set just above.
        if (PlayerPrefs.HasKey(this.ID))
        {
            GameObject.Find("LevelSelect").GetComponent<LevelSelect>().ShowResetLevel();
        }
        else
        {
            Application.LoadLevel("level1");
        }
    }
}
