/*
 * Reads material XML written under the old type name into a VisualMaterial, and throws if asked to
 * serialize. A node with a "Material" child has its fields read from that child and its name from
 * its own Name attribute; any other node is read directly.
 */
using System;
using System.Xml;
using Welnevan.Serialization;
using Welnevan.Serialization.Serializers;

namespace Welnevan.VisualModeler3.Appearance
{
	public class LegacyMaterialDeserializer : XmlSerializer
	{
		protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
		{
			throw new InvalidOperationException();
		}

		protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
		{
			var result = new VisualMaterial();
			var materialNode = pNode.SelectSingleNode("Material");
			if(materialNode != null)
			{
				DefaultSerializer.DeserializeIntoObject(materialNode, pContext, result);
				// The name is assigned after the fields are read, so the outer attribute wins over
				// any Name inside the child.
				result.Name = pNode.Attributes["Name"].Value;
			}
			else
			{
				DefaultSerializer.DeserializeIntoObject(pNode, pContext, result);
			}
			return result;
		}

		public override bool SerializesToAttribute
		{
			get { return false; }
		}
	}
}
