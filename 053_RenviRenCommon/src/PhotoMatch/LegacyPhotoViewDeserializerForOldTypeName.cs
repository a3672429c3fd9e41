using System;
using System.Xml;
using Welnevan.Serialization;
using Welnevan.Serialization.Serializers;

namespace RenviRen.Common.PhotoMatch
{
	/// <summary>
	///  This class was needed when the AbstractPhotoView class was renamed to the 
	///  PhotoView class. This class doesn't do any serialization, and furthermore
	///  if we attempt to serialize it, it will throw an exception. This class just
	///  takes the serialization information used for the PhotoView class and deserializes
	///  it directly into an instance of the PhotoView class.
	/// </summary>
	public class LegacyPhotoViewDeserializerForOldTypeName : XmlSerializer
	{
		/// <summary>
		/// Reading only: writing through this type always throws.
		/// </summary>
		protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName,
		                                                params object[] pParameters)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Always builds a PhotoView, whatever pConcreteType is, so data saved under the old type
		/// name loads as the current type.
		/// </summary>
		protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType,
		                                          params object[] pParameters)
		{
			PhotoView view = new PhotoView();
			DefaultSerializer.DeserializeIntoObject<PhotoView>(pNode, pContext, view);
			return view;
		}

		public override bool SerializesToAttribute
		{
			get { return false; }
		}
	}
}
