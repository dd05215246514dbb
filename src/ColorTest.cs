/*
 * Runs a colour picker. Start caches the picker's child renderers, paints six palette swatches
 * from ApplicationModel's current theme and keeps this object's sprite texture for sampling.
 * UpdateColor then reads one pixel from that texture and derives text, border, main and background
 * shades from it. It pushes them to the swatches, the camera background, the title label and the
 * OK button, then asks Options to show its button. Start must run before UpdateColor, and the
 * public colour fields keep the last derived theme for other components such as Checkbox.Set to
 * read.
 */
using UnityEngine;

public class ColorTest : MonoBehaviour
{
	/// <summary>
	/// Public references that Start overwrites with the children it finds by name.
	/// </summary>
	public SpriteRenderer 	SelectedColor;
	public SpriteRenderer 	Border;
	public GameObject Label;
	
	private SpriteRenderer	Color1;
	private SpriteRenderer	Color2;
	private SpriteRenderer	Color3;
	private SpriteRenderer	Color4;
	private SpriteRenderer	Color5;
	private SpriteRenderer	Color6;
	
	private SpriteRenderer	Palette;
	
	/// <summary>
	/// UpdateColor fills these from the sampled pixel; only Hue is used here, to choose the sixth
	/// swatch.
	/// </summary>
	public float Hue = 0;
	public float Saturation = 0;
	public float Luminosity = 0;
	
	public Color 	BackgroundColor;
	public Color	MainColor;
	public Color	TextColor;
	public Color	BorderLightColor;
	public Color	BorderDarkColor;
	
	/// <summary>
	/// Sampled with GetPixel, so the texture must be marked readable in its import settings.
	/// </summary>
	Texture2D pickerTexture;
	
	private SpriteRenderer	Sprite;
	
	void Start()
	{
		SelectedColor = transform.Find("SelectedColor").GetComponent<SpriteRenderer>();
		Border = transform.Find("OKButton").transform.Find("Border").GetComponent<SpriteRenderer>();
		
		Label = transform.Find("LabelColored").gameObject;
		
		Label.transform.Find("Background").GetComponent<SpriteRenderer>().color = ApplicationModel.TileColor;
		Label.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderColor;
		Label.transform.Find("BorderDark").GetComponent<SpriteRenderer>().color = ApplicationModel.BorderDarkColor;
		// Sorting order -1 makes the six outline copies of each text draw behind meshes left at
		// order 0.
		Label.transform.Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().sortingOrder = -1;
		Label.transform.Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().sortingOrder = -1;
		Label.transform.Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().sortingOrder = -1;
		Label.transform.Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().sortingOrder = -1;
		Label.transform.Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().sortingOrder = -1;
		Label.transform.Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().sortingOrder = -1;
		
		transform.Find("OKButton").Find("Text").transform.Find("Border1").GetComponent<MeshRenderer>().sortingOrder = -1;
		transform.Find("OKButton").Find("Text").transform.Find("Border2").GetComponent<MeshRenderer>().sortingOrder = -1;
		transform.Find("OKButton").Find("Text").transform.Find("Border3").GetComponent<MeshRenderer>().sortingOrder = -1;
		transform.Find("OKButton").Find("Text").transform.Find("Border4").GetComponent<MeshRenderer>().sortingOrder = -1;
		transform.Find("OKButton").Find("Text").transform.Find("Border5").GetComponent<MeshRenderer>().sortingOrder = -1;
		transform.Find("OKButton").Find("Text").transform.Find("Border6").GetComponent<MeshRenderer>().sortingOrder = -1;
		
		// Palette is looked up by global name, so an active object named Palette must exist in the
		// scene.
		Color1 = GameObject.Find ("Palette").transform.Find("Color1").GetComponent<SpriteRenderer>();
		Color2 = GameObject.Find ("Palette").transform.Find("Color2").GetComponent<SpriteRenderer>();
		Color3 = GameObject.Find ("Palette").transform.Find("Color3").GetComponent<SpriteRenderer>();
		Color4 = GameObject.Find ("Palette").transform.Find("Color4").GetComponent<SpriteRenderer>();
		Color5 = GameObject.Find ("Palette").transform.Find("Color5").GetComponent<SpriteRenderer>();
		Color6 = GameObject.Find ("Palette").transform.Find("Color6").GetComponent<SpriteRenderer>();
		
		// Swatch order is text, dark border, tile, border, background, highlight; UpdateColor
		// refills them in the same order.
		Color1.color = ApplicationModel.TextColor;
		Color2.color = ApplicationModel.BorderDarkColor;
		Color3.color = ApplicationModel.TileColor;
		Color4.color = ApplicationModel.BorderColor;
		Color5.color = ApplicationModel.BackgroundColor;
		Color6.color = ApplicationModel.HighlightColor;
		
		Palette = GameObject.Find ("Palette").GetComponent<SpriteRenderer>();
		Palette.color = ApplicationModel.BorderColor;
		
		Sprite = GetComponent<SpriteRenderer>();
		
		pickerTexture = GetComponent<SpriteRenderer>().sprite.texture;
	}
	
	/// <summary>
	/// position is in the sprite's units and is scaled by 100 into pixel coordinates, so (1.28,
	/// 0.5) reads pixel (128, 50). The cast truncates toward zero, and out-of-range pixels follow
	/// the texture's wrap mode.
	/// </summary>
	public void UpdateColor(Vector2 position)
	{
		Vector3 mouse = position;
		mouse.x *= 100;
		mouse.y *= 100;
		
		SelectedColor.color = pickerTexture.GetPixel((int)mouse.x, (int)mouse.y);
		
		// Each shade is a Lerp toward black or white: from pure red (1,0,0), text becomes
		// (0.2,0,0), dark border (0.65,0,0), light border (1,0.45,0.45) and background
		// (1,0.75,0.75).
		TextColor = Color.Lerp(SelectedColor.color, Color.black, 0.8f/*80%*/);
		BorderDarkColor = Color.Lerp(SelectedColor.color, Color.black, 0.35f/*35%*/);
		
		MainColor = SelectedColor.color;
		BorderLightColor = Color.Lerp(SelectedColor.color, Color.white, 0.45f/*45%*/);
		BackgroundColor = Color.Lerp(SelectedColor.color, Color.white, 0.75f/*75%*/);
		
		// Color6 gets no derived shade; the hue check below gives it one of two fixed colours.
		Color1.color = TextColor;
		Color2.color = BorderDarkColor;
		Color3.color = MainColor;
		Color4.color = BorderLightColor;
		Color5.color = BackgroundColor;
		Palette.color = BorderLightColor;
		
		// Overwrites Hue, Saturation and Luminosity on every call through out parameters.
		ApplicationModel.RGB2HSL(SelectedColor.color, out Hue, out Saturation, out Luminosity);
		
		// Both bounds are exclusive, so a hue of exactly 0.38 or 0.75 takes the second colour.
		if (Hue > 0.38f && Hue < 0.75f)
		{
			Color6.color = new Color(0.95686275f,0.95686275f,0.6039216f, 1);
		}
		else
		{
			Color6.color = new Color(0.6039216f, 0.84313726f,0.9647059f, 1);
		}	
		
		// The whole screen background follows the chosen theme at once.
		Camera.main.backgroundColor = BackgroundColor;
		Border.color = BorderLightColor;
		Label.transform.Find("Background").GetComponent<SpriteRenderer>().color = MainColor;
		Label.transform.Find("BorderLight").GetComponent<SpriteRenderer>().color = BorderLightColor;
		Label.transform.Find("BorderDark").GetComponent<SpriteRenderer>().color = BorderDarkColor;
		
		// The OK button's stored Color and PressedColor are updated, and its background sprite is
		// painted directly as well.
		transform.Find("OKButton").GetComponent<OKButton>().PressedColor = BorderLightColor;
		transform.Find("OKButton").GetComponent<OKButton>().transform.Find("Background").GetComponent<SpriteRenderer>().color
			= MainColor;
		transform.Find("OKButton").GetComponent<OKButton>().Color = MainColor;
		
		transform.Find("OKButton").transform.Find("Border").GetComponent<SpriteRenderer>().color = BorderLightColor;
		
		// Outline copies of both the label text and the OK text take the dark border shade.
		Label.transform.Find("Text").transform.Find("Border1").GetComponent<TextMesh>().color = BorderDarkColor;
		Label.transform.Find("Text").transform.Find("Border2").GetComponent<TextMesh>().color = BorderDarkColor;
		Label.transform.Find("Text").transform.Find("Border3").GetComponent<TextMesh>().color = BorderDarkColor;
		Label.transform.Find("Text").transform.Find("Border4").GetComponent<TextMesh>().color = BorderDarkColor;
		Label.transform.Find("Text").transform.Find("Border5").GetComponent<TextMesh>().color = BorderDarkColor;
		Label.transform.Find("Text").transform.Find("Border6").GetComponent<TextMesh>().color = BorderDarkColor;
		
		transform.Find("OKButton").Find("Text").transform.Find("Border1").GetComponent<TextMesh>().color = BorderDarkColor;
		transform.Find("OKButton").Find("Text").transform.Find("Border2").GetComponent<TextMesh>().color = BorderDarkColor;
		transform.Find("OKButton").Find("Text").transform.Find("Border3").GetComponent<TextMesh>().color = BorderDarkColor;
		transform.Find("OKButton").Find("Text").transform.Find("Border4").GetComponent<TextMesh>().color = BorderDarkColor;
		transform.Find("OKButton").Find("Text").transform.Find("Border5").GetComponent<TextMesh>().color = BorderDarkColor;
		transform.Find("OKButton").Find("Text").transform.Find("Border6").GetComponent<TextMesh>().color = BorderDarkColor;
		
		transform.Find("Background").GetComponent<SpriteRenderer>().color = BorderLightColor;
		
		// Each pick ends by making the Options button visible, with Options found again by name on
		// every call.
		GameObject.Find("Options").GetComponent<Options>().SetButtonVisibility(true);
	}
}
