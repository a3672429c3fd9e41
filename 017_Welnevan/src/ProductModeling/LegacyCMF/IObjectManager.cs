using System;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Handles creation, ids and proxies for one managed type.
    /// </summary>
    public interface IObjectManager : IRegistratable
    {
        ILibrary Library { get; }

        // Type of objects being managed by this manager
        Type ObjectType { get; }

        // If this object is managed
        bool IsObjectManaged { get; }

        // If this object can be duplicated
        bool IsObjectDuplicatable { get; }

        /// <summary>
        /// Whether managed objects carry an id.
        /// </summary>
        bool HasId { get; }

        /// <summary>
        /// Whether a static proxy is used for this type.
        /// </summary>
        bool EnableStaticProxy { get; }

        // Gets the ID of a passed object
        string GetObjectId(object obj);

        // Creates an object without initializing it.
        object CreateUninitialized(IObjectContainer container);

        // Initialize the object
        void InitializeObject(object obj, params object[] args);

        /// <summary>
        /// Init1 takes the library; Init2 takes no argument and is the second init step.
        /// </summary>
        void Init1(ILibrary library);

        void Init2();

    }
}
