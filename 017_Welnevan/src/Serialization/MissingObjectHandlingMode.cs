/*
 * Choices for a field whose referenced object is missing during deserialization, and the delegate
 * that picks one from the object's Guid, the field's FieldInfo and the context.
 */
using System;
using System.Reflection;

namespace Welnevan.Serialization
{
    public enum MissingObjectHandlingMode
    {
        FieldDefault,
        ThrowException,
        Ignore
    }

    /// <summary>
    /// The bool is passed by ref, so the handler can change the caller's value.
    /// </summary>
    public delegate MissingObjectHandlingMode MissingObjectHandlerDelegate(Guid id, FieldInfo field,
                                                                           DeserializationContext context,
                                                                           ref bool
                                                                               I_promise_I_wont_return_ignore_in_general_case);
}
