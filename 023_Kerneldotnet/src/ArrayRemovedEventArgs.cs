using System;

namespace Kernel.dotnet
{
    /// <summary>
    /// Index from which an item was removed from a bindable list.
    /// </summary>
    public class ArrayRemovedEventArgs : EventArgs
    {
        public ArrayRemovedEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
