using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public unsafe partial class H_DbIdPtr
    {
        public H_DbIdPtr(H_DbId* t)
            : base(t)
        {
        }

        /// <summary>
        /// A new native id read from its text (prefix, "/" and id); the caller owns it and releases
        /// it with Release.
        /// </summary>
        public static H_DbIdPtr Create(string text)
        {
            H_DbId* id = (H_DbId*)Module1.@new(64ul);
            IntPtr chars = Marshal.StringToHGlobalUni(text);
            try
            {
                Module1.DbId_FromText(id, (char*)chars.ToPointer());
            }
            finally
            {
                Marshal.FreeHGlobal(chars);
            }
            return new H_DbIdPtr(id);
        }

        /// <summary>
        /// Lets the user select an object of the given kind of permanent data; returns the selected
        /// id, or null when the selection is cancelled.
        /// </summary>
        public static H_DbIdPtr Select(ePermanentData type, H_DbIdPtr defaultID, H_DbIdPtr parentID)
        {
            H_DbId* selected = (H_DbId*)Module1.@new(64ul);
            H_DbId* defaultPointer = defaultID == null ? null : defaultID.ToPointer();
            H_DbId* parentPointer = parentID == null ? null : parentID.ToPointer();
            if (!Module1.DbId_Select(selected, type, defaultPointer, parentPointer))
            {
                Module1.delete(selected, 64ul);
                return null;
            }
            return new H_DbIdPtr(selected);
        }

        /// <summary>
        /// The id as text, its parts joined by the separator.
        /// </summary>
        public string AsText(string separator)
        {
            IntPtr chars = Marshal.StringToHGlobalUni(separator);
            try
            {
                return new string(Module1.DbId_AsText(this.pointer, (char*)chars.ToPointer()));
            }
            finally
            {
                Marshal.FreeHGlobal(chars);
            }
        }
    }
}
