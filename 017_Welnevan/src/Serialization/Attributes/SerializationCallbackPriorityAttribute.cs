using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization.Attributes
{
    /// <summary>
    /// This attribute determines the order in which imported objects (e.g. items or
    /// tools) are serialized.
    /// 
    /// Consider the following subclass of ToolComponent:
    /// 
    ///   [.. custom serialization attributes .. ]
    ///   class PortToMenuItemCopyComponent
    ///   {
    ///   }
    /// 
    /// By default this component will be serialized after the objects that it references
    /// (e.g. its sources and targets, which are its ports). If however, for any reason, the
    /// component should instead be serialized earlier or later than its type's default priority
    /// of 0, then it can receive this attribute:
    /// 
    ///   [.. custom serialization attributes .. ]
    ///   [SerializationCallbackPriority(210)]
    ///   class PortToMenuItemCopyComponent
    ///   {
    ///   }
    ///   
    /// If both the defined class and one or more of its base classes have this attribute,
    /// then the priority of the most-derived instance will be applicable.
    /// 
    /// If an object defines multiple priority requirements (as opposed to just one, inherited
    /// as above), the behavior is undefined.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SerializationCallbackPriorityAttribute : Attribute
    {
        /// <summary>
        /// This cache is separate from the deserialization one, so a type may have different
        /// priorities for the two directions. It is filled once per type, never cleared, and
        /// locked on every access.
        /// </summary>
        private static Dictionary<Type, int> _priorities = new Dictionary<Type, int>();

        /// <summary>
        /// The simple value of this attribute is an integer; the higher the value of the integer, the
        /// earlier the class will be serialized. If two objects share the same serialization priority,
        /// the order in which they are serialized will be undefined.
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// Construct the attribute
        /// </summary>
        public SerializationCallbackPriorityAttribute ( int value )
        {
            Value = value;
        }

        /// <summary>
        /// Return the priority of an object
        /// </summary>
        /// <param name="obj">The object whose priority is requested</param>
        public static int GetPriority(object obj)
        {
            // Looks up the runtime type rather than the declared one. A null obj throws.
            return GetPriority(obj.GetType());
        }


        /// <summary>
        /// Return the priority of an object type
        /// </summary>
        /// <param name="type">The type whose priority is requested</param>
        public static int GetPriority( Type type)
        {
            int priority;
            lock ( _priorities )
            {
            if ( ! _priorities.TryGetValue(type, out priority) ) 
            {
                // Base classes are searched too. When several types in the hierarchy carry the
                // attribute, which one is returned depends on the order reflection reports.
                var attr = type.GetCustomAttributes(
                                typeof(SerializationCallbackPriorityAttribute),
                                true
                            )
                            .FirstOrDefault()
                            as SerializationCallbackPriorityAttribute;

                // Types without the attribute get 0. Note that here a higher value means
                // serialized earlier, the opposite of the deserialization attribute.
                priority = attr == null ? 0 : attr.Value;
                _priorities[type] = priority;
            }
            }
            return priority;
        } 
    }
}
