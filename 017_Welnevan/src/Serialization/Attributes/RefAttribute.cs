/*
 * Field marker whose NodeType is Ref. IgnoreMissing sets the flag that IgnoreMissingObject reads.
 */
namespace Welnevan.Serialization.Attributes
{
	public sealed class RefAttribute : FieldSerializationInfoAttribute
	{
		public override NodeType NodeType { get { return NodeType.Ref; } }

		public bool IgnoreMissing { get { return _ignoreMissing; } set { _ignoreMissing = value; } }
		public RefAttribute()
		{
		}
		public RefAttribute( string DefaultName ) : base( DefaultName ) { }
	}
}
