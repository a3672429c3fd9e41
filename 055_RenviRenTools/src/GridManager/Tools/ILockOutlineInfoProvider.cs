/*
 * Exposes one flag reporting whether the outline is locked.
 */
namespace RenviRen.Tools.GridManager.Tools
{
    public interface ILockOutlineInfoProvider
    {
        bool LockOutline { get; }
    }
}
