/*
 * Provides the base attribute that tells the serializer how to treat a member, plus static lookups
 * that find the attribute applying to a FieldInfo. Both lookups go through static concurrent
 * caches. A compiler-generated backing field is mapped to its auto-property, so attributes written
 * on the property also apply to the field. A field with no attribute gets the shared Default
 * instance, whose NodeType is Child. A [NonSerialized] field gets a SkipAttribute instead.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Welnevan.Serialization.Attributes
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public abstract class FieldSerializationInfoAttribute : Attribute
	{
		private static FieldSerializationInfoAttribute _default = new DefaultFieldSerializationInfoAttribute();
		/// <summary>
		/// Maps each field to its resolved attribute. Entries are only ever added, so each
		/// FieldInfo is resolved once.
		/// </summary>
		private readonly static ConcurrentDictionary<FieldInfo, FieldSerializationInfoAttribute> _GetFieldInfoAttribute_Cache = new ConcurrentDictionary<FieldInfo, FieldSerializationInfoAttribute>();
		/// <summary>
		/// Keyed by the pair (field, attribute type), because the same field is queried for
		/// NonSerializedAttribute and for FieldSerializationInfoAttribute.
		/// </summary>
		private readonly static ConcurrentDictionary<Tuple<FieldInfo, Type>, object[]> _GetAttributes_Cache = new ConcurrentDictionary<Tuple<FieldInfo, Type>, object[]>();

		private string mName;
		private string[] mAcceptedNames;
		/// <summary>
		/// Protected so that RefAttribute and WeakCollectionAttribute can expose it as
		/// IgnoreMissing; IgnoreMissingObject reads it.
		/// </summary>
		protected bool _ignoreMissing = false;

		internal const BindingFlags AllMemberFields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetField;
		internal const BindingFlags AllMemberProperties = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetProperty;

		public virtual NodeType NodeType { get { return NodeType.Child; } }
		public string Name { get { return mName; } }
		public string AcceptNames { get { return "Don't ask stupid questions!"; } 
			// Splits on commas and removes every space, so "a, b c" becomes ["a", "bc"]. A null
			// value throws in Split.
			set
			{
				mAcceptedNames = value.Split(',');
				for(int i = 0; i < mAcceptedNames.Length ; ++ i ) {
					mAcceptedNames[ i ] = mAcceptedNames[ i ].Replace( " ", "" );
				}
			}
		}
		public string[] AcceptedNamesArray { get { return mAcceptedNames; } }
		public FieldSerializationInfoAttribute()
		{
		}
		public FieldSerializationInfoAttribute( string DefaultName )
		{
			mName = DefaultName;
		}

		public static FieldSerializationInfoAttribute Default { get { return _default; } }

		/// <summary>
		/// Checks NonSerialized first, so it takes priority over any serialization attribute. That
		/// SkipAttribute is returned before the cache write, so a new one is created on each call.
		/// </summary>
		public static FieldSerializationInfoAttribute GetFieldInfoAttribute(FieldInfo field)
		{
			FieldSerializationInfoAttribute result;
			if (!_GetFieldInfoAttribute_Cache.TryGetValue(field, out result))
			{
				var NonSerializedAttrs = GetAttributes(field, typeof(System.NonSerializedAttribute));
					
				if (NonSerializedAttrs.Length > 0) return new SkipAttribute();

				var attrs = GetAttributes(field, typeof(FieldSerializationInfoAttribute));

				result = attrs.Length > 0 ? attrs[0] as FieldSerializationInfoAttribute : Default;
				_GetFieldInfoAttribute_Cache[field] = result;
			}
			return result;
		}
		public static NodeType GetNodeType(FieldInfo field)
		{
			return GetFieldInfoAttribute(field).NodeType;
		}

		/// <summary>
		/// For a backing field marked CompilerGenerated, looks for a property with the derived name
		/// among the instance properties of the declaring type, public or not. If none matches, it
		/// reads the field itself. Inherited attributes are included.
		/// </summary>
		private static object[] GetAttributes(FieldInfo field, Type attributeType)
		{
			var key = new Tuple<FieldInfo, Type>(field, attributeType);
			object[] result;

			if (!_GetAttributes_Cache.TryGetValue(key, out result))
			{
				MemberInfo member = field;
				if (field.GetCustomAttributes(typeof(CompilerGeneratedAttribute), false).Length > 0)
				{
					var getter = field.DeclaringType.GetProperties(AllMemberProperties).FirstOrDefault(p => p.Name == GetAutoPropertyName(field));
					if (getter != null)
					{
						member = getter;
					}
				}

				result = member.GetCustomAttributes(attributeType, true);
				_GetAttributes_Cache[key] = result;
			}

			return result;
		}

		/// <summary>
		/// For "&lt;Size&gt;k__BackingField", start is 1 and end is 4, so Substring(1, 4) returns
		/// "Size". A name without '&lt;' and '&gt;' gives a negative length, and Substring throws.
		/// </summary>
		public static string GetAutoPropertyName(FieldInfo f)
		{
			int start = f.Name.IndexOf('<') + 1;
			int end = f.Name.IndexOf('>') - 1;
			return f.Name.Substring(start, end - start + 1);
		}

		/// <summary>
		/// Bitwise test: true when nodeType shares any bit with the Childless mask.
		/// </summary>
		public static bool IsChildlessNodetype(NodeType nodeType)
		{
			return (nodeType & NodeType.Childless) != 0;
		}

		/// <summary>
		/// Ignores NonSerialized and returns false when the member has no serialization attribute.
		/// </summary>
		internal static bool IgnoreMissingObject(System.Reflection.FieldInfo field)
		{
			// Reads the attributes through GetAttributes, which caches them, so auto-property
			// backing fields use the marker on their property.
			var attribute = GetAttributes(field, typeof(FieldSerializationInfoAttribute)).OfType<FieldSerializationInfoAttribute>().FirstOrDefault();
			return attribute != null && attribute._ignoreMissing;
		}

		/// <summary>
		/// Private type, so the only instance is the one exposed through Default.
		/// </summary>
		private class DefaultFieldSerializationInfoAttribute : FieldSerializationInfoAttribute { }
	}
}
