/*
 * Fits the main camera to the area described by MainMenu. The orthographic size shows the area's
 * Height plus one pixel at 100 pixels per world unit, and grows when the screen is narrower than
 * the area so the width fits too. The camera is then moved so its viewport centre sits on the
 * area's centre.
 */
using UnityEngine;

public class MainMenuCameraZoom : MonoBehaviour
{
    public Transform MainMenuSelect;

    public void SetPosition()
    {
        float height = MainMenuSelect.GetComponent<MainMenu>().Height + 1;
        float width = MainMenuSelect.GetComponent<MainMenu>().Width + 1;
        float ratioW = Screen.width / width;
        float ratioH = Screen.height / height;
        float ratio = ratioW / ratioH;
        float size = height / 2.0f / 100.0f;
        if (ratioW < ratioH)
            size /= ratio;
        Camera.main.orthographicSize = size;
        Vector2 pos = MainMenuSelect.GetComponent<MainMenu>().TopLeftMost;
        Vector3 target = new Vector3(pos.x + (width / 2.0f / 100.0f) - 0.035f, pos.y - (height / 2.0f / 100.0f), 0);
        var viewportPoint = GetComponent<Camera>().WorldToViewportPoint(target);
        var p = target - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, viewportPoint.z));
        var result = transform.position + p;
        transform.position = result;
    }

}
