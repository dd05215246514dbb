// Stand-in for the game's Unity scenes and prefabs, which are not written as Unity files: for each
// scene that the scripts load, what it holds as far as the scripts need (named roots, scripts,
// AudioSources, Inspector links), and for each prefab that Resources.Load names, its script, tag,
// collider and the children, texts and positions that the scripts rely on. Children that no script
// places are made on first use by Transform.Find; art is a blank (white) placeholder.
using UnityEngine;

public static class SceneTable
{
    public static void Install()
    {
        // Prefabs.
        Resources.Register("MainMenuButton", () => Collider(Obj("MainMenuButton", tag: "MainMenuButton"), 2f, 0.8f).AddComponent<MainMenuButton>().gameObject);
        Resources.Register("Logo", () => Obj("Logo").AddComponent<SpriteRenderer>().gameObject);
        Resources.Register("LabelColored", () => Obj("LabelColored"));
        Resources.Register("DifficultySelectButton", () =>
        {
            GameObject button = Collider(Obj("DifficultySelectButton", tag: "DifficultySelectButton"), 3f, 1.1f);
            Obj("Text", button.transform, 0, 0.15f);
            Obj("SubText", button.transform, 0, -0.25f);
            return button.AddComponent<DifficultySelectButton>().gameObject;
        });
        Resources.Register("BackButton", () => Text(Collider(Obj("BackButton", tag: "ReturnButton"), 1.5f, 0.6f), "BACK").AddComponent<ReturnButton>().gameObject);
        Resources.Register("Box", () =>
        {
            GameObject box = Obj("Box");
            Text(box, "PUZZLE IN PROGRESS", 0, 0.04f);
            Text(Collider(Obj("YesButton", box.transform, -0.05f, -0.03f, "ResetLevelYes"), 0.08f, 0.03f), "RESTART").AddComponent<ResetLevelButton>();
            Text(Collider(Obj("NoButton", box.transform, 0.05f, -0.03f, "ResetLevelNo"), 0.08f, 0.03f), "CONTINUE").AddComponent<ResetLevelButton>();
            return box.AddComponent<ResetLevel>().gameObject;
        });
        // ApplicationModel.LoadLevels sizes the collider to the level.
        Resources.Register("LevelButton", () => Collider(Obj("LevelButton", tag: "LevelButton"), 0.05f, 0.05f).AddComponent<LevelButton>().gameObject);
        Resources.Register("Tile", () =>
        {
            GameObject tile = Collider(Obj("Tile", tag: "Tile"), 0.32f, 0.32f);
            tile.AddComponent<SpriteRenderer>();
            Obj("Foreground", tile.transform).transform.localScale = new Vector3(0.28f, 0.28f, 1);
            return tile.AddComponent<Tile>().gameObject;
        });
        Resources.Register("x", () => Obj("x").AddComponent<SpriteRenderer>().gameObject);
        Resources.Register("Meta", () => Obj("Meta").AddComponent<Meta>().gameObject);

        // Scenes.
        Engine.Scenes["MainMenu"] = () => Root("MainMenu", 1).AddComponent<MainMenu>().transform.SetZoom<MainMenuCameraZoom>((z, t) => z.MainMenuSelect = t);
        Engine.Scenes["Options"] = Options;
        Engine.Scenes["DifficultySelect"] = () => Root("DifficultySelect", 2).AddComponent<DifficultySelect>().transform.SetZoom<DifficultySelectCameraZoom>((z, t) => z.DifficultySelect = t);
        Engine.Scenes["LevelSelect"] = () => Root("LevelSelect", 2).AddComponent<LevelSelect>().transform.SetZoom<LevelSelectCameraZoom>((z, t) => z.LevelSelect = t);
        Engine.Scenes["level1"] = () =>
        {
            Root("Grid", 2, 1.1f, -1.6f, 7.2f).AddComponent<Grid>();
            Text(Collider(Obj("UndoButton", null, 0.5f, -6f, "UndoButton"), 2f, 0.8f), "UNDO");
            Text(Collider(Obj("BackButton", null, 3.7f, -6f, "ReturnButton"), 2f, 0.8f), "BACK").AddComponent<ReturnButtonCompact>();
        };
        Engine.Scenes["Tutorial"] = () =>
        {
            Root("Tutorial", 2).AddComponent<Tutorial>().transform.SetZoom<CameraZoomTutorial>((z, t) => z.Tutorial = t);
            ((GameObject)Object.Instantiate(Resources.Load("BackButton"))).transform.position = new Vector2(0.48f, -3.2f);
        };
        Engine.Scenes["About"] = () =>
        {
            Root("About", 1).AddComponent<About>();
            Text(Collider(Obj("BackButton", null, 0, -3f, "ReturnButton"), 2f, 0.8f), "BACK").AddComponent<ReturnButtonCompact>();
        };
    }

    /// <summary>
    /// The colour picker (a 400 x 300 texel placeholder, its bottom-left corner at the world origin)
    /// with its label, swatch and OK button; the palette; four checkboxes in OKButton's order; the
    /// first-run dialog box.
    /// </summary>
    private static void Options()
    {
        GameObject options = Root("Options", 2);
        options.transform.SetZoom<OptionsCameraZoom>((z, t) => z.OptionSelect = t);

        GameObject picker = Collider(Obj("ColorPicker", null, 2f, 1.5f, "ColorPicker"), 4f, 3f);
        Texture2D texture = new Texture2D(400, 300);
        for (int x = 0; x < 400; x++) { for (int y = 0; y < 300; y++) { texture.SetPixel(x, y, Color.white); } }
        picker.AddComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, 400, 300), new Vector2(0.5f, 0.5f), 100);
        Text(Obj("LabelColored", picker.transform, 0, 2.1f), "COLOR SCHEME");
        GameObject ok = Text(Collider(Obj("OKButton", picker.transform, 0, -5f, "OKButton"), 1.5f, 0.5f), "OK");
        ok.AddComponent<OKButton>();
        ColorTest test = picker.AddComponent<ColorTest>();
        test.SelectedColor = Obj("SelectedColor", picker.transform, 1.5f, -5f).AddComponent<SpriteRenderer>();
        test.Border = ok.transform.Find("Border").GetComponent<SpriteRenderer>();

        GameObject palette = Obj("Palette", null, 2f, -0.5f);
        palette.AddComponent<SpriteRenderer>();
        for (int i = 1; i <= 6; i++) { Obj("Color" + i, palette.transform, -1.25f + 0.5f * (i - 1), 0); }

        string[] labels = { "EASY SLIDE", "LOCK X", "SOUNDS ON", "LOCK FILL" };
        for (int i = 0; i < 4; i++)
        {
            GameObject checkbox = Obj("Checkbox" + (i + 1), null, 0.2f, -1.2f - 0.55f * i);
            Obj("Check", checkbox.transform);
            Obj("Border", checkbox.transform);
            Text(Collider(Obj("Label", checkbox.transform, 1.6f, 0, "Checkbox"), 3.6f, 0.45f), labels[i], 0, 0, null);
            checkbox.AddComponent<Checkbox>();
        }

        GameObject box = Obj("Box", null, 2f, 0.5f);
        Text(box, "PICK A COLOR SCHEME", 0, 0.3f);
        Text(Collider(Obj("OKButton", box.transform, 0, -1f, "DialogCloseButton"), 1.5f, 0.5f), "OK").AddComponent<DialogClose>();
        options.AddComponent<Options>();
    }

    /// <summary>A scene's camera (tagged MainCamera) and its named root with the AudioSources its script indexes.</summary>
    private static GameObject Root(string name, int sounds, float x = 0, float y = 0, float size = 5)
    {
        GameObject camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(x, y, -10);
        camera.AddComponent<Camera>().orthographicSize = size;
        GameObject root = Obj(name);
        for (int i = 0; i < sounds; i++) { root.AddComponent<AudioSource>(); }
        return root;
    }

    /// <summary>Puts the scene's zoom script on the camera, its Inspector link set to this root.</summary>
    private static void SetZoom<T>(this Transform target, System.Action<T, Transform> link) where T : MonoBehaviour, new()
    {
        link(GameObject.FindWithTag("MainCamera").AddComponent<T>(), target);
    }

    private static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    private static GameObject Collider(GameObject o, float width, float height)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    /// <summary>Gives o a child "Text" (or, with no child name, o itself) showing text.</summary>
    private static GameObject Text(GameObject o, string text, float x = 0, float y = 0, string child = "Text")
    {
        GameObject holder = child == null ? o : Obj(child, o.transform, x, y);
        holder.AddComponent<TextMesh>().text = text;
        return o;
    }
}
