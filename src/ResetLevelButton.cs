using UnityEngine;

/// <summary>
/// One of the box's two choices. Its parent must carry ResetLevel, and its label text decides
/// whether saved progress is dropped.
/// </summary>
public class ResetLevelButton : MonoBehaviour {

	// Parent to reset.
	private GameObject Box;

	// Pressed state.
	public bool Pressed;

	// Colors.
	public Color PressedColor;
	public Color Color;

	// Renderers.
	private SpriteRenderer Background;
	private SpriteRenderer Border;
	private MeshRenderer Text;

	/// <summary>
	/// The references are cached in Awake so the parent's Start can call SetVisibility on this
	/// button safely.
	/// </summary>
	void Awake() {

		// Get parent reference.
		Box = transform.parent.gameObject;

		// Set colors.
		Color = ApplicationModel.TileColor;
		PressedColor = ApplicationModel.BorderDarkColor;

		// Get renderers.
		Background = transform.Find("Background").GetComponent<SpriteRenderer>();
		Background.color = Color;
		Border     = transform.Find("Border").GetComponent<SpriteRenderer>();
		Border.color = ApplicationModel.BorderColor;
		Text       = transform.Find("Text").GetComponent<MeshRenderer>();

		// Set text sorting order.
		Text.sortingOrder = 6; 

	}

	public void SetVisibility(bool visible) {

		// Set renderer visibility based on state.
		Background.enabled = visible;
		Text.enabled       = visible;
		Border.enabled     = visible;

		// Set collider based on state.
		GetComponent<Collider2D>().enabled = visible;

	}
	
	/// <summary>
	/// The color is reapplied every frame, so changing Pressed from outside is enough to show the
	/// press.
	/// </summary>
	void Update() {

		// Set sprite color based on pressed state.
		Background.color = Pressed ? PressedColor : Color;

	}

	/// <summary>
	/// The label must read exactly "RESTART" to clear the saved entry. Any other label reloads the
	/// puzzle with its cached progress.
	/// </summary>
	public void Submit() {

		// Hide box.
		Box.GetComponent<ResetLevel>().SetVisibility(false);

		// Remove cache entry if restarting.
		if (transform.Find("Text").GetComponent<TextMesh>().text == "RESTART") {
			// Only the entry keyed by the current level ID is removed. Other puzzles keep their
			// saves.
			PlayerPrefs.DeleteKey(ApplicationModel.LevelID);
		}

		// Load the puzzle.
		Application.LoadLevel("level1");

	}
	
}
