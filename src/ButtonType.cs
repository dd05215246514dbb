/// <summary>
/// What a main menu button does on submit.
/// </summary>
public enum ButtonType
{
    Play,
    Options,
    About,
    Exit
}
