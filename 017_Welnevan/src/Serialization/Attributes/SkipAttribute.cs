/*
 * Field marker whose NodeType is Skip. NonSerialized fields receive it as well.
 */
using System;

namespace Welnevan.Serialization.Attributes
{
	[AttributeUsage( System.AttributeTargets.Property | System.AttributeTargets.Field )]
	public sealed class SkipAttribute : FieldSerializationInfoAttribute
	{
		public override NodeType NodeType { get { return NodeType.Skip; } }
	}
}
