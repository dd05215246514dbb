/*
 * Draws a back button whose background follows a public Pressed flag and, on Submit, loads the
 * scene one step back from the current one. Awake colours the white label and six dark copies
 * behind it, Update repaints the background every frame, and Submit picks the target scene by
 * comparing the loaded scene's name.
 */
using UnityEngine;

public class ReturnButton : MonoBehaviour {

	// Renderers.
	private SpriteRenderer Background;
	private SpriteRenderer Border;
	
	// Colors.
	private Color PressedColor;
	private Color Color;

	// Pressed state.
	public bool Pressed;

	void Awake() {

		// Set text colors.
		transform.Find("Text").GetComponent<TextMesh>().color = Color.white;
		// The label draws at order 2 and its six Border copies at order 1, so the dark copies sit
		// behind the white text as an outline.
		transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 2;
		transform.Find("Text").Find("Border1").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border2").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border3").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border4").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border5").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border6").GetComponent<MeshRenderer>().sortingOrder = 1;
		transform.Find("Text").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		transform.Find("Text").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		transform.Find("Text").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		transform.Find("Text").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		transform.Find("Text").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		transform.Find("Text").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;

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
	
	/// <summary>
	/// The background is rewritten every frame, so its colour always matches the current Pressed
	/// value rather than one set once.
	/// </summary>
	void Update() {

		// Set sprite color based on pressed state.
		Background.color = Pressed ? PressedColor : Color;

	}

	/// <summary>
	/// A scene not named below leaves the current scene loaded; DifficultySelect and About both go
	/// back to MainMenu, and Tutorial returns to DifficultySelect.
	/// </summary>
	public void Submit() {

		// Restore color.
		Background.color = Color;

		// Go to corresponding level.
		if (Application.loadedLevelName == "LevelSelect") {
			Application.LoadLevel("DifficultySelect");
		} else if (Application.loadedLevelName == "DifficultySelect") { 
			Application.LoadLevel("MainMenu");
		} else if (Application.loadedLevelName == "About") {
			Application.LoadLevel("MainMenu");
		} else if (Application.loadedLevelName == "level1") {
			Application.LoadLevel("LevelSelect");
		} else if (Application.loadedLevelName == "Tutorial") {
			Application.LoadLevel("DifficultySelect");
		}

	}
	
}
