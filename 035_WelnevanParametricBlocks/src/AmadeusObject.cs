/*
 * Gives each object a plain integer id alongside the Guid kept by VerandaObject. The constructors
 * without an id argument take the next number from the shared NumericIdProvider. The constructor
 * with an id argument stores that number and does not touch the provider. Serialize adds the
 * number as an attribute to the base node, and Deserialize reads it back.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using System.Xml;
using Welnevan.Utils;



namespace Welnevan.ParametricBlocks
{
	public abstract class AmadeusObject : VerandaObject
	{
		private const string XmlAttributeNumericId = "numericId";
		protected int mNumericId;

		protected AmadeusObject(Guid pId, IViewContext viewContext = null) : base(pId, viewContext) {
			mNumericId = NumericIdProvider.Provider.NewId();
		}
		
		protected AmadeusObject(IViewContext viewContext = null) : base(viewContext) {
			mNumericId = NumericIdProvider.Provider.NewId();
		}
		
		protected AmadeusObject(int pNumericId, IViewContext viewContext = null) : base(viewContext) {
			mNumericId = pNumericId;
		}

		public int NumericId {
			get { return mNumericId; }
			set { mNumericId = value; }
		}

		public override XmlNode Serialize(XmlDocument pDocument) {
			XmlNode resultNode = base.Serialize(pDocument);
			resultNode.AddAttribute(XmlAttributeNumericId, mNumericId.ToString());
			return resultNode;
		}
		
		public override void Deserialize(XmlNode pNode) {
			base.Deserialize(pNode);
			mNumericId = pNode.GetIntAttribute(XmlAttributeNumericId);
			// Lifts the shared counter to at least the loaded number so later NewId calls go past
			// it; with the counter at 12, loading id 40 makes the next NewId return 41.
			NumericIdProvider.Provider.Raise(mNumericId);
		}
		
		public override string ToString()
		{
			var sb = new System.Text.StringBuilder(base.ToString());
			sb.AppendFormat(", num {0}", mNumericId);
			return sb.ToString();
		}
	}
}
