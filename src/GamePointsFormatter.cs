/// <summary>
/// Formats a GamePoints value as the plain text of its Points number, with no padding.
/// </summary>
public class GamePointsFormatter
{
    public static string ToString(GamePoints points)
    {
        return points.Points.ToString();
    }
}
