/// <summary>The objects locked while a group is changed.</summary>
public class LockedObjectList : LockList
{
}
