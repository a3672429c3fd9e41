// Native-kernel stand-in (stubs/NativeKernel/027_HNMappers, not the project's code): the kernel's memory, string,
// list and runtime functions that the 027 mappers and their C++/CLI glue call. Memory is zeroed native memory
// (NativeHeap); a string keeps its text per native object; a list keeps its items per native object.
using System;
using System.Collections.Generic;
using HN_Mappers;

internal unsafe partial class Module1
{
    private static object lockObject;

    /// <summary>operator new: a zeroed block.</summary>
    internal static void* new_(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }

    /// <summary>The member of a record under the key: one zeroed block per record and key, at least 64 bytes.</summary>
    internal static void* Member(void* owner, string key, ulong size)
    {
        return NativeHeap.Member(owner, key, Math.Max(size, 64UL));
    }

    /// <summary>A value that a setter kept for the record, converted to the getter's type.</summary>
    internal static T Value<T>(void* owner, string key)
    {
        object value = NativeHeap.Get<object>(owner, key);
        if (value == null) return default(T);
        if (value is T same) return same;
        Type type = typeof(T).IsEnum ? Enum.GetUnderlyingType(typeof(T)) : typeof(T);
        object converted = Convert.ChangeType(value, type);
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), converted) : (T)converted;
    }

    /// <summary>Assignment of a record: its first 64 bytes and what was kept for it.</summary>
    internal static void Copy(void* target, void* source)
    {
        NativeHeap.Copy(target, source, 64);
        IntPtr held = NativeHeap.Get<IntPtr>(source, "held");
        if (held != IntPtr.Zero) NativeHeap.Set(target, "held", held);
        string text = NativeHeap.Get<string>(source, "text");
        if (text != null) NativeHeap.Set(target, "text", text);
    }

    /// <summary>A new record copied from the source (the kernel's clone).</summary>
    internal static void* Clone(void* source)
    {
        void* copy = NativeHeap.Alloc(64);
        Copy(copy, source);
        return copy;
    }

    internal static string StringText(void* text)
    {
        return text == null ? "" : NativeHeap.Get<string>(text, "text") ?? "";
    }

    /// <summary>The characters of a native string, zero-terminated.</summary>
    internal static char* StringChars(void* text)
    {
        return NativeHeap.Chars(text, "chars", StringText(text));
    }

    /// <summary>String assignment; a null source empties the string.</summary>
    internal static void StringAssign(void* target, void* source)
    {
        NativeHeap.Set(target, "text", source == null ? "" : StringText(source));
    }

    /// <summary>Appends an item to a native list.</summary>
    internal static void __List__push_back(H_List* list, void* item)
    {
        NativeHeap.Items(list).Add((IntPtr)item);
    }

    internal static int __List_Count(H_List* list)
    {
        return NativeHeap.Items(list).Count;
    }

    internal static void* __List_At(H_List* list, int index)
    {
        return (void*)NativeHeap.Items(list)[index];
    }

    internal static void __List_Clear(H_List* list)
    {
        NativeHeap.Items(list).Clear();
    }

    /// <summary>A copy of a record (its virtual Clone).</summary>
    internal static void* __Object_Clone(void* record)
    {
        return Clone(record);
    }

    /// <summary>The kernel's run-time type name of a record ("H_InsertEdge1"); empty for a record it did not type.</summary>
    internal static char* __RTTypeName(void* record)
    {
        return NativeHeap.Chars(record, "typeName", NativeHeap.Get<string>(record, "typeName") ?? "");
    }

    /// <summary>Glass table element constructor: the lightset id and the price value.</summary>
    internal static H_GlassTableElement* GlassTableElement__INIT_1(H_GlassTableElement* element, short lightsetsId, double price)
    {
        NativeHeap.Set(element, "RectLightsetsId", lightsetsId);
        *(double*)__GlassTableElement_Get_Price(element) = price;
        return element;
    }

    /// <summary>The bytes written to a memory buffer writer so far.</summary>
    internal static void* __MemoryBufferWriter_Get_Buff(H_MemoryBufferWriter* writer)
    {
        return Member(writer, "Buff", 4096);
    }

    // C++/CLI runtime glue: module initialisation and clean-up, and the module lock.
    internal static void dvg(c.LanguageSupport* languageSupport)
    {
    }

    internal static void dvh()
    {
    }

    internal static void dvj()
    {
    }

    internal static void dvw(object value)
    {
        lockObject = value;
    }

    internal static object dvx()
    {
        return lockObject;
    }

    internal static void dvy()
    {
        lockObject = null;
    }

    /// <summary>Rethrows a failure raised while cleaning up, with the one that caused the clean-up.</summary>
    internal static void duh(Exception innerException, Exception cleanupException)
    {
        throw new AggregateException(innerException ?? cleanupException, cleanupException ?? innerException);
    }

    /// <summary>The module failed to load: throws with the stored message.</summary>
    internal static void dui(string message, Exception innerException)
    {
        throw new TypeInitializationException(message, innerException);
    }

    /// <summary>Frees a native string that a marshal context handed out.</summary>
    internal static void dwp(void* p)
    {
        delete(p);
    }
}
