/// <summary>
/// Left-pads a number's text with zeros to at least count characters. Number(7, 2) gives "07",
/// while Number(123, 2) stays "123" because a negative shortfall is raised to zero.
/// </summary>
public class TextUtility
{
    public static string Number(long value, int count)
    {
        string text = value.ToString();

        int missingText = count - text.Length;

        if (missingText < 0)
        {
            missingText = 0;
        }

        text = new string('0', missingText) + text;

        return text;
    }
}
