/*
 * Sizes and moves the main orthographic camera so the level grid from LevelSelect fills the
 * screen. The grid's Width and Height are turned into world units by dividing by 100, and the
 * camera is shifted so its viewport centre lands on the grid's centre.
 */
using UnityEngine;

public class LevelSelectCameraZoom : MonoBehaviour
{
	public Transform LevelSelect;

    public void SetPosition()
	{
		// Adds one to each grid dimension, so the easy grid becomes 3176x5651.
		float gridHeight = this.LevelSelect.GetComponent<LevelSelect>().Height + 1;
        float gridWidth = this.LevelSelect.GetComponent<LevelSelect>().Width + 1;
        float scaleWidth = Screen.width / gridWidth;
        float scaleHeight = Screen.height / gridHeight;
        float wh = scaleWidth / scaleHeight;
        // Half the grid height in world units, e.g. 5651 / 2 / 100 = 28.255.
        float cameraSize = (gridHeight / 2) / 100;
        if (scaleWidth < scaleHeight)
        {
            // On screens relatively narrower than the grid, the size grows until the width fits.
            // For example, a 1000x2000 screen gives scaleWidth 0.3149 and scaleHeight 0.3539, so
            // wh is 0.8896 and the size becomes 28.255 / 0.8896 ≈ 31.76.
            cameraSize /= wh;
        }
        Camera.main.orthographicSize = cameraSize;

        var TopLeftMost = this.LevelSelect.GetComponent<LevelSelect>().TopLeftMost;
        // Grid centre for the easy set: x = -1 + 15.88 - 0.035 = 14.845, y = 6 - 28.255 = -22.255.
        Vector3 targetPosition = new Vector3(TopLeftMost.x + (gridWidth / 2) / 100 - 0.035f, TopLeftMost.y - (gridHeight / 2) / 100, 0);
        Vector3 point = GetComponent<Camera>().WorldToViewportPoint(targetPosition);
        // Moves the camera by the gap between the target and the world point at the viewport
        // centre, taken at the target's depth.
        Vector3 translationVector = targetPosition - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
        Vector3 position = transform.position + translationVector;
        transform.position = position;
    }
}
