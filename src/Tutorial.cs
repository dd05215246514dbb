using UnityEngine;
using System;

/// <summary>
/// Tutorial scene: one row of tiles from ApplicationModel.TutorialData, played with the puzzle's
/// rules. Nothing is saved, and solving it leads to the difficulty select.
/// </summary>
public class Tutorial : Grid
{
    protected override void Start()
    {
        base.Start();

        // One line of instructions in the row under the board that the camera keeps for it.
        Transform instructions = transform.Find("Instructions");
        instructions.GetComponent<TextMesh>().text = "TAP A TILE TO FILL IT, OR SWIPE ALONG THE ROW";
        instructions.GetComponent<TextMesh>().color = ApplicationModel.TextColor;
        instructions.position = new Vector2((Width - 1) * 0.32f / 2, -Height * 0.32f);

        Camera.main.GetComponent<CameraZoomTutorial>().SetPosition();
    }

    /// <summary>
    /// "id,cell,cell,..." laid as one row.
    /// </summary>
    protected override int[,] LoadData()
    {
        string[] cells = ApplicationModel.TutorialData.Substring(ApplicationModel.TutorialData.IndexOf(',') + 1).Split(',');
        int[,] data = new int[1, cells.Length];
        for (int i = 0; i < cells.Length; i++)
        {
            data[0, i] = Convert.ToInt32(cells[i]);
        }
        return data;
    }

    protected override void LoadProgress()
    {
    }

    protected override void SaveProgress()
    {
    }

    protected override void Solved()
    {
        Application.LoadLevel("DifficultySelect");
    }

    protected override void SetBackPressed(bool pressed)
    {
        BackButton.GetComponent<ReturnButton>().Pressed = pressed;
    }

    protected override void GoBack()
    {
        BackButton.GetComponent<ReturnButton>().Submit();
    }
}
