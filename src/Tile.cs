using System;
using UnityEngine;

/// <summary>
/// A grid cell that animates between Empty, Filled and Crossed. It compares its state against the
/// stored solution flag.
/// </summary>
public class Tile : MonoBehaviour {

	// Grid object.
	private GameObject Grid;

	// Grid script.
	private Grid GridScript;
	private Tutorial TutorialScript;

	// Foreground object.
	private GameObject Foreground;
	private SpriteRenderer ForegroundSprite;

	// X foreground object.
	private GameObject X;
	private SpriteRenderer XSprite;

	// Tile size.
	private float Width;
	private float Height;

	// Tweeners.
	private Tweener tweenerWidthGrow;
	private Tweener tweenerHeightGrow;
	private Tweener tweenerWidthShrink;
	private Tweener tweenerHeightShrink;

	// Fill state.
	public bool Fill;

	// State.
	private bool SolvedState;

 	// Possible states.
	public enum TileState {
		Empty,
		Filled,
		Crossed
	}

	// Current tile state.
	public TileState State;

	// Tracks tile state for animation changes.
	public TileState PrevState;

	// Animation states.
	private bool Growing;
	private bool Shrinking;

	/// <summary>
	/// The cell looks for "Grid" first and falls back to "Tutorial". If neither exists, the lookup
	/// throws. Only one of GridScript and TutorialScript is ever set.
	/// </summary>
	void Awake() {

		// Grab grid object.
		Grid = GameObject.Find("Grid");
		if (Grid == null) {
			Grid = GameObject.Find("Tutorial");
			TutorialScript = Grid.GetComponent<Tutorial>();
		} else {
			GridScript = Grid.GetComponent<Grid>();
		}

		// Get foreground object.
		Foreground = transform.Find("Foreground").gameObject;

		// Clone x object.
		X = Instantiate(Resources.Load("x")) as GameObject;
		XSprite = X.GetComponent<SpriteRenderer>();
		XSprite.sortingOrder = 1; 

		// Get foreground attributes.
		ForegroundSprite = Foreground.GetComponent<SpriteRenderer>();
		ForegroundSprite.color = ApplicationModel.TileColor;
		// The full size is read from the prefab scale before it is zeroed, and the tweeners grow
		// back to this size.
		Width = Foreground.transform.localScale.x;
		Height = Foreground.transform.localScale.y;

		// Set default static state.
		State = TileState.Empty;
		Foreground.transform.localScale = new Vector3(0, 0, 0);
		ForegroundSprite.enabled = false;

		// Create tweeners.
		tweenerWidthGrow = new Tweener(0, Width, TimeSpan.FromSeconds(0.1f), Exponential.EaseOut);
		tweenerHeightGrow = new Tweener(0, Height, TimeSpan.FromSeconds(0.1f), Exponential.EaseOut);
		tweenerWidthShrink = new Tweener(Width, 0, TimeSpan.FromSeconds(0.1f), Exponential.EaseIn);
		tweenerHeightShrink = new Tweener(Height, 0, TimeSpan.FromSeconds(0.1f), Exponential.EaseIn);

		// Reset tweeners.
		ResetTweeners();

		// Hide X.
		XSprite.enabled = false;

	}

	void Start() {
	}

	public void Hide() {
	
		// Hide foreground.
		ForegroundSprite.enabled = false;
		XSprite.enabled = false;

	}

	public void Show() {

		// Show foreground only when filled; an empty or crossed cell may hold it at full scale.
		ForegroundSprite.enabled = State == TileState.Filled;

		// Show X if needed.
		if (State == TileState.Crossed) {
			XSprite.enabled = true;
		}

	}

	public void DestroyCross() {
		// Destroy X.
		Destroy(X);
	}

	/// <summary>
	/// This translates relative to the current spot rather than placing absolutely. Calling it
	/// twice moves the cell twice.
	/// </summary>
	public void SetPosition(Vector2 position) {

		// Reposition.
		X.transform.Translate(position);
		transform.Translate(position);

		// Reset tweeners.
		ResetTweeners();

	}

	/// <summary>
	/// Reset followed by Stop leaves every tweener at its start, ready for Start.
	/// </summary>
	private void ResetTweeners() {

		// Reset tweeners.
		tweenerWidthGrow.Reset(0, Width, TimeSpan.FromSeconds(0.1f), Exponential.EaseOut);
		tweenerWidthGrow.Stop();
		tweenerHeightGrow.Reset(0, Height, TimeSpan.FromSeconds(0.1f), Exponential.EaseOut);
		tweenerHeightGrow.Stop();
		tweenerWidthShrink.Reset(Width, 0, TimeSpan.FromSeconds(0.1f), Exponential.EaseIn);
		tweenerWidthShrink.Stop();
		tweenerHeightShrink.Reset(Height, 0, TimeSpan.FromSeconds(0.1f), Exponential.EaseIn);
		tweenerHeightShrink.Stop();

	}

	/// <summary>
	/// Transitions are detected by comparing with last frame's state. A change that is reverted
	/// within one frame is never seen.
	/// </summary>
	void Update() {

		// Set fill state.
		Fill = true;

		// Switch states and check transition.
		if (PrevState != State) {

			// Filled position.
			if (State == TileState.Filled) {

				// Only do if not already tweening.
				if (tweenerWidthGrow.Running == false) {

					// Start tweeners.
					ResetTweeners();
					tweenerWidthGrow.Start();
					tweenerHeightGrow.Start();

					// Update tweening.
					Shrinking = false;
					Growing = true;

					// Show sprite.
					ForegroundSprite.enabled = true;
					XSprite.enabled = false;

				}
			
			// Empty position.
			} else if (State == TileState.Empty) {

				// Only do if not already tweening.
				if (tweenerWidthShrink.Running == false) { 

					// Start tweeners.
					ResetTweeners();
					tweenerWidthShrink.Start();
					tweenerHeightShrink.Start();

					// Update tweening.
					Growing = false;
					Shrinking = true;

					// XSprite off.
					XSprite.enabled = false;

				}

			} else if (State == TileState.Crossed) {
		
				// Reset tweeners.
				ResetTweeners();

				// Make it 100% scale.
				if (PrevState != State) {

					// Snap rectangle to filled state.
					Foreground.transform.localScale = new Vector3(Width, Height, 0);

					// Hide rectangle.
					ForegroundSprite.enabled = false;

					// Turn on XSprite rendering.
					XSprite.enabled = true;

				}

			}

		}

		// Do tweening if needed.
		if (Growing) {

			// Update tweener.
			tweenerWidthGrow.Update();
			tweenerHeightGrow.Update();

			// Update the foreground.
			Foreground.transform.localScale = new Vector3(tweenerWidthGrow.Position, tweenerHeightGrow.Position, 0);
		
			// If done growing, clear flag.
			if (tweenerWidthGrow.Done == true) {
				Growing = false;
			}

		} 

		// Do tweening if needed.
		if (Shrinking) {

			// Update tweener.
			tweenerWidthShrink.Update();
			tweenerHeightShrink.Update();

			// Update the foreground.
			Foreground.transform.localScale = new Vector3(tweenerWidthShrink.Position, tweenerHeightShrink.Position, 0);

			// If shrunk past a threshold, hide the foreground.
			if (tweenerWidthShrink.Position <= 0) {

				// Snap rectangle to filled state.
				Foreground.transform.localScale = new Vector3(Width, Height, 0);

				// Hide foreground.
				ForegroundSprite.enabled = false;

			}

			// If done shrinking, clear flag.
			if (tweenerWidthShrink.Done == true) {
				Shrinking = false;
			}

		} 

		// Record state for detection in next run.
		PrevState = State;

	}

	public void SetSolvedState(bool state) {

		// Set state.
		SolvedState = state;
	
	}

	/// <summary>
	/// A cell matches when it is filled and the solution wants it filled, or when it is not filled
	/// and the solution wants it empty. Empty and Crossed count the same.
	/// </summary>
	public bool IsSolvedState() {

		// True if marked as solved and it's filled in.
		if (SolvedState == true && State == TileState.Filled) {
			return true;
		}

		// True if not marked solved and it's empty or X'ed out.
		if (SolvedState == false) {
			if (State == TileState.Crossed || State == TileState.Empty) {
				return true;
			}
		}

		// Default to false.
		return false;

	}

	public bool GetSolvedState() {
		return SolvedState;
	}

}
