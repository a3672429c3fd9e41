/*
 * Binds a Windows Forms tree node to an edited object and keeps the object's TreeNodeList in step
 * with the nodes that show it. The constructor adds the node to that list, and Dispose takes it
 * out again. Remove and RemoveNode work down through the subtree and dispose each descendant.
 * ValueText, ValuePath and PathToRank build display strings by walking up Parent links and
 * stopping at the manager's root group. Selected recolours only item-kind nodes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Drawing;

public partial class HN_TreeNode : TreeNode, IDisposable
{
	private HN_EditedObject m_ItemData;
	private VELRANEX_pt_type m_TypeObject;
	private bool m_bToBeRefresh;
	private bool m_bSelected;
	private bool m_bStrikeout;
	private string m_sGroupToRestore;

	/// <summary>
	/// Registering in the item's TreeNodeList lets the item reach every node that displays it. The
	/// selected image is set to the normal image, so the icon does not change when the node is
	/// selected.
	/// </summary>
	public HN_TreeNode(HN_EditedObject item)
	{
		this.m_ItemData = item;
		this.m_TypeObject = item.TypeObject;
		this.m_bToBeRefresh = true;
		this.m_bSelected = false;
		this.m_bStrikeout = false;
		item.TreeNodeList.Add(this);
		this.Text = item.NodeText();
		this.ImageIndex = item.GetImageIndexWithLockCheck();
		base.SelectedImageIndex = this.ImageIndex;
	}

	private void DetachFromItemData()
	{
		// The IndexOf check makes a second detach, or a detach of a node that was never listed, do
		// nothing.
		int index = ItemData.TreeNodeList.IndexOf(this);
		if (index >= 0)
		{
			ItemData.TreeNodeList.RemoveAt(index);
		}
		ReleaseUnmanagedResources();
	}

	private void ReleaseUnmanagedResources()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
		// The disposing path unregisters the node from its item's managed list. The finalizer path
		// does not touch that list.
		if (disposing)
		{
		    DetachFromItemData();
		    return;
		}

		ReleaseUnmanagedResources();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Hides TreeNode.Remove. The node leaves the tree first. Then the last child is removed
	/// (recursing into its own subtree) and disposed, again and again, until Nodes is empty. This
	/// node itself is not disposed here.
	/// </summary>
	public new void Remove()
	{
		base.Remove();

		if (base.Nodes.Count > 0)
		{
			do
			{
				HN_TreeNode hN_TreeNode = (HN_TreeNode) base.Nodes[base.Nodes.Count - 1];
				hN_TreeNode.Remove();
				((IDisposable) hN_TreeNode)?.Dispose();
				
			}
			while (base.Nodes.Count > 0);
		}
	}

	/// <summary>
	/// Detaches from the tree without touching the children or the item registration, unlike
	/// Remove.
	/// </summary>
	public void Extract()
	{
		base.Remove();
	}

	public void DeleteChildGroupNode(TreeNodeCollection aCurrentCollection, HN_Manager aManager)
	{
		// The walk goes from the end backwards, so removing an entry does not shift indexes still
		// to be visited. For [item A, group B, group C], C and then B are removed and A is kept.
		int nodeIndex = aCurrentCollection.Count - 1;
		if (nodeIndex >= 0)
		{
			do
			{
				HN_TreeNode hN_TreeNode = (HN_TreeNode) aCurrentCollection[nodeIndex];
				if (hN_TreeNode.TypeObject == VELRANEX_pt_type.VELRANEX_pt_type_Group)
				{
					hN_TreeNode.RemoveNode(aManager);
				}
				nodeIndex--;
			}
			while (nodeIndex >= 0);
		}
	}

	public void RemoveNode(HN_Manager aManager)
	{
		// The manager flag is turned off for the whole removal and restored to its earlier value
		// afterwards.
		bool eventOnCurrentObject = aManager.EventOnCurrentObject;
		aManager.EventOnCurrentObject = false;
		if (this.TypeObject == VELRANEX_pt_type.VELRANEX_pt_type_Group)
		{
			DeleteChildGroupNode(base.Nodes, aManager);
		}
		Remove();
		((IDisposable) this)?.Dispose();
		aManager.EventOnCurrentObject = eventOnCurrentObject;
	}

	/// <summary>
	/// Collapses the direct children first, then this node.
	/// </summary>
	public void CollapseAll()
	{
		IEnumerator enumerator = base.Nodes.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				((HN_TreeNode)enumerator.Current).Collapse();
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		base.Collapse();
	}

	public HN_EditedObject ItemData
	{
		get
		{
			HN_EditedObject m_ItemData = this.m_ItemData;
			if (m_ItemData != null)
			{
				return m_ItemData;
			}
			return null;
		}
		set
		{
			this.m_ItemData = value;
		}
	}

	public VELRANEX_pt_type TypeObject
	{
		get
		{
			return this.m_TypeObject;
		}
		set
		{
			this.m_TypeObject = value;
		}
	}

	public string ValueText
	{
		get
		{
			if (ItemData != null)
			{
				// For example, a frozen item shows "PhaseIdText PhaseNumber", and the root group
				// shows its own Text instead of a Code. A node without item data gives an empty
				// string.
				switch (TypeObject)
				{
				case VELRANEX_pt_type.VELRANEX_pt_type_Job:
					return ((HN_Job)ItemData).Code;
				case VELRANEX_pt_type.VELRANEX_pt_type_Group:
					if (ItemData == ItemData.m_pManager.RootGroup)
					{
						return Text;
					}
					return ((HN_Group)ItemData).Code;
				case VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenItem:
					return $"{((HN_Phase)ItemData).PhaseIdText} {((HN_Phase)ItemData).PhaseNumber}";
				case VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenOtherItem:
					return $"{((HN_Item)ItemData).ItemNumberText} {((HN_Item)ItemData).ItemNumber}, {((HN_Item)ItemData).JobNumberText} {((HN_Item)ItemData).JobNumber}, {((HN_Item)ItemData).ItemQuantityText} {((HN_Item)ItemData).Quantity}";
				default:
					if (ItemData != null)
					{
						return ItemData.Code;
					}
					return Text;
				}
			}
			return "";
		}
	}

	public string ValuePath
	{
		get
		{
			// Recurses through parents, joining with " -> ". For root > G1 > J1 this gives
			// "RootText -> G1 -> J1".
			if (ItemData == ItemData.m_pManager.RootGroup)
			{
				return ValueText;
			}
			if (Parent == null)
			{
				return ValueText;
			}
			string valuePath = Parent.ValuePath;
			return valuePath + " -> " + ValueText;
		}
	}

	/// <summary>
	/// Walks upward, putting each ancestor's Code in front, and stops before the root group. For J1
	/// under G1 under root the result is "G1 -&gt; J1". A frozen type gives an empty segment, and
	/// the child path built so far is then not carried on.
	/// </summary>
	public string PathToRank
	{
		get
		{
			string text = "";
			HN_TreeNode hN_TreeNode = this;
			if (ItemData != null)
			{
				bool moreAncestors;
				do
				{
					string childPath = text;
					switch (hN_TreeNode.TypeObject)
					{
					case VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenItem:
					case VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenOtherItem:
						text = "";
						break;
					default:
						text = hN_TreeNode.ItemData.Code;
						break;
					}
					if (childPath.Length > 0 && text != "")
					{
						text += " -> ";
						text += childPath;
					}
					hN_TreeNode = hN_TreeNode.Parent;
					moreAncestors = hN_TreeNode != null;
					if (moreAncestors)
					{
						moreAncestors = hN_TreeNode.ItemData != hN_TreeNode.ItemData.m_pManager.RootGroup;
					}
				}
				while (moreAncestors);
			}
			// A single pass that replaces each double space with one space.
			return text.Replace("  ", " ");
		}
	}

	public bool Selected
	{
		get
		{
			return this.m_bSelected;
		}
		set
		{
			// Setting the current value again does nothing. Non-item kinds always stay unselected.
			if (value == this.m_bSelected)
			{
				return;
			}
			VELRANEX_pt_type typeObject = this.TypeObject;
			bool isItemKind = typeObject == VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenOtherItem
				|| typeObject == VELRANEX_pt_type.VELRANEX_pt_type_Item
				|| typeObject == VELRANEX_pt_type.VELRANEX_pt_type_OtherItem
				|| typeObject == VELRANEX_pt_type.VELRANEX_pt_type_MompontFrozenItem;
			if (!isItemKind)
			{
				this.m_bSelected = false;
				return;
			}
			// Selecting takes the manager's enable colour. Deselecting goes back to the tree's
			// fore colour, and the fore colour is left as it is when there is no TreeView.
			if (base.TreeView != null)
			{
				Color backColor = base.TreeView.BackColor;
				base.BackColor = backColor;
			}
			this.m_bSelected = value;
			if (value)
			{
				Color enableNodeColor = Velranex.Dlg_WF_Main.Manager.GetEnableNodeColor();
				base.ForeColor = enableNodeColor;
			}
			else if (base.TreeView != null)
			{
				Color foreColor = base.TreeView.ForeColor;
				base.ForeColor = foreColor;
			}
		}
	}

	public bool Strikeout
	{
		get
		{
			return m_bStrikeout;
		}
		set
		{
			m_bStrikeout = value;
		}
	}

	/// <summary>
	/// The cast throws if a parent node is not an HN_TreeNode.
	/// </summary>
	public new HN_TreeNode Parent => (HN_TreeNode)base.Parent;

	public new string Text
	{
		get
		{
			return base.Text;
		}
		set
		{
			// The node text is assigned only when it actually changes.
			if (base.Text != value)
			{
				base.Text = value;
			}
		}
	}

	public void UpdateIcon()
	{
		// Without item data the icon is left unchanged.
		HN_EditedObject mItemData = m_ItemData;
		if (mItemData != null)
		{
			ImageIndex = (mItemData.GetImageIndexWithLockCheck());
			SelectedImageIndex = (ImageIndex);
		}
	}

	public string GroupToRestore
	{
		get
		{
			return m_sGroupToRestore;
		}
		set
		{
			m_sGroupToRestore = value;
		}
	}


}
