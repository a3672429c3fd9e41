/// <summary>The objects locked while a new object is created.</summary>
public class CreationLock : LockList
{
}
