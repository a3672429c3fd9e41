/// <summary>The objects locked while the clipboard's content is moved.</summary>
public class ClipBoardLock : LockList
{
}
