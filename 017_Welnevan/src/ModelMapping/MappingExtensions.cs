/*
 * Registration helpers that put value and object mappers into the dependency container, plus
 * helpers that read stub values and entity ids back out of key-value deserialized nodes. Mapper
 * types come from closing open generic mappers over primitive types, from the nested types of a
 * serialization fixture set, or from a component registry. For any object mapper lacking a value
 * mapper for the same type triple, AddProxyMappersOf supplies a ProxyValueObjectMapper so
 * value-style mapping still works. The unmapping helpers read a child node's ValueOption first and
 * only then its Value or ForeignId.
 */
using Welnevan.DependencyInjection;

using Welnevan.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnevan.ModelMapping.Mappers;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ModelMapping.Data;

namespace Welnevan.ModelMapping
{
    public static class MappingExtensions
    {
        /// <summary>
        /// Closes CopyValueMapper over every primitive type plus the extra types, each with
        /// TMappingContext as context, and registers them all as singletons against the open
        /// IValueMapper service.
        /// </summary>
        public static void RegisterPrimitiveCloningValueMappers<TMappingContext>(this IDependencyContainer services, params Type[] additionalPrimitiveTypes) where TMappingContext : IMappingContext<TMappingContext>
        {
            var mapper_types = typeof(CopyValueMapper<,>).MakeSubstitutionsWithAllPrimitiveTypes(typeof(TMappingContext), true, additionalPrimitiveTypes);
            services.RegisterSingleton(typeof(IValueMapper<,,>), mapper_types);
        }

        public static void RegisterPrimitiveStringValueMappers<TMappingContext>(this IDependencyContainer services, params Type[] additionalPrimitiveTypes) where TMappingContext : IMappingContext<TMappingContext>
        {
            // Enums are split off because the enum mappers carry struct and IConvertible
            // constraints and parse through EnumHelper; the primitive-wide substitutions receive
            // only the non-enum extras.
            var additionalPrimitiveTypesNonEnums = additionalPrimitiveTypes.Where(t => !t.IsEnum).ToArray();
            var additionalPrimitiveTypesEnums = additionalPrimitiveTypes.Where(t => t.IsEnum).ToArray();

            // Value2String and String2Value cover all primitives plus the non-enum extras, while
            // the two enum mappers are closed only over the enum types passed in. Union drops any
            // closed type produced twice.
            var mapper_types =
                  typeof(Value2StringMapper<,>).MakeSubstitutionsWithAllPrimitiveTypes(typeof(TMappingContext), false, additionalPrimitiveTypesNonEnums)
                    .Union(typeof(String2ValueMapper<,>).MakeSubstitutionsWithAllPrimitiveTypes(typeof(TMappingContext), false, additionalPrimitiveTypesNonEnums))
                    .Union(typeof(Enum2StringMapper<,>).MakeSubstitutionsWith(typeof(TMappingContext), additionalPrimitiveTypesEnums))
                    .Union(typeof(String2EnumMapper<,>).MakeSubstitutionsWith(typeof(TMappingContext), additionalPrimitiveTypesEnums))
                    .ToArray();


            services.RegisterSingleton(typeof(IValueMapper<,,>), mapper_types);
        }

        /// <summary>
        /// Registers singleton string conversions in both directions for Vect2, Vect3 and Vect4.
        /// </summary>
        public static void RegisterMathValueMappers<TContext>(this IDependencyContainer services)
            where TContext : IMappingContext<TContext>
        {
            services.RegisterSingleton<IValueMapper<Math.LinearAlgebra.Vect2, string, TContext>, Vect2StringMapper<TContext>>();
            services.RegisterSingleton<IValueMapper<Math.LinearAlgebra.Vect3, string, TContext>, Vect3StringMapper<TContext>>();
            services.RegisterSingleton<IValueMapper<Math.LinearAlgebra.Vect4, string, TContext>, Vect4StringMapper<TContext>>();

            services.RegisterSingleton<IValueMapper<string, Math.LinearAlgebra.Vect2, TContext>, StringVect2Mapper<TContext>>();
            services.RegisterSingleton<IValueMapper<string, Math.LinearAlgebra.Vect3, TContext>, StringVect3Mapper<TContext>>();
            services.RegisterSingleton<IValueMapper<string, Math.LinearAlgebra.Vect4, TContext>, StringVect4Mapper<TContext>>();
        }

        /// <summary>
        /// Keyed by the (source, destination, context) arguments of each implemented mapper
        /// interface. Value mappers are entered first, and a later value mapper for the same triple
        /// replaces an earlier one, so an explicit value mapper always wins over a proxy. A type
        /// implementing several triples can appear in the returned values more than once.
        /// </summary>
        public static IEnumerable<Type> AddProxyMappersOf(this IEnumerable<Type> valueMapperImplementations, IEnumerable<Type>  objectMappperImplementations)
        {
            var mapperTypesToClone = new Dictionary<Tuple<Type, Type, Type>, Type>();
            foreach (var type in valueMapperImplementations)
            {
                foreach (var arguments in type.GetArgumentsForAllGenericInterfaceImplementations(typeof(IValueMapper<,,>)).ToArray())
                {
                    var implementedGenericInterface= new Tuple<Type, Type, Type>(arguments[0], arguments[1], arguments[2]);
                    mapperTypesToClone[implementedGenericInterface] = type;
                }
            }

            foreach (var type in objectMappperImplementations)
            {
                foreach (var arguments in type.GetArgumentsForAllGenericInterfaceImplementations(typeof(IObjectMapper<,,>)).ToArray())
                {
                    var implementedGenericInterface = new Tuple<Type, Type, Type>(arguments[0], arguments[1], arguments[2]);
                    // Example: an object mapper for (Node, Foo, Ctx) with no value mapper for that
                    // triple adds ProxyValueObjectMapper<Node, Foo, Ctx>; if a value mapper for
                    // the triple exists, no proxy is built.
                    if (!mapperTypesToClone.ContainsKey(implementedGenericInterface))
                    {
                        //Bild a proxy mapper for this type combination
                        var cloneType = typeof(ProxyValueObjectMapper<,,>).MakeGenericType(new[] { implementedGenericInterface.Item1, implementedGenericInterface.Item2, implementedGenericInterface.Item3 });
                        mapperTypesToClone[implementedGenericInterface] = cloneType;
                    }
                }
            }

            return mapperTypesToClone.Values;
        }

        /// <summary>
        /// Scans the component registry for all object and value mapper implementations and adds
        /// proxy value mappers for object-only triples. It registers both lists with Register
        /// rather than RegisterSingleton.
        /// </summary>
        public static void RegisterAllConcreteMappers(this IDependencyContainer services, ComponentRegistry components)
        {
            var object_mapper_types = components.GetAllImplementationsOfOpenGenericService(typeof(IObjectMapper<,,>)).ToArray();
            var value_mapper_types = components.GetAllImplementationsOfOpenGenericService(typeof(IValueMapper<,,>)).ToArray();

            value_mapper_types = AddProxyMappersOf(value_mapper_types, object_mapper_types).ToArray();

            services.Register(typeof(IObjectMapper<,,>), object_mapper_types);
            services.Register(typeof(IValueMapper<,,>), value_mapper_types);
        }

        public static bool IsSerializationFixtureSet(this Type type)
        {
            return type.ImplementsAnySubstitutionOf(typeof(ISerializationFixtureSet<,,>));
        }

        /// <summary>
        /// Returns the three type arguments of the single closed ISerializationFixtureSet&lt;,,&gt;
        /// the type implements, in the order serializer context, deserializer context, node.
        /// Non-fixture types and open generic definitions are rejected with ArgumentException, and
        /// Single throws InvalidOperationException if more than one closed implementation is found.
        /// </summary>
        public static void GetSerializationFixtureSetArguments(Type fixtureSet, out Type serContext, out Type deserContext, out Type node)
        {
            if (!IsSerializationFixtureSet(fixtureSet))
            {
                throw new ArgumentException("The type " + fixtureSet.Name + " is not a serialization fixture set!");
            }

            if (fixtureSet.IsGenericTypeDefinition)
            {
                throw new ArgumentException("Serialization fixture set " + fixtureSet.Name + " can't be a generic type definition!");
            }

            var args = fixtureSet.GetInterfacesX().Single(ti => ti.IsGenericType
                                                                                && !ti.IsGenericTypeDefinition
                                                                                && ti.GetGenericTypeDefinition() == typeof(ISerializationFixtureSet<,,>)).GetGenericArguments();
            serContext = args[0]; deserContext = args[1]; node = args[2];
        }

        /// <summary>
        /// The default here is singleton = false, while the Type overload it forwards to defaults
        /// to true.
        /// </summary>
        public static void RegisterSerializationFixtureSet<TFixtureSet>(this IDependencyContainer services, bool singleton = false, bool addProxyValueMappers = true)
            where TFixtureSet : ISerializationFixtureSet
        {
            RegisterSerializationFixtureSet(services, typeof(TFixtureSet), singleton, addProxyValueMappers);
        }

        /// <summary>
        /// Collects the fixture set's nested types that implement any closing of mapperDefinition.
        /// Open generic nested types are closed over the fixture set's serializer context,
        /// deserializer context and node, in that order, so such nested mappers must take exactly
        /// those three type parameters or MakeGenericType throws. Example: a nested Mapper&lt;S, D,
        /// N&gt; in a set for (SerCtx, DeserCtx, Node) becomes Mapper&lt;SerCtx, DeserCtx,
        /// Node&gt;; Union drops duplicates.
        /// </summary>
        public static IEnumerable<Type> GetMapperServices(this Type fixtureSet, Type mapperDefinition)
        {
            Type serCtx, deserCtx, node;
            GetSerializationFixtureSetArguments(fixtureSet, out serCtx, out deserCtx, out node);
            var all_services = fixtureSet.GetNestedTypes(true).Where(t => t.ImplementsAnySubstitutionOf(mapperDefinition)).Distinct().ToArray();

            var open_generic_services = all_services.Where(svc => svc.IsGenericTypeDefinition).Select(d => d.MakeGenericType(new[] { serCtx, deserCtx, node })).ToArray();
            var non_generic_services = all_services.Where(svc => !svc.IsGenericTypeDefinition).ToArray();

            return open_generic_services.Union(non_generic_services);
        }

        /// <summary>
        /// Registers a fixture set's nested object and value mappers, optionally adding proxy value
        /// mappers for object-only triples, either as singletons or with plain Register.
        /// </summary>
        public static void RegisterSerializationFixtureSet(this IDependencyContainer services, Type fixtureSet, bool singleton = true, bool addProxyValueMappers = true) 
        {
            var object_mapper_types =  fixtureSet.GetMapperServices(typeof(IObjectMapper<,,>)).ToArray();
            var value_mapper_types = fixtureSet.GetMapperServices(typeof(IValueMapper<,,>)).ToArray();

            if (addProxyValueMappers)
            {
                value_mapper_types = value_mapper_types.AddProxyMappersOf(object_mapper_types).ToArray();
            }

            if (singleton)
            {
                services.RegisterSingleton(typeof(IObjectMapper<,,>), object_mapper_types);
                services.RegisterSingleton(typeof(IValueMapper<,,>), value_mapper_types);
            }
            else
            {
                services.Register(typeof(IObjectMapper<,,>), object_mapper_types);
                services.Register(typeof(IValueMapper<,,>), value_mapper_types);
            }
        }

        /// <summary>
        /// Binds the default typeless serialization helper as the singleton
        /// ITypelessSerializationHelper for this context and node type.
        /// </summary>
        public static void RegisterDefaultTypelessSerializationHelper<TContext, TNode>(this IDependencyContainer services) where TContext : IKeyValueSerializerContext<TContext, TNode> where TNode : class
        {
            services.RegisterTypelessSerializationHelper<TContext, TNode, DefaultTypelessSerializationHelper<TContext, TNode>>();
        }

        //helper method to avoid ambigous method signature error
        public static void RegisterTypelessSerializationHelper<TContext, TNode, THelper>(this IDependencyContainer services) where TContext : IKeyValueSerializerContext<TContext, TNode> where TNode : class
                                                                                                                                  where THelper : class, ITypelessSerializationHelper<TContext, TNode>
        {
            services.RegisterSingleton<ITypelessSerializationHelper<TContext, TNode>, THelper>();
        }

        /// <summary>
        /// Same binding for the default typeless deserialization helper.
        /// </summary>
        public static void RegisterDefaultTypelessDeserializationHelper<TContext, TNode>(this IDependencyContainer services) where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class
        {
            services.RegisterTypelessDeserializationHelper<TContext, TNode, DefaultTypelessDeserializationHelper<TContext, TNode>>();
        }

        //helper method to avoid ambigous method signature error
        public static void RegisterTypelessDeserializationHelper<TContext, TNode, THelper>(this IDependencyContainer services) where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class
                                                                                                                                    where THelper : class, ITypelessDeserializationHelper<TContext, TNode>
        {
            services.RegisterSingleton<ITypelessDeserializationHelper<TContext, TNode>, THelper>();
        }

        #region IMappingContext FIXTURE helpers

        /// <summary>
        /// Creates destination objects through FastActivator; ProxyValueObjectMapper calls this
        /// before filling the new object with an object mapper. The context itself is not used.
        /// </summary>
        public static TDestination CreateInstance<TDestination>(this __IMappingContext ctx)
        {
            return FastActivator.CreateInstance<TDestination>();
        }

        /// <summary>
        /// Forwards the property's name; a null property meta passes a null name through.
        /// </summary>
        public static T UnmapPrimitiveStubValue<T,TContext,TNode>(this TContext ctx, TNode node, PropertyMeta propertyMeta) 
            where TContext : IKeyValueDeserializerContext<TContext, TNode> 
            where TNode : class
        {
            return ctx.UnmapPrimitiveStubValue<T, TContext, TNode>(node, propertyMeta?.Name);
        }

        /// <summary>
        /// Expects a child named valueNodeName that holds the primitives ValueOption and Value. A
        /// missing child or a ValueOption of Default yields default(T), for example 0 for int or
        /// null for string; any other option reads Value.
        /// </summary>
        public static T UnmapPrimitiveStubValue<T,TContext,TNode>(this TContext ctx, TNode node, string valueNodeName) 
            where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class
        {
            var valueNode = ctx.TryFindChild(node, valueNodeName);
            if (valueNode == null)
            {
                return default(T);
            }

            var valueOption = ctx.LookupPrimitive<ValueOption>(valueNode, "ValueOption");
            if (valueOption == ValueOption.Default)
            {
                return default(T);
            }

            return ctx.LookupPrimitive<T>(valueNode, "Value");
        }


        /// <summary>
        /// Resolves the entity id stored for a reference-capable property, which must allow
        /// ValueOption.Reference or InvalidOperationException is thrown. A missing child gives
        /// NullId, and Reference reads ForeignId. Default falls back to the first item of the list
        /// property named by Internal_CustomEntitySourceEnumerator, or gives NullId when none is
        /// named. Any other option throws InvalidOperationException.
        /// </summary>
        public static EntityId UnmapStubId<TContext,TNode>(this TContext ctx, TNode rootNode, PropertyMeta valueProperty)
               where TContext : IKeyValueDeserializerContext<TContext, TNode>
               where TNode : class
        {
            if (!valueProperty.AvailableValueOptions.Contains(ValueOption.Reference))
            {
                throw new InvalidOperationException();
            }

            var valueNode = ctx.TryFindChild(rootNode, valueProperty.Name);
            if (valueNode == null)
            {
                //value was not serializer
                return EntityId.NullId;
            }

            var valueOption = ctx.LookupPrimitive<ValueOption>(valueNode, "ValueOption");
            if (valueOption == ValueOption.Reference)
            {
                return ctx.LookupPrimitive<EntityId>(valueNode, "ForeignId");
            }

            if (valueOption == ValueOption.Default)
            {
                //look for default stub id
                if (valueProperty.Internal_CustomEntitySourceEnumerator != null)
                {
                    var optionStoreProperty = valueProperty.OwnerClassMeta.GetPropertyMeta(valueProperty.Internal_CustomEntitySourceEnumerator);
                    // The cast throws InvalidCastException if the named property is not a list
                    // property.
                    var optionStoreListProperty = (IListPropertyMeta)optionStoreProperty;
                    // Lists with reference items store the id as ForeignId on each item; other
                    // lists hold full objects whose id sits in the item class's id property.
                    if (optionStoreListProperty.ItemValueOption == ValueOption.Reference)
                    {
                        //unmap from list of references
                        return ctx.UnmapDefaultStubIdFromListOfReferences<TContext, TNode>(rootNode, optionStoreProperty.Name);
                    }
                    else
                    {
                        return ctx.UnmapDefaultStubIdFromListOfStaticObjects<TContext, TNode>(rootNode, optionStoreProperty.Name, optionStoreListProperty);
                    }
                }

                return EntityId.NullId;

            }

            throw new InvalidOperationException();
        }

        private static EntityId UnmapDefaultStubIdFromListOfReferences<TContext, TNode>(this TContext ctx, TNode rootNode, string optionsStoreNodeName)
              where TContext : IKeyValueDeserializerContext<TContext, TNode>
              where TNode : class
        {
            //Simply try to find the first friend or reference
            var listNode = ctx.TryFindChild(rootNode, optionsStoreNodeName);
            // Only the first complex child is read, so list order decides the default.
            var defaultValueReferenceNode = ctx.EnumerateComplexChildren(listNode).FirstOrDefault();

            if (defaultValueReferenceNode == null)
            {
                //This means the list was empty, default stub will now be null
                return EntityId.NullId;
            }

            return ctx.LookupPrimitive<EntityId>(defaultValueReferenceNode, "ForeignId");
        }

        private static EntityId UnmapDefaultStubIdFromListOfStaticObjects<TContext, TNode>(this TContext ctx, TNode rootNode, string optionsStoreNodeName, IListPropertyMeta listMeta)
            where TContext : IKeyValueDeserializerContext<TContext, TNode>
            where TNode : class
        {
            var listNode = ctx.TryFindChild(rootNode, optionsStoreNodeName);
            var defaultValueReferenceNode = ctx.EnumerateComplexChildren(listNode).FirstOrDefault();

            if (defaultValueReferenceNode == null)
            {
                //This means the list was empty, default stub will now be null
                return EntityId.NullId;
            }

            //load list item id property name
            var propertyListItemClassMeta = (ProductComponentClassMeta)(listMeta.ValueClassMeta.ItemMeta);
            // The item meta is cast to ProductComponentClassMeta to reach its IdProperty. The id
            // is then read as Value from that property's child node, the same stub layout that
            // UnmapPrimitiveStubValue reads.
            var propertyListItemIdPropertyName = propertyListItemClassMeta.IdProperty.Name;

            var idNode = ctx.TryFindChild(defaultValueReferenceNode, propertyListItemIdPropertyName);
            return ctx.LookupPrimitive<EntityId>(idNode, "Value");
        }

        #endregion
    }


}
