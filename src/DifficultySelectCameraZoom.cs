/*
 * Fits the camera to the DifficultySelect group. It sets the orthographic size from the group's
 * Height and Width, then moves the camera so the view centre lands on the group's centre.
 */
using UnityEngine;

public class DifficultySelectCameraZoom: MonoBehaviour {

    public Transform DifficultySelect;

    public void SetPosition()
    {
        
        // One unit is added to each side, and dividing by 100 converts to world units.
        float groupHeight = this.DifficultySelect.GetComponent<DifficultySelect>().Height + 1f;
        float groupWidth = this.DifficultySelect.GetComponent<DifficultySelect>().Width + 1f;

        float screenWidthUnits = Screen.width / groupWidth;
        float screenHeightUnits = Screen.height / groupHeight;
        float aspectH = screenWidthUnits / screenHeightUnits;
        float cameraSize = groupHeight / 2f / 100f;
        // Example: a 1080x1920 screen with groupWidth 600 and groupHeight 800 gives 1.8 and 2.4,
        // so aspectH is 0.75. The size of 4 then grows to 5.33, so the width fits.
        if (screenWidthUnits < screenHeightUnits) {
            cameraSize = cameraSize / aspectH;
        }

        Camera.main.orthographicSize = cameraSize;

        Vector2 distance = this.DifficultySelect.GetComponent<DifficultySelect>().TopLeftMost;

        Vector3 groupPosition = new Vector3(distance.x + groupWidth / 2f / 100f - 0.035f, distance.y - groupHeight / 2f / 100f, 0);
        Vector3 groupViewportPosition = GetComponent<Camera>().WorldToViewportPoint(groupPosition);
        Vector3 diff = groupPosition - GetComponent<Camera>().ViewportToWorldPoint (new Vector3(0.5f, 0.5f, groupViewportPosition.z));

        Vector3 newPos = this.transform.position + diff;

        this.transform.position = newPos;
    }
    
}
