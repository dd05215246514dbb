/*
 * Fits the main orthographic camera to the tutorial board. The board's cells plus TallestMeta and
 * WidestMeta become pixels at 32 per cell and are padded into a 420-wide frame. That frame sets
 * the orthographic size, and the camera is then shifted so the frame's centre sits at the viewport
 * centre.
 */
using UnityEngine;

public class CameraZoomTutorial : MonoBehaviour
{
	public Transform Tutorial;
	public void SetPosition()
	{
		float height = (Tutorial.GetComponent<Tutorial>().Height + Tutorial.GetComponent<Tutorial>().TallestMeta) * 32;
		float width = (Tutorial.GetComponent<Tutorial>().Width + Tutorial.GetComponent<Tutorial>().WidestMeta) * 32;
		
		float bottomMargin = 0;
		float sideMargin = 0;
		
		if (height < 500)
		{
			bottomMargin = 100;
			height = 500;
		}
		else
		{
			height += 64;//32 for swipe instructions + 32 for appearance of the table
			bottomMargin = 100;
		}
		
		// Centres the board horizontally in the 420-pixel frame; for example, a width of 320 gives
		// (420 - 320) / 2 = 50.
		sideMargin = 420 - width;
		sideMargin /= 2;
		
		width = 420;//fix horizontal magin
		
		float cameraWidth = Screen.width / width;
		float cameraHeight = Screen.height / height;
		float cameraRatio = cameraWidth / cameraHeight;
		
		float newSize = height / 2/* "/ 2" - Camera.size determined from side of screen to center, not from side to side */ / 100;
		
		// A screen that is relatively narrower than the frame gets a larger size, so all 420
		// pixels still fit across.
		if (cameraWidth < cameraHeight)
		{
			newSize /= cameraRatio;
		}
		
		Camera.main.orthographicSize = newSize;
		
		Vector2 target = Tutorial.GetComponent<Tutorial>().TopLeftMost;
		
		target.x -= sideMargin / 100;
		target.y += bottomMargin / 100;
		
		Vector3 delta = new Vector3(target.x + width / 32 / 2 * 0.32f - 0.16f, target.y - (height / 32 / 2  * 0.32f + 0.16f - 0.32f),0);
		Vector3 destination = GetComponent<Camera>().WorldToViewportPoint(delta);
		// This is the world gap between the target and the viewport centre at the target's depth;
		// adding it moves the camera onto the target.
		Vector3 offset =  delta - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, destination.z));
		Vector3 newPosition = transform.position + offset;
		transform.position = newPosition;
	}
}
