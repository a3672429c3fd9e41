/*
 * Field marker that tags a member as a Child node, with an optional name.
 */
namespace Welnevan.Serialization.Attributes
{
	public class ChildAttribute : FieldSerializationInfoAttribute
	{
		public ChildAttribute()
		{
		}
		public ChildAttribute( string DefaultName ) : base( DefaultName ) { }
	}
}
