/*
 * A legacy-deserializer attribute requires at least one version constraint. Classes may carry
 * several, each naming the deserializer type to use.
 */
using System;
using System.Linq;

namespace Welnevan.Serialization.Attributes
{
	public abstract class LegacyDeserializerAttributeBase : Attribute
	{
		public string OldTypeName { get; set; }
		public string[] VersionConstraints { get; private set; }
		/// <summary>
		/// An empty constraint list throws at construction. A null array throws in Any().
		/// </summary>
		public LegacyDeserializerAttributeBase(params string[] versionConstraints)
		{
			if (!versionConstraints.Any())
				throw new Exception("LegacyDeserializerAttributeBase: at least one version constraint is required!");

			VersionConstraints = versionConstraints;
		}
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UseLegacyDeserializerAttribute : LegacyDeserializerAttributeBase
	{
		public Type DeserializerType { get; private set; }
		public UseLegacyDeserializerAttribute(Type deserializerType, params string[] versionConstraints) : base(versionConstraints)
		{
			DeserializerType = deserializerType;
		}
	}
}
