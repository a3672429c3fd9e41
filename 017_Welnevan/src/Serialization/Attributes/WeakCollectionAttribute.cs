/*
 * Field marker whose NodeType comes from the WeaknessMode given, Weak by default, and which can
 * set IgnoreMissing.
 */
using System;

namespace Welnevan.Serialization.Attributes
{
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field )]
	public class WeakCollectionAttribute : FieldSerializationInfoAttribute
	{
		public override NodeType NodeType { get { return _nodeType; } }

		public bool IgnoreMissing { get { return _ignoreMissing; } set { _ignoreMissing = value; } }
		public WeakCollectionAttribute(WeaknessMode mode = WeaknessMode.Weak)
		{
			// Casts the WeaknessMode's numeric value to NodeType, so each mode's number must equal
			// the matching NodeType number.
			_nodeType = (NodeType)mode;
		}
		public WeakCollectionAttribute( string name, WeaknessMode mode = WeaknessMode.Weak ) : base( name )
		{
			_nodeType = (NodeType)mode;
		}
		private NodeType _nodeType;
	}
}
