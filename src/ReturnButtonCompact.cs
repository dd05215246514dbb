/*
 * Same back-button behaviour in a smaller form: Start sets the background and border colours,
 * Update repaints the background from the public Pressed flag each frame, and Submit loads the
 * previous scene by name.
 */
using UnityEngine;

public class ReturnButtonCompact : MonoBehaviour {

	// Renderers.
	private SpriteRenderer Background;
	private SpriteRenderer Border;
	
	// Colors.
	private Color PressedColor;
	private Color Color;

	// Pressed state.
	public bool Pressed;

	void Start() {

		// Set colors.
		Color = ApplicationModel.TileColor;
		PressedColor = ApplicationModel.BorderDarkColor;

		// Get renderers.
		Background = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
		Border     = gameObject.transform.Find("Border").GetComponent<SpriteRenderer>();
	
		// Set color.
		Background.color = Color;
		Border.color = ApplicationModel.BorderColor;

	}
	
	void Update() {

		// Set sprite color based on pressed state.
		Background.color = Pressed ? PressedColor : Color;

	}

	/// <summary>
	/// Tutorial has no branch here, so Submit from that scene or any unlisted one loads nothing.
	/// </summary>
	public void Submit() {

		// Go to corresponding level.
		if (Application.loadedLevelName == "LevelSelect") {
			Application.LoadLevel("DifficultySelect");
		} else if (Application.loadedLevelName == "DifficultySelect") { 
			Application.LoadLevel("MainMenu");
		} else if (Application.loadedLevelName == "About") {
			Application.LoadLevel("MainMenu");
		} else if (Application.loadedLevelName == "level1") {
			Application.LoadLevel("LevelSelect");
		}

	}
	
}
