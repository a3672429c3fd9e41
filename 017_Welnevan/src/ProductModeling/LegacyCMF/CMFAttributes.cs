using System;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Attribute to indicate that a method should not automatically be interpreted as a creator or maker,
    /// but rather should be used as a creator or maker wherever it is referenced (explicit registration).
    /// </summary>
    public class ManagedAttribute : Attribute
    {
        public ManagedAttribute()
        {
        }

        public ManagedAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Enables proxy generation for the target class. Proxy generation is disabled by default for all classes.
    /// Use this attribute in the base class to enable proxy generation for descendant classes (optional for the
    /// <see cref="CMFManagerAttribute"/>, where it usually makes sense to use it there, as the CMF is by
    /// definition "close", but there is no need to enable proxy generation for all classes parametrized
    /// by an object manager).
    ///
    /// Specifying this attribute will make the Framework generate a subclass of the target object dynamically
    /// (currently using ILEmit) and instantiating this class instead of the original.
    /// This enables features such as an observable property (e.g. by implementing
    /// <see cref="System.ComponentModel.INotifyPropertyChanged"/>).
    ///
    /// The drawback is that your objects need to be instantiated through a factory method that
    /// replaces the original type by the proxy type. For <see cref="ICreator{TProduct}"/>s and
    /// <see cref="IMaker{TExpected,TProduct}"/>s this by default happens in the static constructor method.
    ///
    /// To change the type used for proxy generation, simply subclass <see cref="AbstractProxyGenerator"/>
    /// and register an instance of it as an <see cref="Service"/>, before <see cref="IObjectManager"/>
    /// are instantiated (which usually happens on application start-up).
    /// To disable proxy generation again, register the <see cref="NullProxyGenerator"/> as a <see cref="Service"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public sealed class EnableStaticProxyGenerationAttribute : Attribute
    {
    }

    /// <summary>
    /// Specifies the id for a CMF object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Property, Inherited = true)]
    public class IdAttribute : Attribute
    {
    }

    /// <summary>
    /// Used to indicate that all definitions of this type should be managed by their document names.
    /// I.e. an item template id will be interpreted as its respective file name (include extension) when
    /// loading an item model containing it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class IdDefinedByDocumentNameAttribute : Attribute
    {
        /// <summary>
        /// Indicates that the id is the filename including its extension.
        /// </summary>
        public bool IncludeExtension { get; set; }
    }

    /// <summary>
    /// A managed definition with this attribute will not be saved to CML files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = true)]
    public sealed class NonManagedAttribute : Attribute
    {
    }

    /// <summary>
    /// Allows to specify a priority for certain CMF definitions, influencing the order in which multiple competing
    /// definitions are tried.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true)]
    public sealed class HighPriorityAttribute : Attribute
    {
        /// <summary>
        /// Gets the priority of the element. A higher value means that the element is more important and will be
        /// loaded earlier.
        /// </summary>
        public int Priority { get; private set; }

        /// <summary>
        /// Setups a new instance of the <see cref="HighPriorityAttribute"/> class.
        /// </summary>
        /// <param name="priority">Number specifying the priority. High values indicate high priority. (default:
        /// <see cref="int.MinValue"/>)</param>
        public HighPriorityAttribute(int priority = int.MinValue)
        {
            // With no argument this is int.MinValue, the lowest priority an attribute can give, so
            // only the attribute's presence distinguishes it.
            Priority = priority;
        }
    }
}
