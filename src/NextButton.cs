/*
 * Colours a button from the ApplicationModel palette once at start. Each frame it shows the
 * background in the dark border colour while Pressed is true, and in the tile colour otherwise.
 */
using UnityEngine;

public class NextButton : MonoBehaviour
{
    public bool Visible;

    GameObject LevelSelect;
    public bool Pressed;
    SpriteRenderer sprite;
    Color PressedColor;
    Color Color;

    void Start()
    {
        LevelSelect = GameObject.Find("LevelSelect");
        transform.Find("Text").GetComponent<TextMesh>().color = Color.white;

        Color = ApplicationModel.TileColor;
        PressedColor = ApplicationModel.BorderDarkColor;

        sprite = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
        sprite.color = ApplicationModel.TileColor;
        transform.Find("Border").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
        // The six Border children of Text are dark copies of the label that form its outline. Each
        // one must exist, or Find returns null and Start throws.
        transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
    }

    void Update()
    {
        // Nothing here clears Pressed, so the background keeps whatever value was last assigned to
        // the public flag.
        sprite.color = (Pressed ? PressedColor : Color);
    }
}
