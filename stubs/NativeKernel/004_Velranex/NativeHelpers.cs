// Native-kernel stand-in (not the project's code): the database ids the order list sorts by. An
// id is its number (0 when the code holds none) and compares by that number.

/// <summary>How the first of two ids compares with the second.</summary>
public enum cmp_type
{
    FIRST_LESS_THEN_SECOND = 0,
    FIRST_EQUAL_TO_SECOND = 1,
    FIRST_GREATER_THEN_SECOND = 2,
}

internal static unsafe class NativeHelpers
{
    /// <summary>The number of the id; 0 for an empty id.</summary>
    internal static long ltr(H_DbId* id)
    {
        string code = NativeHeap.Get<string>(id, "Code") ?? "";
        int slash = code.LastIndexOf('/');
        return long.TryParse(code.Substring(slash + 1), out long number) ? number : 0;
    }

    internal static cmp_type ocp(H_DbId* first, H_DbId* second)
    {
        int compare = ltr(first).CompareTo(ltr(second));
        return compare < 0 ? cmp_type.FIRST_LESS_THEN_SECOND : compare == 0 ? cmp_type.FIRST_EQUAL_TO_SECOND : cmp_type.FIRST_GREATER_THEN_SECOND;
    }
}
