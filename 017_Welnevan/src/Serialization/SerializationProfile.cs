/*
 * Maps runtime types to XmlSerializer instances and turns type names read from XML back into
 * types. Each constructor registers the base serializers first, then, under a static lock, builds
 * the process-wide simplified-name map by scanning loaded assemblies if no profile has built it
 * yet, and adds the names of its own registered types. The constructor that takes XML elements
 * then replaces serializers and name mappings according to component versions recorded in the
 * document. Lookups walk the base-type chain and fall back to interfaces when only the default
 * serializer matched. Global objects are kept under "#"-prefixed names so they can be written as
 * attribute references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using Welnevan.DebugUtils;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization.Serializers;
using Welnevan.Serialization.Serializers.Geometry;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.Serialization
{
    public class ReferencedObjectNotSerializedException : Exception
    {
        public RefXmlElementHolder Holder { get; private set; }

        public ReferencedObjectNotSerializedException(RefXmlElementHolder holder)
        {
            this.Holder = holder;
        }

        public override string Message
        {
            get
            {
                // Holder must be set, since the message reads its SerializedObject and Id.
                return string.Format("Object {0} [{1}] is referenced by another object as [Ref] but is not serialized as [Child]!", Holder.SerializedObject, Holder.Id);
            }
        }
    }

    /// <summary>
    /// Thrown when checking the type by name. Notice that not all ambiguities are resolved, e.g. using MyBaseClass[] 
    /// in XML file will cause exception even if the actual object is a list.
    /// </summary>
    public class SerializationTypeLoadException : Exception
    {
        public SerializationTypeLoadException(string typeName) : base(string.Format("Unrecognized Type {0}! Probably it's assembly is not loaded yet.", typeName)) { }
    }

	public class SerializationAssemblyVerificationFailedException : Exception
	{
		/// <summary>
		/// With a null assembly the null-conditional access yields null, so the message is just the
		/// prefix text.
		/// </summary>
		public SerializationAssemblyVerificationFailedException(Assembly ass, Exception innerException) : base("Serialization: Failed checking loading assembly " + ass?.FullName, innerException) { }
	}

	/// <summary>
	/// A base profile for serialization. Contains all the mappings from Type -> XmlSerializer. Inheritors can override
	/// the dictionary for different XmlSerializers missing in this profile. To avoid threading error please avoid 
	/// registering after serialization has begun.
	/// </summary>
	public class SerializationProfile
	{
		/// <summary>
		/// Primary type-to-serializer table, keyed by exact types or generic type definitions;
		/// GetSerializerImpl walks base types against it.
		/// </summary>
		private readonly Dictionary<Type, XmlSerializer> mSerializers = new Dictionary<Type, XmlSerializer>();
		/// <summary>
		/// Only holds entries for types whose serializer writes to an attribute: RegisterSerializer
		/// adds an AttributeWrapperSerializer here alongside the main entry.
		/// </summary>
		private readonly Dictionary<Type, XmlSerializer> mWrapperSerializers = new Dictionary<Type, XmlSerializer>();
		/// <summary>
		/// Name-to-type overrides consulted by FindType before the simplified-name map; filled from
		/// component metadata and legacy deserializers in OverrideSerializersByComponentInfo.
		/// </summary>
		protected Dictionary<string, Type> mTypeMappings = new Dictionary<string, Type>();
		/// <summary>
		/// Only gets an entry for components whose Component element carries a version attribute.
		/// </summary>
		protected Dictionary<string, Version> mComponentVersions = new Dictionary<string, Version>();

		static protected readonly Type TObject = typeof(object);
		static protected readonly Type TCustomSerialzable = typeof(ICustomSerializable);
		static protected readonly Type TEnum = typeof(Enum);

		/// <summary>
		/// Static and shared by every profile; stays null until the first constructor builds it, so
		/// name lookups need a profile to have been created.
		/// </summary>
		private static Dictionary<string, Type> mSimplifiedTypeNames2Types = null;
        /// <summary>
        /// Matched against the assembly simple name from GetName().Name, not the full name.
        /// </summary>
        private static readonly HashSet<string> mSkipAssemblies = new HashSet<string>();
		/// <summary>
		/// Null means no allow-list; once set, GetAssemblies only returns assemblies named here.
		/// </summary>
		private static HashSet<string> mSpecificAssemblies = null;
		/// <summary>
		/// Guards building and extending the static simplified-name map in the constructor and
		/// EnsureComponentRegistered.
		/// </summary>
		private static readonly object _staticSyncRoot = new object();
		public static bool TracingEnabled = false;

		/// <summary>
		/// Value types compare by Equals, so two boxed ints holding 5 are one key; reference types
		/// compare by identity, so an overridden Equals never merges two distinct objects. Objects
		/// of different runtime types are never equal.
		/// </summary>
		private class ObjComparer : IEqualityComparer<object>
		{
			public bool Equals(object x, object y)
			{
				Type type = x.GetType();
				if (type != y.GetType())
					return false;
				if (type.IsValueType)
					return x.Equals(y);
				return x == y;
			}

			public int GetHashCode(object obj)
			{
				Type type = obj.GetType();
				if (type.IsValueType)
					return obj.GetHashCode();
				return RuntimeHelpers.GetHashCode(obj);
			}
		}

		private readonly Dictionary<string, object> mGlobalNames2Objects = new Dictionary<string, object>();
		/// <summary>
		/// Uses ObjComparer so reverse lookup of global objects is by identity for reference types.
		/// </summary>
		private readonly Dictionary<object, string> mGlobalObjects2Names = new Dictionary<object, string>(new ObjComparer());

		public SerializationProfile()
		{
			// Base serializers must be registered before ExtendSimplifyedTypeMap, which reads
			// mSerializers to add their names.
			lock (_staticSyncRoot)
			{
			    RegisterBaseSerializers();

			    if (mSimplifiedTypeNames2Types == null)
			        LoadSimplifiedTypeNames();
			    ExtendSimplifyedTypeMap();
			}
		}

	    /// <summary>
	    /// Keeps an existing entry, so a scanned type wins over a registered one with the same
	    /// simplified name. Types such as int are dropped by the scan because their full names
	    /// start with "System", so their names reach the map only here.
	    /// </summary>
	    public void ExtendSimplifyedTypeMap()
	    {
	        foreach (Type type in mSerializers.Keys)
	        {
	            string stn = XmlSerializer.SimplifiedTypeName(type);

	            if (mSimplifiedTypeNames2Types.ContainsKey(stn))
	                continue;

	            mSimplifiedTypeNames2Types[stn] = type;
	        }
	    }

	    public static void SkipAssemblies(params string[] names)
        {
            // Cached component metadata is invalidated because the set of eligible assemblies
            // changes.
            ComponentSerializationMedatada.InvalidateAll();
            mSkipAssemblies.UnionWith(names);
        }

        public static void UseSpecificAssembliesOnly(params string[] names)
        {
            ComponentSerializationMedatada.InvalidateAll();
            if (mSpecificAssemblies == null)
                mSpecificAssemblies = new HashSet<string>();

            // Calls accumulate: each call adds names to the allow-list and none removes them.
            mSpecificAssemblies.UnionWith(names);
        }

        public SerializationProfile(XmlElement componentsHolder, XmlElement rootObjectElement)
			: this()
		{
			// Runs after this() has registered the base serializers, so the overrides replace
			// those entries.
			OverrideSerializersByComponentInfo(componentsHolder, rootObjectElement);
		}

	    /// <summary>
	    /// Consulted before every other check; returning false excludes the assembly whatever the
	    /// other rules say.
	    /// </summary>
	    public static Predicate<Assembly> CustomAssemblyFilter { get; set; }

        internal static bool ContainsSerializableTypes(Assembly ass, bool checkUserAssembliesOnly = false)
        {
            if (CustomAssemblyFilter != null && !CustomAssemblyFilter(ass))
                return false;

            // With checkUserAssembliesOnly, names starting with System, mscorlib, Microsoft or
            // xunit are excluded, except names containing System.Drawing.
            bool userCodesCheck = !checkUserAssembliesOnly || 
                (!ass.FullName.StartsWith("System") && !ass.FullName.StartsWith("mscorlib") && !ass.FullName.StartsWith("Microsoft") && !ass.FullName.StartsWith("xunit")) ||
                ass.FullName.Contains("System.Drawing");

            // The assembly must also be outside the skip list, not dynamic, not the anonymously
            // hosted dynamic-method assembly, and free of ContainsNoSerializableTypesAttribute.
            return !mSkipAssemblies.Contains(ass.GetName().Name) && !ass.IsDynamic && userCodesCheck && !ass.FullName.Contains("Anonymously Hosted DynamicMethods Assembly")
				&& ass.GetCustomAttributes(typeof(ContainsNoSerializableTypesAttribute), true).Length == 0;
        }

        internal static IEnumerable<Assembly> GetAssemblies(bool userAssembliesOnly = false)
        {
            if (mSpecificAssemblies == null)
                return (from ass in AppDomain.CurrentDomain.GetAssemblies() where ContainsSerializableTypes(ass, userAssembliesOnly) select ass);

            return (from ass in AppDomain.CurrentDomain.GetAssemblies() where mSpecificAssemblies.Contains(ass.GetName().Name) && ContainsSerializableTypes(ass, userAssembliesOnly) select ass);
        }

		private static void Trace(string msg)
		{
			if (TracingEnabled)
				System.Diagnostics.Trace.WriteLine(msg);
		}

		/// <summary>
		/// Use this caresfully.
		/// </summary>
		internal static IEnumerable<Type> GetAllSerializableTypes()
        {
			// A ReflectionTypeLoadException from GetTypes has each loader message traced before it
			// is thrown again.
			try
			{
				Trace("getting assemblies...");
				var assemblies = GetAssemblies(true).ToArray();
				Trace("GOT");


				var types = new List<Type>();
				foreach (var ass in assemblies)
				{
					Trace("Checking assembly " + ass.FullName);
				    types.AddRange(ass.GetTypes());
					
					Trace("CHECKED");
				}

				// Filters by type full name as well: types under System are dropped, except
				// System.Drawing ones. The Where is lazy and is evaluated by the caller.
				var result = types.Where(type => !type.FullName.StartsWith("System") || type.FullName.StartsWith("System.Drawing"));

				return result;
			}
			catch (ReflectionTypeLoadException e)
			{
				Trace("Type loading failed :(");
				foreach (var subex in e.LoaderExceptions)
					Trace(subex.Message);

				throw e;
			}
		}

		private static void LoadSimplifiedTypeNames()
		{
			// Plain assignment overwrites duplicates, so the last scanned type with a given
			// simplified name wins, unlike the first-wins rule used when extending the map.
			mSimplifiedTypeNames2Types = new Dictionary<string, Type>();
			foreach (Type type in GetAllSerializableTypes())
			{
				var stn = XmlSerializer.SimplifiedTypeName(type);
				
				mSimplifiedTypeNames2Types[stn] = type;
			}
		}

        /// <summary>
        /// In case of custom serializable metadata is needed. Otherwise assembly will be loaded on demand.
        /// The assembly's types are also made known by their simplified names when the name map
        /// was built before the assembly was loaded.
        /// </summary>
        /// <param name="assembly"></param>
        public static void EnsureComponentRegistered(Assembly assembly)
        {
            lock (_staticSyncRoot)
            {
                ComponentSerializationMedatada.EnsureComponentRegistered(assembly);
                // If the map is not built yet, nothing is added here; the first constructor's scan
                // picks up loaded assemblies that pass the filters.
                if (mSimplifiedTypeNames2Types != null)
                    foreach (Type type in assembly.GetTypes())
                    {
                        string stn = XmlSerializer.SimplifiedTypeName(type);
                        if (!mSimplifiedTypeNames2Types.ContainsKey(stn))
                            mSimplifiedTypeNames2Types[stn] = type;
                    }
            }
        }


		public static void EnsureComponentRegistered(Type type)
		{
			EnsureComponentRegistered(type.Assembly);
		}

		public static void EnsureComponentRegistered<T>()
		{
			EnsureComponentRegistered(typeof(T).Assembly);
		}

		internal static Type GetTypeBySimplifiedName(string name, bool exceptionOnFault = true)
		{
			// Type.GetType is tried first so names it can resolve directly skip the map.
			Type result = Type.GetType(name);
			if (result != null)
				return result;

			// Only one trailing "[]" is stripped: "Vect3[]" looks up "Vect3" and becomes Vect3[]
			// through MakeArrayType.
			bool isArray = name.EndsWith("[]");
			if (isArray)
			{
				name = name.Remove(name.Length - 2); // remove []
			}

			if (!mSimplifiedTypeNames2Types.TryGetValue(name, out result))
			{
				// With exceptionOnFault false, an unknown name returns null instead of throwing.
				if (exceptionOnFault)
					throw new SerializationTypeLoadException(name);
				else
					return null;
			}

			return isArray ? result.MakeArrayType() : result;
		}

		public Version GetComponentSerializationVersion(string pComponentName)
		{
			// Throws KeyNotFoundException when the document gave the component no version.
			return mComponentVersions[pComponentName];
		}


		public Type FindType(string name)
		{
			Type result;
            // Document-specific and legacy mappings take precedence; an unknown name then throws
            // SerializationTypeLoadException.
            if (!mTypeMappings.TryGetValue(name, out result))
                return GetTypeBySimplifiedName(name); // reflection needed to get arrays (eg GetTypeBySimplifiedName(typeof(string[]).Name) )
			return result;
		}

		/// <summary>
		/// Runs once per registered component metadata. Serializer overrides and type mappings
		/// apply only when a version attribute is found. Legacy deserializers are then judged
		/// separately against assemblyVersion alone, which may be null.
		/// </summary>
		protected void OverrideSerializersByComponentInfo(XmlElement componentsHolder, XmlElement rootObjectElement)
		{
			var metadatas = ComponentSerializationMedatada.All;

			foreach (var meta in metadatas)
			{
				string componentName = meta.ComponentName;

				// The component name is placed between single quotes in the XPath expression and
				// matched against the name attribute.
				XmlNode compInfo = componentsHolder.SelectSingleNode(string.Format("Component[@name='{0}']", componentName));

                XmlAttribute serialVer = null;
                if (compInfo != null)
                {
                    // serializationVersion is preferred; assemblyVersion is the fallback.
                    serialVer = compInfo.Attributes["serializationVersion"] ?? compInfo.Attributes["assemblyVersion"];
                }

                Version currentSerializationVersion;
                if (serialVer != null)
                {
                    // Throws if the attribute text does not parse as a Version.
                    currentSerializationVersion = new Version(serialVer.Value);
                    mComponentVersions[componentName] = currentSerializationVersion;
                    IDictionary<Type, XmlSerializer> overrides = meta.GetOverrides(currentSerializationVersion);
                    if (overrides != null)
                    {
                        foreach (KeyValuePair<Type, XmlSerializer> serializer in overrides)
                        {
                            mSerializers[serializer.Key] = serializer.Value;
                        }
                    }
                    foreach (var mapping in meta.TypeMappings)
                    {
                        mTypeMappings[mapping.Key] = mapping.Value;
                    }
                }

                // Re-reads assemblyVersion only, even when serializationVersion was used above; a
                // missing attribute passes null to AppliesOnVersion.
                serialVer = compInfo != null ? compInfo.Attributes["assemblyVersion"] : null;
                currentSerializationVersion = serialVer != null ? new Version(serialVer.Value) : null;

                foreach (var item in meta.LegacyDeserializers)
                {
                    if (item.AppliesOnVersion(currentSerializationVersion))
                    {
                        // Applied after the version overrides, so a matching legacy deserializer
                        // replaces them, and later matches replace earlier ones.
                        mSerializers[item.Type] = item.Deserializer;
                        if(item.OldTypeName != null)
                            mTypeMappings[item.OldTypeName] = item.Type;
                    }
                }
			}
		}

        public XmlSerializer GetSerializer(Type pObjectType, Type pFieldType)
        {
            XmlSerializer result = GetSerializerImpl(pObjectType, mSerializers);

            // Switches to the wrapper only when the runtime type differs from the declared field
            // type and the attribute serializer asks for wrapping.
            if (pObjectType != pFieldType && result.SerializesToAttribute && result.WrapAmbiguousAttributes)
            {
                result = GetSerializerImpl(pObjectType, this.mWrapperSerializers);
            }

            return result;
        }

        public XmlSerializer GetSerializer(Type pObjectType)
        {
            return GetSerializerImpl(pObjectType, mSerializers);
        }

        private XmlSerializer GetSerializerImpl(Type pObjectType, Dictionary<Type, XmlSerializer> serializers)
        {
            // Any ICustomSerializable type goes to the one shared CustomSerializer, ahead of every
            // table entry.
            if (TCustomSerialzable.IsAssignableFrom(pObjectType))
            {
                return CustomSerializer;
            }

            // Closed generics are reduced to their definition: List<int> becomes List<>, whose
            // base chain reaches object and the DefaultSerializer; the interface pass then finds
            // IList<> and returns ListSerializer.
            if (pObjectType.IsGenericType)
                pObjectType = pObjectType.GetGenericTypeDefinition();

            XmlSerializer result;
            Type currentType = pObjectType;

            while (true)
            {
                // Stops at the first type with an entry, or at object; arrays like int[] reach the
                // Array entry this way, while byte[] has its own exact entry.
                if (serializers.TryGetValue(currentType, out result) || currentType == TObject)
                    break;
                
                currentType = currentType.BaseType;
            }

            // Checks the exact type, so interfaces are searched only when the plain default
            // serializer matched, not a subclass of it.
            if (result.GetType() == typeof(DefaultSerializer))
            {
                XmlSerializer iResult = null;
				foreach (var int2Check in pObjectType.GetInterfaces())
				{
					var currentInterface = int2Check;
                    if (currentInterface.IsGenericType)
                        currentInterface = currentInterface.GetGenericTypeDefinition();

                    // Generic interfaces are reduced to definitions too; the first match in
                    // GetInterfaces order is used.
                    if (serializers.TryGetValue(currentInterface, out iResult))
                        break;
                }

                if (iResult != null)
                    result = iResult;
            }

            if (result == null)
                throw new Exception("Serializer not found for Type " + pObjectType);

            return result;
        }

        public void RegisterSerializer<T>(XmlSerializer serializer)
        {
            RegisterSerializer(typeof(T), serializer);
        }

        public void RegisterSerializer(Type type, XmlSerializer serializer)
        {
            // Replaces any earlier serializer for the same type.
            this.mSerializers[type] = serializer;
            if (serializer.SerializesToAttribute)
            {
                this.mWrapperSerializers[type] = new AttributeWrapperSerializer(serializer);
            }
        }

        /// <summary>
        /// Static, so one instance serves every profile.
        /// </summary>
        private static readonly CustomSerializer CustomSerializer = new CustomSerializer();

        public void RegisterGlobalObject(string name, object obj)
        {
            Expect.ShouldNotBeNull(obj, "");
            // Stored with a "#" prefix, so "Origin" is kept as "#Origin".
            name = "#" + name;
            mGlobalNames2Objects[name] = obj;
            // Registering the same object again under another name leaves the old name mapped to
            // it, while GetGlobalObjectName returns the newest.
            mGlobalObjects2Names[obj] = name;
        }

        public bool IsGlobalObjectName(string name)
        {
            // Takes the bare name and adds "#" for the lookup, but the null marker is compared as
            // given.
            if (name == SpecialNames.NullRef)
                return true;

            return mGlobalNames2Objects.ContainsKey("#" + name);
        }

        public bool IsGlobalObject(object obj)
        {
            // Null counts as global, matching GetGlobalObjectName returning the null marker.
            if (obj == null)
                return true;

            return mGlobalObjects2Names.ContainsKey(obj);
        }

        public string GetGlobalObjectName(object obj)
        {

            if (obj == null)
                return SpecialNames.NullRef;

            // Unregistered objects give null; registered ones give the "#"-prefixed name.
            string name = null;
            mGlobalObjects2Names.TryGetValue(obj, out name);

            return name;
        }

        public bool TryGetGlobalObject(string name, out object obj)
        {
            // Unlike IsGlobalObjectName, the name is looked up as given, so it must already carry
            // the "#" prefix.
            if (name == SpecialNames.NullRef)
            {
                obj = null;
                return true;
            }

            return mGlobalNames2Objects.TryGetValue(name, out obj);
        }

        public bool TrySerializeGlobalObjectInto(XmlElement element, object obj, string attrName, SerializationContext context)
        {
            // A null object yields the null marker, so null is also written as a reference.
            string name = GetGlobalObjectName(obj);
            if (name != null)
            {
                XmlAttribute attr = context.Document.CreateAttribute(attrName);
                attr.Value = name;
                element.Attributes.Append(attr);
                return true;
            }
            // The element is left untouched when the object is not global.
            return false;
        }

        /// <summary>
        /// Called from the base constructor, before derived constructor bodies run. Keys include
        /// the generic definitions IList&lt;&gt;, IDictionary&lt;,&gt; and HashSet&lt;&gt;, reached
        /// through the generic reduction in GetSerializerImpl.
        /// </summary>
        protected virtual void RegisterBaseSerializers()
        {
            RegisterSerializer<object>(new DefaultSerializer());
            RegisterSerializer<Type>(new TypeSerializer());
            RegisterSerializer<ManagedObject>(new ManagedObjectSerializer());
            RegisterSerializer<Enum>(new EnumSerializer());
            RegisterSerializer<Guid>(new GuidSerializer());
            RegisterSerializer<string>(new StringSerializer());
            RegisterSerializer<long>(new Int64Serializer());
            RegisterSerializer<ulong>(new UInt64Serializer());
            RegisterSerializer<int>(new Int32Serializer());
            RegisterSerializer<uint>(new UInt32Serializer());
            RegisterSerializer<short>(new Int16Serializer());
            RegisterSerializer<ushort>(new UInt16Serializer());
            RegisterSerializer<float>(new FloatSerializer());
            RegisterSerializer<double>(new DoubleSerializer());
            RegisterSerializer<bool>(new BooleanSerializer());
            RegisterSerializer(typeof(IList<>), new ListSerializer());
            RegisterSerializer(typeof(Array), new ArraySerializer());
            RegisterSerializer(typeof(IDictionary<,>), new DictionarySerializer());
            RegisterSerializer(typeof(SortedDictionary<,>), new SortedDictionarySerializer());
            RegisterSerializer(typeof(HashSet<>), new HashSetSerializer());
            RegisterSerializer<ObjectDictionary>(new ObjectDictionarySerializer());
            RegisterSerializer<ApproximateComparer>(new ApxSerializer());
            RegisterSerializer<Vect2>(new Vect2Serializer());
            RegisterSerializer<Vect3>(new Vect3Serializer());
            RegisterSerializer<Matrix3x3>(new Matrix3x3Serializer());
            RegisterSerializer<Matrix4x4>(new Matrix4x4Serializer());
            RegisterSerializer<SimplePolygon2>(new SimplePolygon2Serializer());
            RegisterSerializer<AABB2>(new AABB2Serializer());
            RegisterSerializer<AABB3>(new AABB3Serializer());
            RegisterSerializer<LineSegment2>(new LineSegment2Serializer());
            RegisterSerializer<LineSegment3>(new LineSegment3Serializer());
            RegisterSerializer<Line2>(new Line2Serializer());
            RegisterSerializer<Arc>(new ArcSerializer());
            RegisterSerializer<System.Drawing.Image>(new ImageAttachmentSerializer());
            RegisterSerializer<byte[]>(new ByteArrayAttachmentSerializer());
        }
	}
}
