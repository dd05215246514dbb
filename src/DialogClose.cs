/*
 * Closes a dialog. Start treats the parent as the dialog box and colours itself from
 * ApplicationModel, and Update switches the background between Color and PressedColor by Pressed.
 * Submit, only while Visible, shows Options and destroys the box.
 */
using UnityEngine;

public class DialogClose : MonoBehaviour
{
	public bool Visible = false;
	GameObject Box;
	GameObject Options;
	public bool Pressed = false;
	SpriteRenderer sprite;
	
	public Color PressedColor;
	public Color Color;
	
	void Start()
	{
		Box = transform.parent.gameObject;
		Options = GameObject.Find("Options");
		
		Color = ApplicationModel.TileColor;
		PressedColor = ApplicationModel.BorderDarkColor;
		
		sprite = gameObject.transform.Find("Background").GetComponent<SpriteRenderer>();
		
		sprite.color = Color;
		transform.Find("Border").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
	}
	
	void Update()
	{
		if (Pressed)
		{
			sprite.color = PressedColor;
		}
		else
		{
			sprite.color = Color;
		}
	}
	
	public void Submit()
	{
		if (Visible)
		{
			Options.GetComponent<Options>().SetVisibility(true);
			Destroy(Box);
			// Clearing Visible keeps a second Submit, made before the deferred Destroy takes
			// effect, from acting again.
			Visible = false;
		}
	}
}
