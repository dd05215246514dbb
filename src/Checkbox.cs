/*
 * A tick box built from Check, Label and Border children that Awake finds by name. Checked holds
 * the state, and every setter re-syncs the Check sprite's visibility to it, while Set(ColorTest)
 * also recolours all three from a picker's derived colours.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour
{
	public bool Checked = false;
	private GameObject	Check;
	private GameObject	Label;
	private GameObject	Border;
	
	/// <summary>
	/// Throws if any named child is missing, since Find then returns null and .gameObject is read
	/// from it.
	/// </summary>
	private void Awake()
	{
		Check = transform.Find("Check").gameObject;
		Label = transform.Find("Label").gameObject;
		Border = transform.Find("Border").gameObject;

		Check.GetComponent<SpriteRenderer>().color = ApplicationModel.BorderDarkColor;
		Label.GetComponent<TextMesh>().color = ApplicationModel.BorderDarkColor;
		Border.GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
	}
	public void Set(ColorTest color)
	{
		Check.GetComponent<SpriteRenderer>().color = color.BorderDarkColor;
		Label.GetComponent<TextMesh>().color = color.BorderDarkColor;
		Border.GetComponent<SpriteRenderer>().color = color.BorderLightColor;
		Check.GetComponent<SpriteRenderer>().enabled = Checked;
	}
	public void Set(bool chk)
	{
		Checked = chk;
		Check.GetComponent<SpriteRenderer>().enabled = Checked;
	}
	
	public void Toggle()
	{
		Checked = !Checked;
		Check.GetComponent<SpriteRenderer>().enabled = Checked;
	}
}
