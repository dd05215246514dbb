/*
 * Start builds the title label in the colours of ApplicationModel's scheme and finds the tagged
 * back button, which Update drives. Each frame Update first clears the button's Pressed flag, then
 * raycasts the pointer while the mouse is down or held and sets the flag again over the button. A
 * release over the button submits it, after the click sound when sounds are on; Escape loads
 * MainMenu directly.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// About screen: a title label and a back button, with the same press handling as the other menus.
/// </summary>
public class About : MonoBehaviour
{
    AudioSource[] AudioSources;
    GameObject LabelColored;
    ReturnButtonCompact BackButton;

    Vector2 TouchPosition;

    void Start()
    {
        // AudioSources[0] is the click played on release, so the object needs at least one
        // AudioSource.
        AudioSources = GetComponents<AudioSource>();
        Camera.main.backgroundColor = ApplicationModel.BackgroundColor;

        LabelColored = Instantiate(Resources.Load("LabelColored")) as GameObject;
        Transform text = LabelColored.transform.Find("Text");
        text.GetComponent<TextMesh>().text = "ABOUT";
        // Order 1 draws the main text over the Border copies, whose sorting order is not set here.
        text.GetComponent<MeshRenderer>().sortingOrder = 1;
        // The six Border copies carry the same text in the dark colour, as an outline.
        for (int i = 1; i <= 6; i++)
        {
            text.Find("Border" + i).GetComponent<TextMesh>().text = "ABOUT";
            text.Find("Border" + i).GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
        }
        LabelColored.transform.localScale = new Vector2(3, 3);
        LabelColored.transform.position = new Vector2(0, 3.5f);
        LabelColored.transform.Find("Background").GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
        LabelColored.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
        LabelColored.transform.Find("BorderDark").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderDarkColor;

        BackButton = GameObject.FindWithTag("ReturnButton").GetComponent<ReturnButtonCompact>();
    }

    IEnumerator PlaySound(AudioSource source, ReturnButtonCompact button)
    {
        source.Play();
        // Waiting the clip's length lets the sound play out before Submit runs.
        yield return new WaitForSeconds(source.clip.length);
        button.Submit();
    }

    /// <summary>
    /// The back button highlights while held and acts on release at the last held position.
    /// </summary>
    void Update()
    {
        // Clearing the flag every frame ends the highlight on the first frame the pointer is no
        // longer held over the button.
        BackButton.Pressed = false;

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (hit.collider != null && hit.collider.tag == "ReturnButton")
            {
                BackButton.Pressed = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
            if (hit.collider != null && hit.collider.tag == "ReturnButton")
            {
                if (ApplicationModel.SoundsOn) { StartCoroutine(PlaySound(AudioSources[0], BackButton)); }
                else { BackButton.Submit(); }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape bypasses the button, so no sound plays and Submit is not called.
            Application.LoadLevel("MainMenu");
        }
    }
}
