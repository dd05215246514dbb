/*
 * A menu button that colors itself from ApplicationModel, shows a pressed color while its Pressed
 * flag is set, and loads a scene or quits when submitted. Awake styles the six outline text
 * copies. Set must then give it its label, scale, position and type, and Update repaints the
 * background each frame from Pressed.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
    /// <summary>
    /// Chosen by Set and read by Submit to pick the action.
    /// </summary>
    public ButtonType Type;
    private SpriteRenderer sprite;
    private Color PressedColor;
    private Color Color;
    public bool Pressed;

    private void Awake()
    {
        this.transform.Find("Text").GetComponent<TextMesh>().color = Color.white;
        // The outline copies draw at order 1 and Set puts the main text at 2, keeping the white
        // text in front.
        this.transform.Find("Text").Find("Border1").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border2").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border3").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border4").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border5").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border6").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        // Colors are captured once in Awake, so later changes to ApplicationModel do not reach an
        // existing button.
        this.Color = ApplicationModel.TileColor;
        this.PressedColor = ApplicationModel.BorderDarkColor;
        this.sprite = this.gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
        this.sprite.color = this.Color;
        this.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;

    }

    private void Update()
    {
        // Pressed is driven from outside; this repaint each frame makes the background follow it.
        if (this.Pressed)
        {
            this.sprite.color = this.PressedColor;
        }
        else
        {
            this.sprite.color = this.Color;
        }
    }

    public void Set(Vector2 scale, string text, Vector2 position, ButtonType type)
    {
        this.transform.localScale = scale;
        this.transform.Find("Text").GetComponent<TextMesh>().text = text;
        // The main text is raised above the order-1 outline copies.
        this.transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 2;
        this.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = text;
        this.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = text;
        this.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = text;
        this.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = text;
        this.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = text;
        this.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = text;
        // Position is applied as a world position.
        this.transform.position = position;
        this.Type = type;
    }

    /// <summary>
    /// Restores the normal color first, so the button does not stay dark while a scene loads.
    /// </summary>
    public void Submit()
    {
        this.sprite.color = this.Color;
        // Options, Exit, Play and About each have an action; any other type does nothing.
        if (this.Type == ButtonType.Options) { Application.LoadLevel("Options"); }
        else if (this.Type == ButtonType.Exit) { Application.Quit(); }
        else if (this.Type == ButtonType.Play) { Application.LoadLevel("DifficultySelect"); }
        else if (this.Type == ButtonType.About) { Application.LoadLevel("About"); }
    }
}
