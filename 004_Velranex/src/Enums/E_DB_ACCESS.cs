/// <summary>
/// Result of opening an object in the database. Opening for writing succeeds under three names.
/// </summary>
public enum E_DB_ACCESS
{
    NO_ACCESS = 0,
    READ_ONLY = 1,
    DB_READ_WRITE = 2,
    E_DB_ACCESS_WRITE = DB_READ_WRITE,
    E_DB_ACCESS_OK = DB_READ_WRITE,
}
