/*
 * Field marker whose NodeType is Orphan, with an optional name.
 */
namespace Welnevan.Serialization.Attributes
{
	public class OrphanAttribute : FieldSerializationInfoAttribute
	{
		public override NodeType NodeType { get { return NodeType.Orphan; } }

		public OrphanAttribute()
		{
		}
		public OrphanAttribute( string name ) : base( name ) { }

	}
}
