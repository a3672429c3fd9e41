/*
 * Wrap produced XML nodes so they can be attached to a parent later: attributes go into the
 * parent's attribute list, elements become children. RefXmlElementHolder ties an element to the
 * serialized object and a random GUID. It may start as a stub with no element, and writes its id
 * attribute only once referenced twice, in either order. The orphan holder marks itself referenced
 * twice at once and refuses attachment.
 */
using System;
using System.Xml;

namespace Welnevan.Serialization
{
	public class XmlAttributeHolder : IXmlNodeHolder
	{
		System.Xml.XmlAttribute mNode;
		public XmlAttributeHolder(System.Xml.XmlAttribute pNode)
		{
			mNode = pNode;
		}
		#region IXmlNodeHolder Members

	    public XmlNode Node
	    {
	        get { return mNode; }
	    }

	    public void AddToParent(XmlNode pParent)
		{
			pParent.Attributes.Append(mNode);
		}
		#endregion
	}

	public class XmlElementHolder : IXmlNodeHolder
	{
		protected System.Xml.XmlElement mNode;
		public XmlElementHolder(System.Xml.XmlElement pNode)
		{
			mNode = pNode;
		}
		#region IXmlNodeHolder Members

	    public XmlNode Node
	    {
	        get { return mNode; }
	    }

	    public virtual void AddToParent(XmlNode pParent)
		{
			pParent.AppendChild(mNode);
		}
		#endregion
	}

	public class RefXmlElementHolder : XmlElementHolder
	{
		public Guid Id { get { return mId; } }
		/// <summary>
		/// A new GUID per holder; it is written as the id attribute.
		/// </summary>
		private Guid mId = Guid.NewGuid();
		private bool mReferencedTwice;

		public new XmlElement Node { get { return mNode; } }

		public RefXmlElementHolder(XmlElement pNode, object obj) : base(pNode)
		{
			SerializedObject = obj;
		}

		public static RefXmlElementHolder CreateStub(object obj)
		{
			return new RefXmlElementHolder(null, obj);
		}

		/// <summary>
		/// Allowed once, on a stub only; an id already requested is written now.
		/// </summary>
		public void Unstub(XmlElement pNode)
		{
			if (mNode != null)
				throw new Exception("Not a stub!");
			mNode = pNode;
			if (mReferencedTwice)
				CreateIdAttribute();
		}

		public bool IsStub { get { return mNode == null; } }
		public object SerializedObject { get; private set; }

		/// <summary>
		/// Repeat calls do nothing; on a stub the id waits until Unstub supplies the element.
		/// </summary>
		public void NotifyReferencedTwice()
		{
			if (!mReferencedTwice)
			{
				if (mNode != null)
					CreateIdAttribute();
				mReferencedTwice = true;
			}
		}

		private void CreateIdAttribute()
		{
			var attr = SpecialNames.CreateIdAttribute(Node.OwnerDocument);
			attr.InnerText = mId.ToString();
			Node.Attributes.Append(attr);
		}
	}


	public class OrphanXmlElementHolder : RefXmlElementHolder
	{
		public OrphanXmlElementHolder(XmlElement node, object serializedObject) : base(node, serializedObject)
		{
			// With a real element the id attribute is written here; for a stub it is written at
			// Unstub.
			NotifyReferencedTwice();
		}
		public new static OrphanXmlElementHolder CreateStub(object obj)
		{
			return new OrphanXmlElementHolder(null, obj);
		}
		public override void AddToParent(XmlNode pParent)
		{
			throw new InvalidOperationException("Orphan nodes could not be added inside main document!");
		}
	}
}
