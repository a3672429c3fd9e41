using System;

namespace Kernel.dotnet
{
    /// <summary>
    /// Index at which an item was added to a bindable list.
    /// </summary>
    public class ArrayAddedEventArgs : EventArgs
    {
        public ArrayAddedEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
