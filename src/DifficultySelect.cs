/*
 * Runs the difficulty select screen. Start resets the selected page and spawns a title label, a
 * tutorial button, three grid-size buttons labelled with solved-puzzle counts and a back button.
 * It then sets the frame fields and positions the camera. Update polls the mouse each frame: it
 * clears every Pressed flag, and a press or hold raycasts at the pointer and marks the hit button
 * pressed. A release raycasts at the last held position and submits that button, after its click
 * sound when sounds are on. Escape loads the MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DifficultySelect : MonoBehaviour
{
	/// <summary>
	/// Components are in the order they are attached: index 0 is the difficulty buttons' sound and
	/// index 1 the back button's, so at least two are needed.
	/// </summary>
	AudioSource[] AudioSources;
	GameObject LabelColored;
	
	DifficultySelectButton VeryEasyButton;
	DifficultySelectButton EasyButton;
	DifficultySelectButton ModerateButton;
	DifficultySelectButton TutorialButton;
	
	ReturnButton BackButton;
	
	/// <summary>
	/// Frame values written in Start just before the camera's SetPosition call.
	/// </summary>
	public Vector2 TopLeftMost;
	public float Width;
	public float Height;
	
	bool Touched = false;
	/// <summary>
	/// World point last seen under the pointer while the button was down; the release branch
	/// raycasts here rather than at the release position.
	/// </summary>
	Vector2 TouchPosition;
	
	void Start()
	{
		AudioSources = GetComponents<AudioSource>();
		
		ApplicationModel.HideAllLevels();
		
		ApplicationModel.SelectedPage = 0;//so that when we go back to main menu it loads the right page!
		
		Camera.main.backgroundColor = ApplicationModel.BackgroundColor;
		
		LabelColored = Instantiate(Resources.Load("LabelColored")) as GameObject;
		
		// The same caption goes to the text and its six outline copies so the outline matches the
		// letters.
		LabelColored.transform.Find("Text").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().text = "DIFFICULTY SELECT";
		
		LabelColored.transform.localScale = new Vector2(3, 3);
		
		// Draws the main text at order 1, above meshes left at order 0.
		LabelColored.transform.Find("Text").GetComponent<MeshRenderer>().sortingOrder = 1;
		
		LabelColored.transform.position = new Vector2(-1.65f, 3.48f);
		
		LabelColored.transform.Find("Background").GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
		LabelColored.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
		LabelColored.transform.Find("BorderDark").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border1").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border2").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border3").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border4").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border5").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		LabelColored.transform.Find("Text").Find("Border6").GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		
		
		TopLeftMost = new Vector2(-4,4);
		Width = 800;
		Height = 1421;
		
		// All four buttons come from one prefab and differ only in the arguments later passed to
		// Set.
		TutorialButton = (Instantiate(Resources.Load("DifficultySelectButton")) as GameObject)
				.GetComponent<DifficultySelectButton>(); 
		VeryEasyButton = (Instantiate(Resources.Load("DifficultySelectButton")) as GameObject)
				.GetComponent<DifficultySelectButton>(); 
		EasyButton = (Instantiate(Resources.Load("DifficultySelectButton")) as GameObject)
				.GetComponent<DifficultySelectButton>(); 
		ModerateButton = (Instantiate(Resources.Load("DifficultySelectButton")) as GameObject)
				.GetComponent<DifficultySelectButton>(); 

		BackButton = (Instantiate(Resources.Load("BackButton")) as GameObject)
				.GetComponent<ReturnButton>(); 
		
		// The tutorial button alone gets an empty second string and a non-zero last vector.
		TutorialButton.Set(new Vector2(1.2f,1.2f), new Vector2(0,1.67f), "TUTORIAL", string.Empty, DifficultyType.Tutorial, new Vector3(0,-0.2f,0));
		
		// Builds text such as "3 / 20 PUZZLES SOLVED". The 5 x 5 button shows the Easy counters,
		// the 10 x 10 button the Moderate counters and the 15 x 15 button the Hard counters.
		string label = ApplicationModel.EasyLevelsCompleted.ToString() 
			+ " / " 
			+ ApplicationModel.EasyLevelsCount.ToString()
			+ " PUZZLES SOLVED";
			
		VeryEasyButton.Set(new Vector2(1.6f,1.6f), new Vector2(0,-0.6f), "5 x 5", label,
			DifficultyType.VeryEasy, Vector3.zero);
 
		label = ApplicationModel.ModerateLevelsCompleted.ToString()
					+ " / " 
					+ ApplicationModel.ModerateLevelsCount.ToString()
					+ " PUZZLES SOLVED";
			
		EasyButton.Set(new Vector2(1.6f,1.6f), new Vector2(0,-3.1f), "10 x 10", label,
			DifficultyType.Easy, Vector3.zero);
				
		label = ApplicationModel.HardLevelsCompleted.ToString()
					+ " / " 
					+ ApplicationModel.HardLevelsCount.ToString()
					+ " PUZZLES SOLVED";
			
		ModerateButton.Set(new Vector2(1.6f,1.6f), new Vector2(0,-5.6f), "15 x 15", label,
			DifficultyType.Moderate, Vector3.zero);
		
		BackButton.transform.position = new Vector2(0, -9.2f);
		
		// Runs last so every button is already placed when the camera is framed.
		Camera.main.GetComponent<DifficultySelectCameraZoom>().SetPosition();
	}
	/// <summary>
	/// Waits the clip's full length before calling Submit, so the click is heard before the button
	/// acts.
	/// </summary>
	IEnumerator PlaySound(AudioSource source, DifficultySelectButton button)
	{
		source.Play();
		yield return new WaitForSeconds(source.clip.length);
		button.Submit();
	}
	IEnumerator PlaySound(AudioSource source, ReturnButton button)
	{
		source.Play();
		yield return new WaitForSeconds(source.clip.length);
		button.Submit();
	}
	
	void Update()
	{		
		// Flags are cleared every frame and set again below only while the pointer is over a
		// button, so the pressed look drops as soon as the pointer slides off or lifts.
		VeryEasyButton.Pressed = false;
		EasyButton.Pressed = false;
		ModerateButton.Pressed = false;
		TutorialButton.Pressed = false;
		
		BackButton.Pressed = false;
		
		if (Input.GetMouseButtonDown(0))
		{
			Touched = true;
			TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
			RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
			
			// A difficulty button is taken from the hit collider, while any hit tagged
			// ReturnButton marks the single BackButton field.
			if (hit.collider != null && hit.collider.tag == "DifficultySelectButton")
			{
				DifficultySelectButton btn = hit.collider.gameObject.GetComponent<DifficultySelectButton>();
				btn.Pressed = true;
			}
			else if (hit.collider != null && hit.collider.tag == "ReturnButton")
			{
				BackButton.Pressed = true;
			}
		}
		else if (Input.GetMouseButton(0))
		{
			TouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
			RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
			
			if (hit.collider != null && hit.collider.tag == "DifficultySelectButton")
			{
				DifficultySelectButton btn = hit.collider.gameObject.GetComponent<DifficultySelectButton>();
				btn.Pressed = true;
			}
			else if (hit.collider != null && hit.collider.tag == "ReturnButton")
			{
				BackButton.Pressed = true;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			Touched = false;
			
			// A press and release within one frame only runs the press branch above, so that click
			// never reaches Submit.
			RaycastHit2D hit = Physics2D.Raycast(TouchPosition, Vector2.zero);
			
			if (hit.collider != null && hit.collider.tag == "DifficultySelectButton")
			{
				DifficultySelectButton btn = hit.collider.gameObject.GetComponent<DifficultySelectButton>();
				
				// With sounds on, Submit is delayed by the click's length; otherwise it runs at
				// once.
				if (ApplicationModel.SoundsOn)
				{
					StartCoroutine(PlaySound(AudioSources[0], btn));
				}
				else
				{
					btn.Submit();
				}
			}
			else if (hit.collider != null && hit.collider.tag == "ReturnButton")
			{
				if (ApplicationModel.SoundsOn)
				{
					StartCoroutine(PlaySound(AudioSources[1], BackButton));
				}
				else
				{
					BackButton.Submit();
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Checked only in frames where none of the mouse branches ran.
			Application.LoadLevel("MainMenu");
		}
	}
}
