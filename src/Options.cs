/*
 * Runs the options scene: a tile colour picker, a palette of five colour sprites, four option
 * checkboxes, and a dialog box used when no colour is saved. Start looks up the scene objects and
 * applies any saved tile colour. It then picks one of two states, recorded in CloseButton.Visible:
 * with a saved colour the dialog is destroyed and the picker is shown; otherwise the dialog's
 * close button is live and the picker is hidden. Update refits the camera every frame and turns
 * mouse-button-0 input, tested by 2D raycasts against collider tags, into highlights, colour
 * picks, checkbox toggles and submits.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class Options : MonoBehaviour {

    /// <summary>
    /// Index 0 plays for OK, and index 1 for the close button and checkbox toggles, so the object
    /// needs at least two AudioSource components.
    /// </summary>
    AudioSource[] AudioSources;
    /// <summary>
    /// OptionsCameraZoom reads TopLeftMost, Width and Height to frame this screen, treating Width
    /// and Height as pixels at 100 per world unit.
    /// </summary>
    public Vector2 TopLeftMost;
    public float Width;
    public float Height;

    GameObject ColorPicker;
    GameObject Palette;

    ColorTest ColorTest;

    /// <summary>
    /// True only when Start found a saved colour; SetVisibility shows the OK button only while this
    /// is true.
    /// </summary>
    bool         Picked;
    bool                                Touched;                                    //This is reset on touch state end
    /// <summary>
    /// Set on press and on every held frame; the release raycast reuses this stored point instead
    /// of reading the mouse again.
    /// </summary>
    Vector2                             TouchPosition;                              //position of touch that has made a selection

    DialogClose CloseButton;
    OKButton OKButton;

    Checkbox CheckboxEasySlide;
    Checkbox CheckboxLockX;
    Checkbox SoundsOn;
    Checkbox CheckboxLockFill;

    /// <summary>
    /// The checkbox under the pointer at press time. A toggle needs the release to land on this
    /// same checkbox.
    /// </summary>
    Checkbox PressedCheck;


    // Use this for initialization
    void Start () {
        AudioSources = GetComponents<AudioSource>();
        ColorPicker = GameObject.Find("ColorPicker");
        Palette = GameObject.Find("Palette");

        SoundsOn = GameObject.Find("Checkbox3").GetComponent<Checkbox>();
        CheckboxEasySlide = GameObject.Find("Checkbox1").GetComponent<Checkbox>();
        CheckboxLockX = GameObject.Find("Checkbox2").GetComponent<Checkbox>();
        CheckboxLockFill = GameObject.Find("Checkbox4").GetComponent<Checkbox>();


        ColorTest = ColorPicker.GetComponent<ColorTest>();
        CloseButton = GameObject.Find("Box").transform.Find("OKButton").GetComponent<DialogClose>();

        OKButton = ColorPicker.transform.Find("OKButton").GetComponent<OKButton>();

        TopLeftMost = new Vector2(-0.2f, 4.12f);
        Width = 450;
        Height = 800;

        // Fixed default colour for the picker and its border, replaced below when a saved colour
        // exists.
        ColorPicker.GetComponent<ColorTest>().SelectedColor.color = new Color(255.0f / 255.0f, 140.0f / 255.0f, 50.0f / 255.0f, 1.0f);
        ColorPicker.GetComponent<ColorTest>().Border.color = new Color(255.0f / 255.0f, 140.0f / 255.0f, 50.0f / 255.0f, 1.0f);
        if (PlayerPrefs.HasKey("TileColor"))
        {
            Picked = true;
            string col = PlayerPrefs.GetString("TileColor");
            string[] values = col.Split(',');
            // Expects four comma-separated floats as written by OKButton.Submit, in the invariant
            // culture.
            float r = Convert.ToSingle(values[0], CultureInfo.InvariantCulture);
            float g = Convert.ToSingle(values[1], CultureInfo.InvariantCulture);
            float b = Convert.ToSingle(values[2], CultureInfo.InvariantCulture);
            float a = Convert.ToSingle(values[3], CultureInfo.InvariantCulture);
            // Example: a stored "1,0.5,0.2,1" gives r 1, g 0.5, b 0.2 and a 1, and this colour
            // also becomes ApplicationModel.TileColor.
            Color c = new Color(r, g, b, a);
            ApplicationModel.TileColor = c;
            ColorPicker.GetComponent<ColorTest>().SelectedColor.color = c;
            ColorPicker.GetComponent<ColorTest>().Border.color = c;
            // Set before Box is destroyed; Update keeps reading this flag to route input to the
            // picker instead of the dialog.
            CloseButton.Visible = false;
            SetVisibility(true);
            Destroy(GameObject.Find("Box").gameObject);
        }
        else
        {
            // While Visible stays true, Update ignores the OK button, the picker and the
            // checkboxes.
            CloseButton.Visible = true;
            Picked = false;
            SetVisibility(false);
        }

        Camera.main.backgroundColor = ApplicationModel.BackgroundColor;
        ColorPicker.transform.Find("Background").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;

        //Resize Camera View
        Camera.main.GetComponent<OptionsCameraZoom>().SetPosition();
    }

    /// <summary>
    /// Toggles every renderer of the OK button: background, label, its six outline copies and
    /// border. Only renderers change, so the collider still answers raycasts, and Update's
    /// CloseButton.Visible test is what blocks presses.
    /// </summary>
    public void SetButtonVisibility(bool visible)
    {
        ColorPicker.transform.Find("OKButton").transform.Find("Background").GetComponent<SpriteRenderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("OKButton").transform.Find("Border").GetComponent<SpriteRenderer>().enabled = visible;
    }

    public void SetVisibility (bool visible)
    {
        ColorPicker.GetComponent<SpriteRenderer>().enabled = visible;
        ColorPicker.transform.Find("Background").GetComponent<SpriteRenderer>().enabled = visible;

        // Hiding always hides the OK button, but showing it also needs Picked. With visible true
        // and Picked false, its renderers keep their current state.
        if (visible && Picked)
        {
            SetButtonVisibility(visible);
        }
        else if (!visible)
        {
            SetButtonVisibility(visible);
        }

        ColorPicker.transform.Find("LabelColored").transform.Find("Text").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("Background").GetComponent<SpriteRenderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("BorderLight").GetComponent<SpriteRenderer>().enabled = visible;
        ColorPicker.transform.Find("LabelColored").transform.Find("BorderDark").GetComponent<SpriteRenderer>().enabled = visible;

        Palette.GetComponent<SpriteRenderer>().enabled = visible;
        Palette.transform.Find("Color1").GetComponent<SpriteRenderer>().enabled = visible;
        Palette.transform.Find("Color2").GetComponent<SpriteRenderer>().enabled = visible;
        Palette.transform.Find("Color3").GetComponent<SpriteRenderer>().enabled = visible;
        Palette.transform.Find("Color4").GetComponent<SpriteRenderer>().enabled = visible;
        Palette.transform.Find("Color5").GetComponent<SpriteRenderer>().enabled = visible;

        CheckboxEasySlide.GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxEasySlide.transform.Find("Check").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxEasySlide.transform.Find("Border").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxEasySlide.transform.Find("Label").GetComponent<MeshRenderer>().enabled = visible;

        CheckboxLockX.GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockX.transform.Find("Check").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockX.transform.Find("Border").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockX.transform.Find("Label").GetComponent<MeshRenderer>().enabled = visible;

        CheckboxLockFill.GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockFill.transform.Find("Check").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockFill.transform.Find("Border").GetComponent<SpriteRenderer>().enabled = visible;
        CheckboxLockFill.transform.Find("Label").GetComponent<MeshRenderer>().enabled = visible;

        SoundsOn.GetComponent<SpriteRenderer>().enabled = visible;
        SoundsOn.transform.Find("Check").GetComponent<SpriteRenderer>().enabled = visible;
        SoundsOn.transform.Find("Border").GetComponent<SpriteRenderer>().enabled = visible;
        SoundsOn.transform.Find("Label").GetComponent<MeshRenderer>().enabled = visible;

        // On show, each checkbox is set from ApplicationModel so it displays the current options;
        // hiding leaves their states alone.
        if (visible)
        {
            CheckboxEasySlide.Set(ApplicationModel.EasySlide);
            CheckboxLockX.Set(ApplicationModel.LockX);
            SoundsOn.Set(ApplicationModel.SoundsOn);
            CheckboxLockFill.Set(ApplicationModel.LockFill);
        }
    }

    /// <summary>
    /// Waits the clip's length before Submit, so the click is heard in full before Submit loads
    /// another scene.
    /// </summary>
    IEnumerator PlaySound(AudioSource source, OKButton button)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }
	
	// Update is called once per frame
	void Update () {
        //Resize Camera View
        Camera.main.GetComponent<OptionsCameraZoom>().SetPosition();

        // Both highlights are cleared every frame and set again only while the pointer is over
        // that button, so sliding off un-highlights it.
        CloseButton.Pressed = false;
        OKButton.Pressed = false;

        //-------------------------------------------------TOUCH CONTROLS----------------------------------------------
        if (Input.GetMouseButtonDown(0))
        {
            Touched = true;
            // A new press drops any earlier checkbox, so a toggle needs the press and the release
            // on one checkbox.
            PressedCheck = null;
            TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                      //convert screen position of touch to world position
            // A zero-length ray works as a point test, returning the collider under TouchPosition,
            // if there is one.
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);

            // While the dialog is up, only its close button reacts; the OK, picker and checkbox
            // branches all require Visible to be false.
            if (hit.collider != null && hit.collider.tag == "DialogCloseButton")
            {
                if (CloseButton.Visible)
                    CloseButton.Pressed = true;
            }
            else if (hit.collider != null && hit.collider.tag == "OKButton")
            {
                if (!CloseButton.Visible)
                {
                    OKButton.Pressed = true;
                }
            }
            else if (!CloseButton.Visible && hit.collider != null && hit.collider.tag == "ColorPicker")
            {
                // Takes the colour under the touch and passes the picker to each checkbox's Set
                // overload that accepts a ColorTest.
                ColorTest.UpdateColor(TouchPosition);
                SoundsOn.Set(ColorTest);
                CheckboxEasySlide.Set(ColorTest);
                CheckboxLockX.Set(ColorTest);
                CheckboxLockFill.Set(ColorTest);
            }
            else if (!CloseButton.Visible && hit.collider != null && hit.collider.tag == "Checkbox")
            {
                // The collider sits on a child of the checkbox, so the Checkbox component is taken
                // from the parent.
                PressedCheck = hit.collider.transform.parent.GetComponent<Checkbox>();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Held frames repeat the press logic for highlights and for dragging across the
            // picker, but they do not choose a checkbox.
            TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);                                      //convert screen position of touch to world position
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);

            if (hit.collider != null && hit.collider.tag == "DialogCloseButton")
            {
                if (CloseButton.Visible)
                    CloseButton.Pressed = true;
            }
            else if (hit.collider != null && hit.collider.tag == "OKButton")
            {
                if (!CloseButton.Visible)
                {
                    OKButton.Pressed = true;
                }
            }
            else if (!CloseButton.Visible && hit.collider != null && hit.collider.tag == "ColorPicker")
            {
                ColorTest.UpdateColor(TouchPosition);
                SoundsOn.Set(ColorTest);
                CheckboxEasySlide.Set(ColorTest);
                CheckboxLockX.Set(ColorTest);
                CheckboxLockFill.Set(ColorTest);
            }
        }
        //END TOUCH

        else if (Input.GetMouseButtonUp(0))
        {
            // On the release frame GetMouseButton is already false, so this branch runs rather
            // than the held one.
            Touched = false;

            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);

            if (hit.collider != null && hit.collider.tag == "DialogCloseButton")
            {
                if (CloseButton.Visible)
                {
                    if (ApplicationModel.SoundsOn)
                    {
                        AudioSources[1].Play();
                    }
                    CloseButton.Submit();
                }
            }
            else if (hit.collider != null && hit.collider.tag == "OKButton")
            {
                if (!CloseButton.Visible)
                {
                    if (ApplicationModel.SoundsOn)
                    {
                        // With sound on, the submit waits for the clip to end; with sound off it
                        // happens at once.
                        StartCoroutine(PlaySound(AudioSources[0], OKButton));
                    }
                    else
                    {
                        OKButton.Submit();
                    }
                }
            }
            else if (hit.collider != null && hit.collider.tag == "Checkbox")
            {
                Checkbox check = hit.collider.transform.parent.GetComponent<Checkbox>();
                // PressedCheck is set only while the dialog is gone, so this branch needs no
                // Visible test of its own.
                if (PressedCheck != null && check != null && PressedCheck == check)
                {
                    if (ApplicationModel.SoundsOn)
                    {
                        AudioSources[1].Play();
                    }
                    PressedCheck.Toggle();
                    PressedCheck = null;
                }
            }
        }

        //---------------------------------------------KEYBOARD CONTROLS---------------------------------------------
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape sits in the same else-if chain, so it is read only on frames with no press,
            // hold or release. It loads the menu without saving anything.
            Application.LoadLevel("MainMenu");
        }
    }
}
