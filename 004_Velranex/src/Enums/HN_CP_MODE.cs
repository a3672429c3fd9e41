/// <summary>
/// Two modes whose values are fixed explicitly at 0 and 1.
/// </summary>
public enum HN_CP_MODE
{
    COPY = 0,
    CUT = 1,
}
