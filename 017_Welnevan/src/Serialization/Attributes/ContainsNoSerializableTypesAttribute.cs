/*
 * Marker for assemblies; carries no data.
 */
using System;

namespace Welnevan.Serialization.Attributes
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ContainsNoSerializableTypesAttribute : Attribute
	{
	}
}
