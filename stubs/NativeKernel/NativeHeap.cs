// Native-kernel stand-in (not the project's code): the memory that the missing native kernel owns.
// Compiled into each C++/CLI part beside that part's stand-in functions. Blocks are zeroed
// unmanaged memory; a value set through a setter is kept per native object and read back by the
// matching getter; a getter that returns a pointer to a member hands out one block per object and
// member; a singleton is one block per type.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
    private static readonly object Sync = new object();
    private static readonly Dictionary<IntPtr, ulong> Blocks = new Dictionary<IntPtr, ulong>();
    private static readonly Dictionary<IntPtr, Dictionary<string, object>> Values = new Dictionary<IntPtr, Dictionary<string, object>>();
    private static readonly Dictionary<IntPtr, Dictionary<string, IntPtr>> Members = new Dictionary<IntPtr, Dictionary<string, IntPtr>>();
    private static readonly Dictionary<string, IntPtr> Singletons = new Dictionary<string, IntPtr>();
    private static readonly Dictionary<IntPtr, List<IntPtr>> Lists = new Dictionary<IntPtr, List<IntPtr>>();

    /// <summary>Zeroed block of the given size (operator new).</summary>
    public static void* Alloc(ulong size)
    {
        ulong n = size == 0 ? 1 : size;
        IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)n);
        byte* b = (byte*)p;
        for (ulong i = 0; i < n; i++) b[i] = 0;
        lock (Sync)
        {
            // A block freed without its object's destruction (a member) may come back at the same
            // address: what was kept for the old object is not the new one's.
            Blocks[p] = n;
            Values.Remove(p);
            Lists.Remove(p);
            Members.Remove(p);
        }
        return (void*)p;
    }

    /// <summary>Zeroed block the size of T.</summary>
    public static T* New<T>() where T : unmanaged
    {
        return (T*)Alloc((ulong)sizeof(T));
    }

    /// <summary>Forgets what was kept for the object (destructor).</summary>
    public static void Destroy(void* p)
    {
        if (p == null) return;
        lock (Sync)
        {
            IntPtr key = (IntPtr)p;
            Values.Remove(key);
            Lists.Remove(key);
            if (Members.TryGetValue(key, out Dictionary<string, IntPtr> members))
            {
                Members.Remove(key);
                foreach (IntPtr m in members.Values) FreeLocked(m);
            }
        }
    }

    /// <summary>Destroys the object and frees its block (operator delete).</summary>
    public static void Free(void* p)
    {
        if (p == null) return;
        Destroy(p);
        lock (Sync) FreeLocked((IntPtr)p);
    }

    private static void FreeLocked(IntPtr p)
    {
        if (Blocks.Remove(p)) Marshal.FreeHGlobal(p);
    }

    /// <summary>Copies the block of the source over the target, with what was kept for it.</summary>
    public static void Copy(void* target, void* source, int size)
    {
        if (target == null || source == null || target == source) return;
        Buffer.MemoryCopy(source, target, size, size);
        lock (Sync)
        {
            if (Values.TryGetValue((IntPtr)source, out Dictionary<string, object> v))
                Values[(IntPtr)target] = new Dictionary<string, object>(v);
            else
                Values.Remove((IntPtr)target);
        }
    }

    /// <summary>The value last set under the key for the object, or the default.</summary>
    public static T Get<T>(void* owner, string key)
    {
        lock (Sync)
        {
            if (Values.TryGetValue((IntPtr)owner, out Dictionary<string, object> v) && v.TryGetValue(key, out object o) && o is T t)
                return t;
        }
        return default(T);
    }

    public static void Set<T>(void* owner, string key, T value)
    {
        lock (Sync)
        {
            if (!Values.TryGetValue((IntPtr)owner, out Dictionary<string, object> v))
                Values[(IntPtr)owner] = v = new Dictionary<string, object>();
            v[key] = value;
        }
    }

    /// <summary>The items of a native list or pointer array.</summary>
    public static List<IntPtr> Items(void* list)
    {
        lock (Sync)
        {
            if (!Lists.TryGetValue((IntPtr)list, out List<IntPtr> items))
                Lists[(IntPtr)list] = items = new List<IntPtr>();
            return items;
        }
    }

    /// <summary>The member of the object under the key: the same zeroed block on every call.</summary>
    public static T* Member<T>(void* owner, string key) where T : unmanaged
    {
        return (T*)Member(owner, key, (ulong)sizeof(T));
    }

    public static void* Member(void* owner, string key, ulong size)
    {
        lock (Sync)
        {
            if (!Members.TryGetValue((IntPtr)owner, out Dictionary<string, IntPtr> m))
                Members[(IntPtr)owner] = m = new Dictionary<string, IntPtr>();
            if (!m.TryGetValue(key, out IntPtr p))
                m[key] = p = (IntPtr)Alloc(size);
            return (void*)p;
        }
    }

    /// <summary>The text as a zero-terminated native wide string, kept as a member of the object.</summary>
    public static char* Chars(void* owner, string key, string text)
    {
        if (text == null) return null;
        lock (Sync)
        {
            if (Members.TryGetValue((IntPtr)owner, out Dictionary<string, IntPtr> m) && m.TryGetValue(key, out IntPtr old))
            {
                m.Remove(key);
                FreeLocked(old);
            }
            char* chars = (char*)Member(owner, key, (ulong)(text.Length + 1) * 2);
            for (int i = 0; i < text.Length; i++) chars[i] = text[i];
            return chars;
        }
    }

    /// <summary>One zeroed block per key for the whole process.</summary>
    public static T* Single<T>(string key) where T : unmanaged
    {
        return (T*)Single(key, (ulong)sizeof(T));
    }

    public static void* Single(string key, ulong size)
    {
        lock (Sync)
        {
            if (!Singletons.TryGetValue(key, out IntPtr p))
                Singletons[key] = p = (IntPtr)Alloc(size);
            return (void*)p;
        }
    }
}
