using System;
using System.Collections.Generic;
using System.Reflection;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    private static Dictionary<Type, MethodInfo> toNodesByRecord;
    private static Dictionary<Type, MethodInfo> toObjectByRecord;

    /// <summary>
    /// The GetComposite and GetObject of every mapper in this assembly, by the record type that they take.
    /// </summary>
    private static void FindMappers()
    {
        if (toNodesByRecord != null)
            return;
        toNodesByRecord = new Dictionary<Type, MethodInfo>();
        toObjectByRecord = new Dictionary<Type, MethodInfo>();
        foreach (Type type in typeof(Module1).Assembly.GetTypes())
        {
            if (type.Namespace != "HN_Mappers" || !type.Name.EndsWith("_Mapper"))
                continue;
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == "GetComposite" && parameters.Length == 2 && parameters[0].ParameterType.IsPointer && parameters[1].ParameterType == typeof(string))
                    toNodesByRecord[parameters[0].ParameterType.GetElementType()] = method;
                else if (method.Name == "GetObject" && parameters.Length == 2)
                {
                    Type record = parameters[0].ParameterType.IsPointer ? parameters[0].ParameterType : parameters[1].ParameterType;
                    if (record.IsPointer)
                        toObjectByRecord[record.GetElementType()] = method;
                }
            }
        }
    }

    /// <summary>
    /// The record's own class: the kernel's run-time type name where it gives one, else the declared type.
    /// </summary>
    private static Type ClassOf(void* record, Type declared)
    {
        string name = new string(__RTTypeName(record));
        Type type = name.Length > 0 ? typeof(Module1).Assembly.GetType("HN_Mappers." + name) : null;
        return type ?? declared;
    }

    /// <summary>
    /// Builds the nodes of a record through the mapper of its own class, so a list or a field of a base type
    /// shows what the concrete record holds. No mapper gives no nodes.
    /// </summary>
    internal static INode[] ToNodesOfClass(void* record, Type declared, string key)
    {
        FindMappers();
        MethodInfo method;
        if (record == null || !toNodesByRecord.TryGetValue(ClassOf(record, declared), out method))
            return new INode[0];
        Type recordType = method.GetParameters()[0].ParameterType;
        object mapper = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType);
        object nodes = method.Invoke(mapper, new object[] { Pointer.Box(record, recordType), key });
        return nodes as INode[] ?? new INode[] { (INode)nodes };
    }

    /// <summary>
    /// Writes a merged node back into a record through the mapper of the record's own class.
    /// </summary>
    internal static void ToObjectOfClass(void* record, Type declared, ICompositeNode node)
    {
        FindMappers();
        MethodInfo method;
        if (record == null || node == null || !toObjectByRecord.TryGetValue(ClassOf(record, declared), out method))
            return;
        ParameterInfo[] parameters = method.GetParameters();
        object boxed = Pointer.Box(record, parameters[0].ParameterType.IsPointer ? parameters[0].ParameterType : parameters[1].ParameterType);
        object mapper = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType);
        method.Invoke(mapper, parameters[0].ParameterType.IsPointer ? new object[] { boxed, node } : new object[] { node, boxed });
    }

    /// <summary>
    /// One composite per list item, holding the item's address and the nodes of its class. The item keys are
    /// the list key made unique among the items.
    /// </summary>
    internal static INode[] ListToNodes(H_List* list, Type itemType, string key, string itemName)
    {
        int count = __List_Count(list);
        INode[] nodes = new INode[count];
        for (int index = 0; index < count; index++)
        {
            void* item = __List_At(list, index);
            string itemKey = CreateUniqueKeyInNode(key + ".Item", nodes, index);
            nodes[index] = new CompositeNode(itemKey, itemName + " " + (index + 1), new IntPtr(item), ToNodesOfClass(item, itemType, itemKey));
        }
        return nodes;
    }

    /// <summary>
    /// Writes a merged list back: the list takes a copy of each child's item, filled from the child.
    /// </summary>
    internal static void ListToObject(H_List* list, Type itemType, ICompositeNode node)
    {
        if (node == null)
            return;
        __List_Clear(list);
        foreach (INode child in node.Children)
        {
            void* item = __Object_Clone(child.ObjectPointer.ToPointer());
            ToObjectOfClass(item, itemType, child as ICompositeNode);
            __List__push_back(list, item);
        }
    }
}
