/*
 * Turns the XML text in a dynamic selection's settings into a node tree and rebuilds XML from such
 * a tree. Each element becomes a composite node and each attribute a leaf, and both keep a clone
 * of their XML node in ManageObjectPointer. CreateXmlNodeFromCompositeNode rebuilds output from
 * those clones, not from leaf values.
 */
using System;
using System.Xml;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static CompositeNode CreateNodeFromXmlElement(XmlNode node, string key)
    {
      // Keys chain through the tree: key "K" and element "a" give "K.a", and an attribute "id" on
      // it gets "K.aid", with no dot before the attribute name.
      string key1 = key + "." + node.Name;
      INode[] nodes = new INode[0];
      CompositeNode compositeNode = new CompositeNode(key1, node.Name, nodes);
      compositeNode.ManageObjectPointer = node.Clone();
      if (node.Attributes != null)
      {
        foreach (XmlAttribute xmlAttribute in (XmlNamedNodeMap) node.Attributes)
        {
          LeafNode leaf = new LeafNode(key1 + xmlAttribute.Name, xmlAttribute.Name, xmlAttribute.Value);
          leaf.ValueCanBeNull = true;
          leaf.ManageObjectPointer = xmlAttribute.Clone();
          compositeNode.Children.Add(leaf);
        }
      }
      if (node.HasChildNodes)
      {
        // ChildNodes includes text and comment nodes, so each of those also becomes a composite
        // node, named for example "#text".
        foreach (XmlNode node1 in node.ChildNodes)
        {
          CompositeNode node2 = CreateNodeFromXmlElement(node1, key1);
          node2.ValueCanBeNull = true;
          compositeNode.Children.Add(node2);
        }
      }
      return compositeNode;
    }

    internal static unsafe ICompositeNode __ToNodes(HN_DynamicSelection_Mapper* @this, HP_DynamicSelection* dynamicSelection)
    {
      string key = nameof (HN_DynamicSelection_Mapper);
      INode[] inodes = new INode[0];
      CompositeNode compositeNode = new CompositeNode(key, "Configuration", inodes);
      XmlDocument xmlDocument = new XmlDocument();
      // A null resolver stops the parser from fetching external resources such as DTDs.
      xmlDocument.XmlResolver = null;
      string data = new string((char*) alloc_string(__HP_DynamicSelection_Settings(dynamicSelection)));
      try
      {
        // If the settings are not well-formed XML, LoadXml throws, the exception is swallowed, and
        // the Configuration node comes back without children.
        xmlDocument.LoadXml(data);
        if (xmlDocument.HasChildNodes)
        {
          foreach (XmlNode node in xmlDocument.ChildNodes)
          {
            CompositeNode node1 = CreateNodeFromXmlElement(node, key);
            node1.ValueCanBeNull = true;
            compositeNode.Children.Add(node1);
          }
        }
      }
      catch (Exception ex)
      {
      }
      return compositeNode;
    }

    internal static XmlNode CreateXmlNodeFromCompositeNode(XmlDocument xmlDocument, CompositeNode compositeNode)
    {
      if (compositeNode == null)
        return null;
      // A shallow import copies the element and its attributes but not its children; the
      // attributes are then dropped so that only leaf children put them back.
      XmlNode node = (xmlDocument.ImportNode(compositeNode.ManageObjectPointer as XmlNode, false));
      if (node.Attributes != null)
        node.Attributes.RemoveAll();
      foreach (INode child in compositeNode.Children)
      {
        if (child.Type == NodeType.Composite)
        {
          XmlNode xmlNodeFromCompositeNode = CreateXmlNodeFromCompositeNode(xmlDocument, (CompositeNode) child);
          if (xmlNodeFromCompositeNode != null)
            node.AppendChild(xmlNodeFromCompositeNode);
        }
        else if (child.Type == NodeType.Leaf && child.ManageObjectPointer != null && node.Attributes != null)
        {
          XmlAttribute objectPointer = child.ManageObjectPointer as XmlAttribute;
          // The attribute is cloned from the stored copy, so it carries the value captured at
          // parse time.
          XmlAttribute newChild = (XmlAttribute) (xmlDocument.ImportNode(objectPointer.Clone(), false));
          node.Attributes.Append(newChild);
        }
      }
      return node;
    }
}
