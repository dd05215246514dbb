using UnityEngine;

/// <summary>
/// Confirmation box with two buttons. It starts hidden, and each button's Submit hides it again
/// before loading the puzzle scene.
/// </summary>
public class ResetLevel : MonoBehaviour {

	// Containing visibility state.
	public bool Visible;

	// Access to its buttons.
	private ResetLevelButton YesButton;
	private ResetLevelButton NoButton;

	// Its renderes.
	private SpriteRenderer Background;
	private SpriteRenderer Overlay;
	private SpriteRenderer Border;
	private MeshRenderer Text;

	/// <summary>
	/// This runs in Start, so the buttons' Awake has already cached their renderers before
	/// SetVisibility(false) reaches them.
	/// </summary>
	void Start() {

		// Set text sorting order.
		transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 6; 

		// Get sprite renderers.
		Background = transform.Find("Background").GetComponent<SpriteRenderer>();
		Overlay    = transform.Find("Overlay").GetComponent<SpriteRenderer>();
		Border     = transform.Find("Border").GetComponent<SpriteRenderer>();
		Text       = transform.Find("Text").GetComponent<MeshRenderer>();

		// Set colors.
		Background.color = ApplicationModel.BackgroundColor;
		Border.color     = ApplicationModel.BorderColor;
		transform.Find("Text").GetComponent<TextMesh>().color = ApplicationModel.TextColor;

		// Get button references.
		YesButton = transform.Find("YesButton").GetComponent<ResetLevelButton>();
		NoButton  = transform.Find("NoButton").GetComponent<ResetLevelButton>();

		// Hide it.
		SetVisibility(false);

	}

	/// <summary>
	/// Overlay's color is never set here. Only its enabled flag follows the visibility state.
	/// </summary>
	public void SetVisibility(bool visible) {

		// Set visibility state.
		Visible = visible;

		// Set renderer visibility based on the state.
		Background.enabled = visible;
		Overlay.enabled    = visible;
		Border.enabled     = visible;
		Text.enabled       = visible;

		// Set visibility of child buttons.
		YesButton.SetVisibility(visible);
		// The buttons also switch off their colliders, so a hidden box cannot receive presses.
		NoButton.SetVisibility(visible);

	}
	
}
