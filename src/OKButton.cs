/*
 * Confirms the options screen. Submit writes the four checkbox states to PlayerPrefs as 1 or 0,
 * along with the picked tile colour, and then loads another scene. If a TileColor key was already
 * saved, the main menu opens; otherwise the palette and options are reloaded and the tutorial
 * opens. Start binds each checkbox by its scene object name and colours the button, and Update
 * shows the pressed colour while Pressed is set.
 */
using System.Globalization;
using UnityEngine;

public class OKButton : MonoBehaviour
{
    GameObject ColorSelect;
    public bool Pressed;
    SpriteRenderer sprite;
    public Color PressedColor;
    public Color Color;

    Checkbox LockX;
    Checkbox LockFill;
    Checkbox EasySlide;
    Checkbox SoundsOn;

    void Start()
    {
        ColorSelect = GameObject.Find("ColorPicker");
        // The object names map to options as 1 EasySlide, 2 LockX, 3 SoundsOn and 4 LockFill.
        // Options.Start uses the same mapping, so the two must change together.
        EasySlide = GameObject.Find("Checkbox1").GetComponent<Checkbox>();
        LockX = GameObject.Find("Checkbox2").GetComponent<Checkbox>();
        LockFill = GameObject.Find("Checkbox4").GetComponent<Checkbox>();
        SoundsOn = GameObject.Find("Checkbox3").GetComponent<Checkbox>();
        transform.Find("Text").GetComponent<TextMesh>().color = Color.white;

        Color = ApplicationModel.TileColor;
        PressedColor = ApplicationModel.BorderDarkColor;

        sprite = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
        sprite.color = ApplicationModel.TileColor;
        transform.Find("Border").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
    }

    void Update()
    {
        sprite.color = (Pressed ? PressedColor : Color);
    }

    public void Submit()
    {
        // The colour is read from the picker's SelectedColor renderer, so the stored value is what
        // the picker currently shows.
        Color color = ColorSelect.GetComponent<ColorTest>().SelectedColor.color;
        // Puts the background back to its unpressed colour before the scene changes.
        sprite.color = Color;

        // The key is tested before either branch writes it, so its presence separates a first run
        // from a later visit.
        if (PlayerPrefs.HasKey("TileColor"))
        {
            
            PlayerPrefs.SetInt("SoundsOn", SoundsOn.Checked ? 1: 0);
            PlayerPrefs.SetInt("LockX", LockX.Checked ? 1 : 0);
            PlayerPrefs.SetInt("LockFill", LockFill.Checked ? 1 : 0);
            PlayerPrefs.SetInt("EasySlide", EasySlide.Checked ? 1 : 0);
            ApplicationModel.LockX = LockX.Checked;
            ApplicationModel.EasySlide = EasySlide.Checked;
            // Stored as "r,g,b,a" with components in 0..1, written in the invariant culture so the
            // decimal point is never a comma; Options.Start splits on commas to read it back.
            PlayerPrefs.SetString("TileColor", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", color.r, color.g, color.b, color.a));
            PlayerPrefs.Save();
            Application.LoadLevel("MainMenu");
        }
        else
        {
            PlayerPrefs.SetInt("SoundsOn", SoundsOn.Checked ? 1: 0);
            PlayerPrefs.SetInt("LockX", LockX.Checked ? 1 : 0);
            PlayerPrefs.SetInt("LockFill", LockFill.Checked ? 1 : 0);
            PlayerPrefs.SetInt("EasySlide", EasySlide.Checked ? 1 : 0);
            ApplicationModel.LockX = LockX.Checked;
            ApplicationModel.EasySlide = EasySlide.Checked;
            PlayerPrefs.SetString("TileColor", string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", color.r, color.g, color.b, color.a));
            PlayerPrefs.Save();
            // Only on first run are the colours and options reloaded here, so the tutorial opens
            // with the new palette and the options just saved.
            ApplicationModel.LoadOptions();
            ApplicationModel.LoadColors();
            Application.LoadLevel("Tutorial");
        }
    }
}
