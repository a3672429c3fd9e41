/*
 * Describes one library entry by ID, display name and icon. An entry is optionally backed either
 * by a list of positioned nodes or by an XML element node, from which a product name and a grid
 * polygon are read. Equality and hashing use only ID, display name and icon, so two instances
 * built from different XML or node lists still count as equal.
 */
using System.Collections.Generic;
using System.Xml;
using Welnevan.UIControls;
using Welnevan.Utils;

namespace Welnevan.LibraryManager
{
	public class LibraryElement : ILibraryElement
	{
		#region Fields

		private string mId;
		private string mDisplayName;
		private string mIcon;
		/// <summary>
		/// Starts as an empty list, so Nodes is not null unless a null list is passed to the nodes
		/// constructor.
		/// </summary>
		private IEnumerable<LibraryElementNode> mNodes = new List<LibraryElementNode>();
		private XmlNode mElementNode;

		#endregion

		#region Properties

		public string ID
		{
			get { return this.mId; }
		}

		public string DisplayName
		{
			get { return this.mDisplayName; }
		}

		public string Icon
		{
			get { return this.mIcon; }
		}

		internal IEnumerable<LibraryElementNode> Nodes
		{
			get { return this.mNodes; }
		}

		public XmlNode ElementNode
		{
			get { return mElementNode; }
		}

		public string ProductName
		{
			get
			{
				// ReSharper disable once ConvertIfStatementToReturnStatement
				if (mElementNode == null)
					return null;

				// Yields null when there is no element node or when the ProductName attribute is
				// absent.
				return XmlHelper.HasAttribute(mElementNode, "ProductName") ? XmlHelper.GetAttribute(mElementNode, "ProductName") : null;
			}
		}
		#endregion

		public XmlNode GridPolygonNode
		{
			get
			{
				if (this.mElementNode == null)
					return null;

				// Looks up the child element CurtainWallGpGroup and then its GridPolygon child; if
				// either is missing, the result is null.
				var curtainWallGpGroupNode = this.mElementNode.SelectSingleNode("CurtainWallGpGroup");
				return curtainWallGpGroupNode == null ? null : curtainWallGpGroupNode.SelectSingleNode("GridPolygon");
			}
		}

		#region Constructor

		public LibraryElement(string pID, string pDisplayName, string pIcon)
		{
			this.mId = pID;
			this.mDisplayName = pDisplayName;
			this.mIcon = pIcon;
		}

		internal LibraryElement(string pId, string pDisplayName, string pIcon, IEnumerable<LibraryElementNode> pNodes)
			: this(pId, pDisplayName, pIcon)
		{
			this.mNodes = pNodes;
		}

		internal LibraryElement(string pID, string pDisplayName, string pIcon, XmlNode pElementNode)
			: this(pID, pDisplayName, pIcon)
		{
			this.mElementNode = pElementNode;
		}
		#endregion Constructor

		public override string ToString()
		{
			return this.mDisplayName;
		}

		public override int GetHashCode()
		{
			// Combines the same three fields that Equals compares, so equal elements get equal
			// hashes; all three fields must be non-null here.
			return this.mId.GetHashCode() ^ this.mDisplayName.GetHashCode() ^ this.mIcon.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var element = obj as LibraryElement;
			return element != null && Equals(element);
		}

		private bool Equals(LibraryElement other)
		{
			// Uses ordinal string comparison, so "Door" and "door" differ here, although
			// AddElement in Library treats them as duplicates.
			return this.mId == other.mId && this.mDisplayName == other.mDisplayName && this.mIcon == other.mIcon;
		}

		#region Inner Classes

		/// <summary>
		/// Holds a node ID with integer X and Y coordinates; ToString shows only the ID.
		/// </summary>
		internal class LibraryElementNode
		{
			#region Fields

			private string mId;
			private int mX;
			private int mY;

			#endregion Fields
			#region Constructor

			internal LibraryElementNode(string pId, int pX, int pY)
			{
				this.mId = pId;
				this.mX = pX;
				this.mY = pY;
			}
			#endregion Constructor

			#region Methods
			public override string ToString()
			{
				return this.mId.ToString();
			}
			#endregion Methods
		}
		#endregion Inner Classes
	}
}
