/// <summary>
/// Formats gold as "current/max", with each number padded to at least two digits. For example, 7
/// and 30 give "07/30".
/// </summary>
public class GoldText
{
    public static string ToString(int gold, int maxGold)
    {
        return TextUtility.Number(gold, 2) + "/" + TextUtility.Number(maxGold, 2);
    }
}
