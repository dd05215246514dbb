/*
 * Builds the level-select screen for the chosen difficulty and routes taps on its buttons. Awake
 * creates the title label, reset dialog and back button, sizing and placing them for the level set
 * in use. It then calls LoadData, which picks that set and the grid size, and only after that asks
 * the camera to fit the grid. Update clears every Pressed flag each frame and sets it again on the
 * button under the pointer. On release it submits that button, optionally after its click sound.
 * ShowResetLevel and DisableAll let the reset dialog shut off the level buttons behind it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the click played for level and reset buttons, index 1 the one for the back
    /// button, so the object needs at least two AudioSource components.
    /// </summary>
    private AudioSource[] AudioSources;
    /// <summary>
    /// TopLeftMost, Width and Height are written by LoadData and read by
    /// LevelSelectCameraZoom.SetPosition to frame the grid; Width and Height are in hundredths of a
    /// world unit.
    /// </summary>
    public Vector2 TopLeftMost;
    public float Width;
    public float Height;

    private ReturnButton BackButton;
    /// <summary>
    /// Shared with ApplicationModel: LoadData assigns one of its level maps here, keyed by page, so
    /// every loop below walks all pages' buttons.
    /// </summary>
    private Dictionary<int, List<GameObject>> Levels;
    private GameObject LabelColored;
    /// <summary>
    /// Public, but Awake overwrites it with the freshly instantiated Box prefab.
    /// </summary>
    public ResetLevel ResetLevelBox;
    private ResetLevelButton ResetLevelYes;
    private ResetLevelButton ResetLevelNo;

    private bool Touched = false;
    /// <summary>
    /// World-space point of the last press or drag frame; the release test reuses it instead of the
    /// pointer's position at release.
    /// </summary>
    private Vector2 TouchPosition;

    /// <summary>
    /// Builds the scene in a fixed order: label and dialog first, then the per-difficulty layout,
    /// then the Yes/No lookup, LoadData, and last the camera fit.
    /// </summary>
    private void Awake()
    {
        this.AudioSources = GetComponents<AudioSource>();
        Camera.main.backgroundColor = ApplicationModel.BackgroundColor;
        this.ResetLevelBox = (Instantiate(Resources.Load("Box")) as GameObject).GetComponent<ResetLevel>();
        this.LabelColored = Instantiate(Resources.Load("LabelColored")) as GameObject;
        // Sorting order 1 keeps the main label text in front of the label's sprites.
        this.LabelColored.transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 1;
        this.LabelColored.transform.Find("Background").GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
        this.LabelColored.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
        this.LabelColored.transform.Find("BorderDark").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderDarkColor;
        // The six Border children repeat the label text in the dark border color.
        this.LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        this.LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        // The selected difficulty picks the set shown. All shows the easy levels, Easy the
        // moderate ones and Moderate the hard ones. Only these three values set up the back
        // button, dialog layout and label text.
        if (ApplicationModel.SelectedDifficulty == DifficultyType.All)
        {
            ApplicationModel.ActivateAllLevels(ApplicationModel.EasyLevels);
            this.BackButton = (Instantiate(Resources.Load("BackButton")) as GameObject).GetComponent<ReturnButton>();
            // Scales and positions grow with the level set: the back button scales 4, 8 and 12
            // while grid height goes 5650, 11200 and 16750. This matches the camera, which zooms
            // out to fit the larger grid.
            this.BackButton.transform.localScale = new Vector3(4f, 4f, 1f);
            this.BackButton.transform.position = new Vector2(14.92f, -46.5f);
            this.LabelColored.transform.Find("Text").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            this.LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = "LEVEL SELECT:  EASY";
            // The dialog is placed near the horizontal middle of the easy grid, whose camera
            // centre works out to about x = 14.8.
            this.ResetLevelBox.transform.localScale = new Vector2(65f, 65f);
            this.ResetLevelBox.transform.position = new Vector2(15f, -8.5f);
            this.LabelColored.transform.localScale = new Vector2(12.5f, 12.5f);
            this.LabelColored.transform.position = new Vector2(8.2f, 3.79f);
        }
        else if (ApplicationModel.SelectedDifficulty == DifficultyType.Easy)
        {
            // Every level in the moderate set is activated before its buttons are laid out.
            ApplicationModel.ActivateAllLevels(ApplicationModel.ModerateLevels);
            this.LabelColored.transform.Find("Text").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = "LEVEL SELECT:  MODERATE";
            this.BackButton = (Instantiate(Resources.Load("BackButton")) as GameObject).GetComponent<ReturnButton>();
            this.BackButton.transform.localScale = new Vector3(8f, 8f, 1f);
            this.BackButton.transform.position = new Vector2(29.3f, -90f);
            this.ResetLevelBox.transform.localScale = new Vector2(130f, 130f);
            this.ResetLevelBox.transform.position = new Vector2(29.3f, -16.9f);
            this.LabelColored.transform.localScale = new Vector2(22f, 22f);
            this.LabelColored.transform.position = new Vector2(18.25f, 9.99f);
        }
        else if (ApplicationModel.SelectedDifficulty == DifficultyType.Moderate)
        {
            ApplicationModel.ActivateAllLevels(ApplicationModel.HardLevels);
            this.LabelColored.transform.Find("Text").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = "LEVEL SELECT:  HARD";
            this.BackButton = (Instantiate(Resources.Load("BackButton")) as GameObject).GetComponent<ReturnButton>();
            this.BackButton.transform.localScale = new Vector3(12f, 12f, 1f);
            this.BackButton.transform.position = new Vector2(43.4f, -137.8f);
            this.ResetLevelBox.transform.localScale = new Vector2(190f, 190f);
            this.ResetLevelBox.transform.position = new Vector2(43.9f, -22.5f);
            this.LabelColored.transform.localScale = new Vector2(33f, 33f);
            this.LabelColored.transform.position = new Vector2(21.5f, 13.36f);
        }

        // The Yes and No buttons are found by child name inside the dialog prefab, so those names
        // must stay as they are.
        this.ResetLevelYes = this.ResetLevelBox.transform.Find("YesButton").GetComponent<ResetLevelButton>();
        this.ResetLevelNo = this.ResetLevelBox.transform.Find("NoButton").GetComponent<ResetLevelButton>();
        // LoadData must run before SetPosition, because the camera fit reads the Width, Height and
        // TopLeftMost that LoadData writes.
        this.LoadData();
        Camera.main.GetComponent<LevelSelectCameraZoom>().SetPosition();
    }

    /// <summary>
    /// Makes every level button unclickable, then shows the dialog over them.
    /// </summary>
    public void ShowResetLevel()
    {
        this.DisableAll();
        this.ResetLevelBox.GetComponent<ResetLevel>().SetVisibility(true);
    }

    // Sets all the level buttons to be visible
    private void SetPage(int page)
    {
        // Walks every page's buttons and makes each one visible; the page argument does not narrow
        // the loop.
        foreach (KeyValuePair<int, List<GameObject>> Page in this.Levels)
        {
            foreach (GameObject Level in Page.Value)
            {
                Level.GetComponent<LevelButton>().SetVisibility(true);
            }
        }
    }

    // Stops all level buttons from being visible
    public void HideAll()
    {
        foreach (KeyValuePair<int, List<GameObject>> Page in this.Levels)
        {
            foreach (GameObject Level in Page.Value)
            {
                Level.GetComponent<LevelButton>().SetVisibility(false);
            }
        }
    }

    /// <summary>
    /// Only clickability is turned off here; visibility is left as it is.
    /// </summary>
    public void DisableAll()
    {
        foreach (KeyValuePair<int, List<GameObject>> Page in this.Levels)
        {
            foreach (GameObject Level in Page.Value)
            {
                Level.GetComponent<LevelButton>().SetClickable(false);
            }
        }
    }

    // Picks the level set and layout for the selected difficulty
    private void LoadData()
    {
        // Grid sizes for the three sets are 3175x5650, 6300x11200 and 9350x16750. TopLeftMost
        // moves left and up as the grid grows, so the camera centre stays over the grid.
        if (ApplicationModel.SelectedDifficulty == DifficultyType.All)
        {
            this.Levels = ApplicationModel.EasyLevels;
            this.Height = 5650f;
            this.Width = 3175f;
            this.TopLeftMost = new Vector2(-1f, 6f);
        }
        else if (ApplicationModel.SelectedDifficulty == DifficultyType.Easy)
        {
            this.Levels = ApplicationModel.ModerateLevels;
            this.Height = 11200f;
            this.Width = 6300f;
            this.TopLeftMost = new Vector2(-2f, 13.85f);
        }
        else if (ApplicationModel.SelectedDifficulty == DifficultyType.Moderate)
        {
            this.Levels = ApplicationModel.HardLevels;
            this.Height = 16750f;
            this.Width = 9350f;
            this.TopLeftMost = new Vector2(-3f, 19.3f);
        }

        // Shows the buttons once Levels has been assigned; called last so the loop has a map to
        // walk.
        this.SetPage(ApplicationModel.SelectedPage);
    }

    /// <summary>
    /// Plays the click and waits one full clip length before Submit, so the sound can finish before
    /// the button acts, for example by loading another scene.
    /// </summary>
    private IEnumerator PlaySound(AudioSource source, ResetLevelButton button)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }
    private IEnumerator PlaySound(AudioSource source, ReturnButton button)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }
    private IEnumerator PlaySound(AudioSource source, LevelButton button)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }

    /// <summary>
    /// Pressed flags are cleared first and then set again for whatever is under the pointer. A
    /// button therefore shows as pressed only in frames where the pointer is over it.
    /// </summary>
    private void Update()
    {

        // Reset all button pressed states
        foreach (KeyValuePair<int, List<GameObject>> Page in this.Levels)
        {
            foreach (GameObject Level in Page.Value)
            {
                // Every level button across all pages is cleared, not just the visible ones.
                Level.GetComponent<LevelButton>().Pressed = false;
            }
        }
        this.BackButton.Pressed = false;
        this.ResetLevelYes.Pressed = false;
        this.ResetLevelNo.Pressed = false;

        // Mouse calls also cover a single touch on mobile.
        if (Input.GetMouseButtonDown(0))
        {
            // Touched is raised on press and lowered on release.
            this.Touched = true;
            this.TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-length ray from the touch point acts as a point test, hitting the collider
            // that contains that point.
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);

            // Tags decide the target. Level and return buttons respond whether or not the reset
            // dialog is showing.
            if (TouchRay.collider != null && TouchRay.collider.tag == "LevelButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<LevelButton>();
                Button.Pressed = true;
            }
            else if (TouchRay.collider != null && TouchRay.collider.tag == "ReturnButton")
            {
                this.BackButton.Pressed = true;
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelYes")
            {
                // Yes and No count only while the dialog is visible, so their hidden colliders
                // ignore taps.
                this.ResetLevelYes.Pressed = true;
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelNo")
            {
                this.ResetLevelNo.Pressed = true;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // While held, the stored point follows the pointer, so dragging off a button drops its
            // pressed state.
            this.TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);

            if (TouchRay.collider != null && TouchRay.collider.tag == "LevelButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<LevelButton>();
                Button.Pressed = true;
            }
            else if (TouchRay.collider != null && TouchRay.collider.tag == "ReturnButton")
            {
                this.BackButton.Pressed = true;
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelYes")
            {
                this.ResetLevelYes.Pressed = true;
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelNo")
            {
                this.ResetLevelNo.Pressed = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A release submits the button under the last pressed or dragged point.
            this.Touched = false;
            // The raycast uses the point stored on the last press or drag frame.
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);

            if (TouchRay.collider != null && TouchRay.collider.tag == "LevelButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<LevelButton>();
                // With sounds on, Submit is deferred to the coroutine; otherwise it runs at once.
                if (ApplicationModel.SoundsOn) { this.StartCoroutine(this.PlaySound(this.AudioSources[0], Button)); }
                else { Button.Submit(); }
                // Clears the highlight now, since a deferred Submit may run later.
                Button.Pressed = false;
            }
            else if (TouchRay.collider != null && TouchRay.collider.tag == "ReturnButton")
            {
                this.BackButton.Pressed = false;
                // Uses the second audio source; all other buttons use the first.
                if (ApplicationModel.SoundsOn) { this.StartCoroutine(this.PlaySound(this.AudioSources[1], this.BackButton)); }
                else { this.BackButton.Submit(); }
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelYes")
            {
                this.ResetLevelYes.Pressed = false;
                // Yes and No share the level-button click.
                if (ApplicationModel.SoundsOn) { this.StartCoroutine(this.PlaySound(this.AudioSources[0], ResetLevelYes)); }
                else { ResetLevelYes.Submit(); }
            }
            else if (ResetLevelBox.Visible && TouchRay.collider != null && TouchRay.collider.tag == "ResetLevelNo")
            {
                this.ResetLevelNo.Pressed = false;
                if (ApplicationModel.SoundsOn) { this.StartCoroutine(this.PlaySound(this.AudioSources[0], ResetLevelNo)); }
                else { ResetLevelNo.Submit(); }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is checked only when no mouse button is pressed, held or released this frame,
            // and it returns to the difficulty screen.
            Application.LoadLevel("DifficultySelect");
        }
    }
}
