/*
 * Sets up the main menu and dispatches taps on its buttons. Awake first loads saved options and
 * colors, loads the level data on first entry, and resets the selected page. It then builds the
 * logo and three menu buttons and fits the camera. On a first run with no saved colors, LoadPrefs
 * fills in default grays and switches to the Options scene. Update mirrors the level-select tap
 * handling: a button shows as pressed only while under the pointer and submits on release, after
 * its click sound when sounds are on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    private AudioSource Click;
    private MainMenuButton PlayButton;
    private MainMenuButton OptionsButton;
    private MainMenuButton AboutButton;
    private GameObject Logo;
    private bool Touched = false;

    /// <summary>
    /// TopLeftMost, Width and Height are set in Awake before MainMenuCameraZoom.SetPosition runs at
    /// its end.
    /// </summary>
    public Vector2 TopLeftMost;
    public float Width;
    public float Height;
    
    private Vector2 TouchPosition;

    private void Awake()
    {
        this.Click = this.GetComponent<AudioSource>();
        // Prefs load before anything reads ApplicationModel colors, since the logo and buttons are
        // colored from them.
        this.LoadPrefs();
        // The Loaded flag keeps the level data from loading again on later visits to the menu.
        if (!ApplicationModel.Loaded) { ApplicationModel.LoadLevels(); }
        // Each return to the menu starts level selection at page 0.
        ApplicationModel.SelectedPage = 0;
        Camera.main.backgroundColor = ApplicationModel.BackgroundColor;
        

        this.TopLeftMost = new Vector2(-4f, 5f);
        this.Width = 800f;
        this.Height = 1421f;
        // Three copies of one prefab become different buttons only through Set below.
        GameObject PlayButtonObject = Instantiate(Resources.Load("MainMenuButton")) as GameObject;
        GameObject OptionsButtonObject = Instantiate(Resources.Load("MainMenuButton")) as GameObject;
        GameObject AboutButtonObject = Instantiate(Resources.Load("MainMenuButton")) as GameObject;
        this.Logo = Instantiate(Resources.Load("Logo")) as GameObject;
        this.PlayButton = PlayButtonObject.GetComponent<MainMenuButton>();
        this.OptionsButton = OptionsButtonObject.GetComponent<MainMenuButton>();
        this.AboutButton = AboutButtonObject.GetComponent<MainMenuButton>();

        this.Logo.transform.localScale = new Vector2(0.45f, 0.55f);
        this.Logo.transform.position = new Vector2(0f, 2.9f);
        this.Logo.GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
        this.Logo.transform.Find("Outline").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
       
        // The buttons share one scale and sit 2 world units apart down from the origin.
        this.PlayButton.Set(new Vector2(1.4f, 1.4f), "PLAY", Vector2.zero, ButtonType.Play);
        this.OptionsButton.Set(new Vector2(1.4f, 1.4f), "OPTIONS", new Vector2(0, -2f), ButtonType.Options);
        this.AboutButton.Set(new Vector2(1.4f, 1.4f), "ABOUT", new Vector2(0, -4f), ButtonType.About);

        Camera.main.GetComponent<MainMenuCameraZoom>().SetPosition();
    }
    private void LoadPrefs()
    {
        // Options load whether or not colors were saved.
        ApplicationModel.LoadOptions();
        // The presence of the TileColor key counts as proof that a color scheme was saved.
        if (PlayerPrefs.HasKey("TileColor"))
        {
            ApplicationModel.LoadColors();
        }
        else
        {
            // Defaults are mixed from mid gray (0.5): TextColor 0.1, BorderDarkColor 0.325,
            // BorderColor 0.725 and BackgroundColor 0.875, with pure black tiles.
            var mid = Color.gray;
            ApplicationModel.TextColor = Color.Lerp(mid, Color.black, 0.8f);
            ApplicationModel.BorderDarkColor = Color.Lerp(mid, Color.black, 0.35f);
            ApplicationModel.TileColor = Color.black;
            ApplicationModel.BorderColor = Color.Lerp(mid, Color.white, 0.45f);
            ApplicationModel.BackgroundColor = Color.Lerp(mid, Color.white, 0.75f);
            // The first run goes straight to Options, so this frame's menu setup is soon replaced.
            Application.LoadLevel("Options");
        }
    }
    /// <summary>
    /// Waits one clip length before Submit so the click finishes before the scene changes.
    /// </summary>
    private IEnumerator PlaySound(AudioSource source, MainMenuButton button)
    {
        source.Play();
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }

    private void Update()
    {
        // The camera is refit whenever the stored orientation differs from the screen's; nothing
        // here updates the stored value.
        if (ApplicationModel.Orientation != Screen.orientation)
        {
            Camera.main.GetComponent<MainMenuCameraZoom>().SetPosition();
        }

        // Cleared each frame, then set again below only while the pointer is on a button.
        this.AboutButton.Pressed = false;
        this.OptionsButton.Pressed = false;
        this.PlayButton.Pressed = false;

        // Press and drag frames record the world point and highlight the button under it.
        if (Input.GetMouseButtonDown(0))
        {
            this.TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            this.Touched = true;
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (TouchRay.collider != null && TouchRay.collider.tag == "MainMenuButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<MainMenuButton>();
                Button.Pressed = true;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            this.TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (TouchRay.collider != null && TouchRay.collider.tag == "MainMenuButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<MainMenuButton>();
                Button.Pressed = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            this.Touched = false;
            // The release uses the point stored on the last press or drag frame, not the pointer's
            // release position.
            RaycastHit2D TouchRay = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (TouchRay.collider != null && TouchRay.collider.tag == "MainMenuButton")
            {
                var Button = TouchRay.collider.gameObject.GetComponent<MainMenuButton>();
                if (ApplicationModel.SoundsOn) { this.StartCoroutine(this.PlaySound(Click, Button)); }
                else { Button.Submit(); }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, checked only when no mouse button is active this frame, quits the
            // application.
            Application.Quit();
        }
    }
}
