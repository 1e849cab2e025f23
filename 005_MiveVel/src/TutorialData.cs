/// <summary>
/// Holds one tutorial line's speaker, name, text and voice, plus the scene keys.
/// </summary>
public class TutorialData
{
    public enum Scene
    {
        None,
        Lobby,
        Puzzle,
        Library,
        Mand,
        Sd,
        Quest
    }

    public string speaker;
    public string name;
    public string text;
    public string voice;
}
