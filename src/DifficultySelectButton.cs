/*
 * Drives one selectable difficulty button built from named child objects. Start colours the child
 * sprites and text and caches the Background renderer, and Set fills in the scale, position,
 * labels and difficulty. Update recolours the background every frame from the public Pressed flag.
 * Submit records the choice in ApplicationModel and loads the next scene, which is the tutorial
 * for the Tutorial type.
 */
using UnityEngine;

public class DifficultySelectButton: MonoBehaviour 
{

    public DifficultyType Type; 
    private SpriteRenderer sprite;

    private Color PressedColor;
    private Color Color;
    public bool Pressed;

    /// <summary>
    /// Expects children named Border, Background, Text and SubText, and Border1 to Border6 under
    /// both text objects. Transform.Find returns null for a missing name, so the chained
    /// GetComponent call then throws.
    /// </summary>
    void Start()
    {
        transform.Find("Border").GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
        transform.Find("Text").GetComponent<TextMesh>().color = Color.white;
        transform.Find("Text").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;

        transform.Find("SubText").GetComponent<MeshRenderer>().sortingOrder = 1;

        transform.Find("SubText").GetComponent<TextMesh>().color = ApplicationModel.BorderColor;
        transform.Find("SubText").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("SubText").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("SubText").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("SubText").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("SubText").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("SubText").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;

        Color = ApplicationModel.TileColor;
        PressedColor = ApplicationModel.BorderDarkColor; 

        // Cached here because Update and Submit reuse this renderer. Update runs only after Start,
        // so it never reads it unset.
        sprite = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
        sprite.color = Color;
        
        // Border was coloured with TileColor at the top of Start; this later assignment is the
        // colour it keeps.
        transform.Find("Border").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
    }

    public void Set(Vector2 scale, Vector2 position, string text, string subText, DifficultyType type, Vector3 textOffset)
    {
        // The offset goes on the Text child's world position before the parent is scaled and
        // moved. It therefore stays as a local shift that travels with the button.
        transform.Find("Text").transform.position += textOffset;
        transform.localScale = scale;
        transform.Find("Text").GetComponent<TextMesh>().text = text;
        transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 1;
        // The six Border copies repeat the same string so the outline behind the main text always
        // matches it.
        transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = text;
        transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = text;
        transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = text;
        transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = text;
        transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = text;
        transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = text;

        transform.Find("SubText").GetComponent<TextMesh>().text = subText;
        // Sorting order 1 draws the labels ahead of renderers left at the default order 0.
        transform.Find("SubText").GetComponent<MeshRenderer>().sortingOrder = 1;
        transform.Find("SubText").Find("Border1").GetComponent<TextMesh>().text = subText;
        transform.Find("SubText").Find("Border2").GetComponent<TextMesh>().text = subText;
        transform.Find("SubText").Find("Border3").GetComponent<TextMesh>().text = subText;
        transform.Find("SubText").Find("Border4").GetComponent<TextMesh>().text = subText;
        transform.Find("SubText").Find("Border5").GetComponent<TextMesh>().text = subText;
        transform.Find("SubText").Find("Border6").GetComponent<TextMesh>().text = subText;

        transform.position = position;
        // GetComponent finds the first DifficultySelectButton on this GameObject, which is this
        // one when only one is attached.
        GetComponent<DifficultySelectButton>().Type = type;
    }
        
    void Update()
    {

        // Pressed is never set in this class, so whatever changes it decides the colour. Clearing
        // it restores the normal colour on the next frame.
        sprite.color = this.Pressed ? PressedColor : Color;
    }

    public void Submit()
    {
        if (Type == DifficultyType.Tutorial) {
            // Tutorial skips the level-select scene and goes straight to the Tutorial scene with
            // this preset data.
            ApplicationModel.TutorialData = "0,1,1,1,1,1";
            Application.LoadLevel("Tutorial");
        } else {
            // Resets the background before the scene load in case Pressed had darkened it.
            sprite.color = Color;
            ApplicationModel.SelectedDifficulty = Type;
            Application.LoadLevel("LevelSelect");
        }
    }


}
