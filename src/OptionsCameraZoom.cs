/*
 * Frames the Options area the same way MainMenuCameraZoom frames the menu. With Width 450 and
 * Height 800, the area is 451 by 801 pixels, a half-height of 4.005 units. On a 451x1602 screen,
 * ratioW is 1 and ratioH is 2, giving a ratio of 0.5, so the size becomes 8.01 and the width fits.
 */
using UnityEngine;

public class OptionsCameraZoom : MonoBehaviour
{
    public Transform OptionSelect;

    public void SetPosition()
    {
        float height = OptionSelect.GetComponent<Options>().Height + 1;
        float width = OptionSelect.GetComponent<Options>().Width + 1;
        float ratioW = Screen.width / width;
        float ratioH = Screen.height / height;
        float ratio = ratioW / ratioH;
        float size = height / 2.0f/100.0f;
        if (ratioW < ratioH)
            size /= ratio;
        Camera.main.orthographicSize = size;
        Vector2 pos = OptionSelect.GetComponent<Options>().TopLeftMost;
        Vector3 target = new Vector3(pos.x + (width / 2.0f / 100.0f) - 0.035f, pos.y - (height / 2.0f / 100.0f), 0);
        var viewportPoint = GetComponent<Camera>().WorldToViewportPoint(target);
        var p = target - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, viewportPoint.z));
        var result = transform.position + p;
        transform.position = result;
    }

}
