/// <summary>
/// Turns a level id into display text, which is only its LevelIndex number. For example, index 3
/// gives "3".
/// </summary>
public class LevelNameText
{
    public static string ToString(LevelId id)
    {
        return "" + id.LevelIndex;
    }
}
