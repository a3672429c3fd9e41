using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// A new, empty native error list that the kernel fills while it checks or builds a model.
    /// </summary>
    public class M_Error : H_ErrorPtr
    {
        /// <summary>
        /// Raised with the entry each time one is appended.
        /// </summary>
        public event EventHandler<Error> Changed;

        public unsafe M_Error() : base(Module1.NewError())
        {
        }

        /// <summary>
        /// Number of entries of type ERROR.
        /// </summary>
        public unsafe int Count
        {
            get { return Module1.Error_Entries(pointer).FindAll(e => e.Type == ErrorType.ERROR).Count; }
        }

        /// <summary>
        /// Number of entries of type WARNING.
        /// </summary>
        public unsafe int WarningCount
        {
            get { return Module1.Error_Entries(pointer).FindAll(e => e.Type == ErrorType.WARNING).Count; }
        }

        /// <summary>
        /// Appends an error about no object.
        /// </summary>
        public void AppendError(string message)
        {
            append(new Error(ErrorType.ERROR, ObjectId.Null, message));
        }

        /// <summary>
        /// Appends an error about the object with the given id.
        /// </summary>
        public void AppendError(int id, string message)
        {
            append(new Error(ErrorType.ERROR, new ObjectId(id), message));
        }

        /// <summary>
        /// Appends an error about the object with the given id.
        /// </summary>
        public void AppendError(ObjectId id, string message)
        {
            append(new Error(ErrorType.ERROR, id, message));
        }

        /// <summary>
        /// Appends an information (a message) about no object.
        /// </summary>
        public void AppendExtraInfo(string message)
        {
            append(new Error(ErrorType.MESSAGE, ObjectId.Null, message));
        }

        public unsafe void Clear()
        {
            Module1.Error_Entries(pointer).Clear();
        }

        /// <summary>
        /// Frees the native list.
        /// </summary>
        public unsafe void Release()
        {
            Module1.Error_Release(pointer);
        }

        /// <summary>
        /// A copy of the entries, in the order they were appended.
        /// </summary>
        public unsafe List<Error> GetErrors()
        {
            return new List<Error>(Module1.Error_Entries(pointer));
        }

        /// <summary>
        /// Keeps the first of the entries with the same type, object and text.
        /// </summary>
        public unsafe void RemoveDuplicateError()
        {
            List<Error> entries = Module1.Error_Entries(pointer);
            for (int i = entries.Count - 1; i > 0; i--)
            {
                Error e = entries[i];
                if (entries.FindIndex(0, i, o => o.Type == e.Type && o.OId == e.OId && o.Message == e.Message) >= 0)
                {
                    entries.RemoveAt(i);
                }
            }
        }

        private unsafe void append(Error error)
        {
            Module1.Error_Entries(pointer).Add(error);
            Changed?.Invoke(this, error);
        }
    }
}
