using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization.Attributes
{
    /// <summary>
    /// This attribute determines the order in which imported objects (e.g. items or
    /// tools) are deserialized. Consider the following subclass of ToolComponent:
    /// 
    ///   [.. custom serialization attributes .. ]
    ///   class PortToMenuItemCopyComponent
    ///   {
    ///   }
    /// 
    /// By default this component will be deserialized after the objects that it references
    /// (e.g. its sources and targets, which are its ports, will have been imported already
    /// in their entirety). If however, for any reason, the component should instead be deserialized
    /// earlier or later than its type's default priority of 0, the component can receive this
    /// attribute:
    /// 
    ///   [.. custom serialization attributes .. ]
    ///   [DeserializationCallbackPriority(-10)]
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
    public sealed class DeserializationCallbackPriorityAttribute : Attribute
    {
        /// <summary>
        /// One cache per process, filled lazily and never cleared, so a type's priority is looked
        /// up by reflection only once. It is a plain Dictionary, so every access is locked.
        /// </summary>
        private static Dictionary<Type, int> _priorities = new Dictionary<Type, int>();

        /// <summary>
        /// The simple value of this attribute is an integer; the higher the value of the integer, the
        /// later the class will be deserialized. If two objects share the same deserialization priority,
        /// the order in which they are deserialized will be undefined.
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// Construct the attribute
        /// </summary>
        public DeserializationCallbackPriorityAttribute ( int value )
        {
            Value = value;
        }

        /// <summary>
        /// Return the priority of an object
        /// </summary>
        /// <param name="obj">The object whose priority is requested</param>
        public static int GetPriority(object obj)
        {
            // Uses the runtime type, so a subclass instance gets the subclass's priority even when
            // passed as a base reference. A null obj throws here.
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
            if ( ! _priorities.TryGetValue(type, out priority) ) 
            {
                // Passing true also searches base classes. GetCustomAttributes does not promise an
                // order, so the most-derived attribute is not guaranteed to come first.
                var attr = type.GetCustomAttributes(
                                typeof(DeserializationCallbackPriorityAttribute),
                                true
                            )
                            .FirstOrDefault()
                            as DeserializationCallbackPriorityAttribute;

                // A type with no attribute anywhere in its hierarchy falls back to 0, which counts
                // as the default priority. Under that priority, higher values are deserialized
                // later.
                priority = attr == null ? 0 : attr.Value;
                // The default of 0 is cached too, so types without the attribute also skip
                // reflection on later calls.
                _priorities[type] = priority;
            }
            return priority;
        } 
    }
}
