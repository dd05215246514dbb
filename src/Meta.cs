using UnityEngine;

/// <summary>
/// Clue number beside the board; its label turns grey only when Completed changes, not every frame.
/// </summary>
public class Meta : MonoBehaviour
{
    public bool Completed;
    public bool Row;
    public int Value;
    public bool GrayedOut;

    bool PrevCompleted;

    public void Start()
    {
        transform.Find("Value").GetComponent<TextMesh>().text = Value.ToString();

        transform.Find("Value").GetComponent<TextMesh>().color = ApplicationModel.TextColor;
    }

    void Update()
    {
        if (PrevCompleted != Completed)
        {
            if (Completed)
            {
                // Lerp with t = 1 returns the grey itself, so TextColor has no effect here.
                transform.Find("Value").GetComponent<TextMesh>().color = Color.Lerp(ApplicationModel.TextColor, new Color(0.7647059f, 0.7647059f, 0.7647059f, 1.0f), 1.0f);
            }
            else
                transform.Find("Value").GetComponent<TextMesh>().color = ApplicationModel.TextColor;
        }

        // Kept so the colour is only rewritten on the frame Completed changes.
        PrevCompleted = Completed;
    }
}
