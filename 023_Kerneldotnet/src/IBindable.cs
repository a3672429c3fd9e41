using System.Collections;

namespace Kernel.dotnet
{
    /// <summary>
    /// A list mirrored from a native array that tells bound controls about added, removed and
    /// cleared items.
    /// </summary>
    public interface IBindable : IList
    {
        event ItemAddedEventHandler Added;

        event ItemRemovedEventHandler Removed;

        event ListClearedEventHandler Cleared;
    }
}
