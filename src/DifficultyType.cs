/// <summary>
/// Board size chosen on the difficulty select. The 5 x 5 button sets VeryEasy, the name LevelSelect
/// knows as All; Easy is 10 x 10 and Moderate 15 x 15.
/// </summary>
public enum DifficultyType
{
    All,
    VeryEasy = All,
    Easy,
    Moderate,
    Tutorial
}
