/*
 * Defines four exceptions, all derived from CMFException, for failures in the object model: an
 * object not found by type and id, a type with no manager, a definition or manager built wrongly,
 * and an object without an id. Each passes a message to the base constructor, and most keep the
 * offending type or lookup key in read-only properties for handlers.
 */
using System;

namespace Welnevan.ProductModeling.LegacyCMF {

    public class ObjectNotFoundException : CMFException {
        public Type ObjectType { get; private set; }
        public string ObjectId { get; private set; }
        public object ObjectParameters { get; private set; }

        /// <summary>
        /// Delegates to the type-based constructor with the manager's ObjectType, so both overloads
        /// record the same ObjectType.
        /// </summary>
        public ObjectNotFoundException(IObjectManager manager, string id, object parameters = null)
            : this(manager.ObjectType, id, parameters) {
        }

        public ObjectNotFoundException(Type type, string id, object parameters = null) 
            : base("Instance of {0} with id='{1}' not found!", type.Name, id) {                        
            ObjectType = type;
            ObjectId = id;
            // Parameters are kept only for handlers; they are not passed into the message.
            ObjectParameters = parameters;            
        }
    }

    /// <summary>
    /// indicates a problem with the application - applications bug
    /// </summary>
    public class ObjectManagerNotFoundException : CMFException {
        public Type Type { get; private set; }
        public ObjectManagerNotFoundException(Type type)
            : base("Manager not found for " + type.FullName, (Exception)null) {
            Type = type;
        }
    }

    /// <summary>
    /// cannot start the system - The application programmer shall be informed!
    /// </summary>
    public class DefinitionImplementationException : CMFException {
        public DefinitionImplementationException(Type type)
            : base("definition object or manager not implemented correctly ({0})", type.Name) {
        }
    }

    public class ObjectHasNoIdException : CMFException {
        /// <summary>
        /// The manager itself, through its string form, is what appears in the message.
        /// </summary>
        public ObjectHasNoIdException(IObjectManager mgr) : base(string.Format("Object {0} has no id!", mgr), (Exception)null) { }
    }

}
