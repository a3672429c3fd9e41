/*
 * Keeps a static registry of per-assembly serialization metadata, keyed by assembly simple name,
 * plus a global map from legacy type names to current types. LazyInitAll fills the registry from
 * SerializationProfile.GetAssemblies(true), and Find, All and EnsureComponentRegistered call it
 * first, so their lookups see assemblies the profile reports at the time of each call. Each
 * instance records the assembly, a serialization version, the file's last write time and the
 * legacy deserializer data found in the assembly. CreateXmlNodeForSerializationFile turns that
 * record into a Component element for a serialization file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Welnevan.Serialization
{
	internal class ComponentSerializationMedatada
	{
		#region Static

		/// <summary>
		/// Drops only the registry, and the next LazyInitAll builds a fresh one. The static legacy
		/// type map is kept and is refilled as metadata objects are rebuilt.
		/// </summary>
		internal static void InvalidateAll()
		{
			mAllMetadata = null;
		}

		/// <summary>
		/// Runs in full on every call, not only the first: it rescans the assemblies and replaces
		/// each entry with a new instance, which also reruns the legacy scan in the constructor.
		/// Assemblies with an empty Location have no file to read a build time from and are
		/// skipped.
		/// </summary>
		private static void LazyInitAll()
		{
			if (mAllMetadata == null)
			{
				mAllMetadata = new Dictionary<string, ComponentSerializationMedatada>();
			}

			foreach (Assembly assembly in SerializationProfile.GetAssemblies(true))
			{
				if (!string.IsNullOrEmpty(assembly.Location))
				{
					ComponentSerializationMedatada metadata = new ComponentSerializationMedatada(assembly, assembly.GetName().Version);
					mAllMetadata[metadata.ComponentName] = metadata;
				}
			}
		}

		/// <summary>
		/// Adds an assembly that the profile's list may not include; an existing entry with the
		/// same name is left as it is.
		/// </summary>
		internal static void EnsureComponentRegistered(Assembly assembly)
		{
			LazyInitAll();

			string componentName = GetComponentName(assembly);
			if (!mAllMetadata.ContainsKey(componentName) && !string.IsNullOrEmpty(assembly.Location))
			{
				ComponentSerializationMedatada metadata = new ComponentSerializationMedatada(assembly, assembly.GetName().Version);
				mAllMetadata[metadata.ComponentName] = metadata;
			}
		}

		private static string GetComponentName(Assembly assembly)
		{
			return assembly.GetName().Name;
		}

		/// <summary>
		/// Keyed by the assembly simple name, so two assemblies with the same name but different
		/// versions share one slot, and the last one written wins.
		/// </summary>
		private static Dictionary<string, ComponentSerializationMedatada> mAllMetadata
			= new Dictionary<string, ComponentSerializationMedatada>();

		/// <summary>
		/// Shared by all components; when two assemblies map the same old type name, the one
		/// constructed last wins.
		/// </summary>
		private static Dictionary<string, Type> mAllLegacyTypeMappings = new Dictionary<string, Type>();
		private Dictionary<string, Type> mLegacyTypeMappings = new Dictionary<string, Type>();
		private Dictionary<Version, Dictionary<Type, XmlSerializer>> mOverridenSerializers
		                                                             = new Dictionary<Version, Dictionary<Type, XmlSerializer>>();

		#endregion

		#region Instance stuff

		/// <summary>
		/// The version argument becomes SerializationVersion; the shown callers pass the assembly's
		/// own version. BuildTime comes from the assembly file's last write time on disk, not from
		/// any value inside the assembly.
		/// </summary>
		public ComponentSerializationMedatada(Assembly assembly, Version mSerializationVersion)
		{
			Assembly = assembly;
			this.mSerializationVersion = mSerializationVersion;

			BuildTime = File.GetLastWriteTime(assembly.Location);
			mComponentName = GetComponentName(Assembly);

			_legacyDeserializerDataCollection = LegacyDeserializerData.FindAll(assembly).ToArray();
			foreach (var deserializerData in _legacyDeserializerDataCollection)
			{
				// Entries without an old type name stay in LegacyDeserializers but add no name
				// mapping.
				if (deserializerData.OldTypeName != null)
				{
					mLegacyTypeMappings[deserializerData.OldTypeName] = deserializerData.Type;
					mAllLegacyTypeMappings[deserializerData.OldTypeName] = deserializerData.Type;
				}
			}
		}

		#endregion

		#region Members

		private string mComponentName;

		public string ComponentName
		{
			get { return mComponentName; }
		}

		private Version mSerializationVersion;

		public Version SerializationVersion
		{
			get { return mSerializationVersion; }
		}

		/// <summary>
		/// Returns null when no component of that name is registered.
		/// </summary>
		public static ComponentSerializationMedatada Find(string pComponentName)
		{
			LazyInitAll();

			ComponentSerializationMedatada temp;
			mAllMetadata.TryGetValue(pComponentName, out temp);
			return temp;
		}

		public static IEnumerable<ComponentSerializationMedatada> All
		{
			get
			{
				LazyInitAll();
				return mAllMetadata.Values;
			}
		}

		/// <summary>
		/// Returns null when nothing is stored for the given version; versions are matched by
		/// Version equality.
		/// </summary>
		public IDictionary<Type, XmlSerializer> GetOverrides(Version pVersion)
		{
			Dictionary<Type, XmlSerializer> temp;
			mOverridenSerializers.TryGetValue(pVersion, out temp);
			return temp;
		}


		public Assembly Assembly { get; private set; }

		public Version AssemblyVersion
		{
			get { return Assembly.GetName().Version; }
		}

		internal DateTime BuildTime;

		#endregion

		#region Legacy support


		private LegacyDeserializerData[] _legacyDeserializerDataCollection;
		internal IEnumerable<LegacyDeserializerData> LegacyDeserializers { get { return _legacyDeserializerDataCollection; } }

		internal IDictionary<string, Type> TypeMappings
		{
			get { return mLegacyTypeMappings; }
		}

		/// <summary>
		/// Does not call LazyInitAll, so it only knows names from metadata objects already
		/// constructed, and returns null for an unknown name.
		/// </summary>
		internal static Type TryGetTypeByLegacyTypeName(string typeName)
		{
			Type temp;
			mAllLegacyTypeMappings.TryGetValue(typeName, out temp);
			return temp;
		}

		#endregion

		#region Deserialization

		/// <summary>
		/// The element is created by the document but not attached, so the caller must append it.
		/// serializationVersion is left out when that version is null, and buildTime uses the
		/// invariant culture so it reads the same on any machine.
		/// </summary>
		public XmlElement CreateXmlNodeForSerializationFile(XmlDocument document)
		{
			XmlElement node = document.CreateElement("Component");

			XmlAttribute attribute = document.CreateAttribute("name");
			attribute.Value = this.ComponentName;
			node.Attributes.Append(attribute);

			attribute = document.CreateAttribute("assemblyVersion");
			attribute.Value = this.AssemblyVersion.ToString();
			node.Attributes.Append(attribute);

			if (this.mSerializationVersion != null)
			{
				attribute = document.CreateAttribute("serializationVersion");
				attribute.Value = this.mSerializationVersion.ToString();
				node.Attributes.Append(attribute);
			}

			attribute = document.CreateAttribute("buildTime");
			attribute.Value = BuildTime.ToString(CultureInfo.InvariantCulture);
			node.Attributes.Append(attribute);

			return node;
		}

		#endregion
	}
}
