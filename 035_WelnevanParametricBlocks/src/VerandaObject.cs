/*
 * Base project element with a Guid identity. The parameterless constructor makes a new Guid, and
 * the other checks the given one with Validator.Check before storing it. Serialize creates an
 * element named after the runtime type with a guid attribute, and Deserialize replaces the id from
 * that attribute. Subclasses extend both by calling the base first.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using System.Xml;
using Welnevan.Utils;
using Welnevan.AppFwExt;

namespace Welnevan.ParametricBlocks
{
	public abstract class VerandaObject : ProjectElement
	{
		protected Guid mId;
		public Guid Id
		{
			get { return mId; }
		}
		
		protected VerandaObject(IViewContext viewContext = null) : this(Guid.NewGuid(), viewContext)
		{}
				
		protected VerandaObject(Guid pId, IViewContext viewContext = null) : base(viewContext)
		{
			Validator.Check(pId, "pId");
			mId = pId;
		}
			
		public override string ToString()
		{
			return string.Format("{0} {1}", GetType().Name, mId);
		}

		public virtual XmlNode Serialize(XmlDocument pDocument) {
			XmlNode resultNode = pDocument.CreateElement(GetType().Name);
			resultNode.AddAttribute("guid", Id);
			return resultNode;
		}
		
		public virtual void Deserialize(XmlNode pNode) {
			mId = new Guid(pNode.GetAttribute("guid"));
		}
	}
}
