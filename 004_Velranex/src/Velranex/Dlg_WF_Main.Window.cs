using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EvnoroComponents;
using HPermissionManagement.Base;

namespace Velranex
{
	/// <summary>
	/// The main window's construction, its opening (permanent data, menu permissions) and the
	/// operations its handlers call.
	/// </summary>
	public partial class Dlg_WF_Main
	{
		private ContextMenuStrip pg1TreeViewContextMenu;
		private ContextMenuStrip pg2TreeViewContextMenu;
		private HN_TreeNode m_CutUpDownNode;

		/// <summary>Creates the window over the application object the kernel keeps for it.</summary>
		public unsafe Dlg_WF_Main()
		{
			_hpObjectKept = global::Module1.VelranexPtObject_Get();
			m_pPermanentDataList = new HN_PermanentDataListItem();
			m_pLibrairieList = new HN_SelectItemList();
			InitializeComponent();
			InitResource();
			m_CopyPasteManager.SetTreeView(TrwGroup);
			pdTabControl.SelectedIndexChanged += PdTabControl_SelectedIndexChanged;
		}

		/// <summary>Criteria lists the photo and material dialogs offer, read with the permanent data.</summary>
		public HN_SelectItemList GlassDesignationCriterias { get; } = new HN_SelectItemList();

		public HN_SelectItemList ObservedMaterialsCriterias { get; } = new HN_SelectItemList();

		public HN_SelectItemList UsedMaterialsCriterias { get; } = new HN_SelectItemList();

		/// <summary>The info icons of the photo dialog.</summary>
		public ImageList PhotoDialogIcons { get; private set; }

		/// <summary>Opens the permanent data, then applies the role's menu permissions.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ActivateContextMenu(0);
			SetTabControlClickEvent();
			ApplyMenuPermissions();
			OpenPermanentData();
		}

		/// <summary>
		/// Registers the ribbon's items with the permission management (once) and disables those
		/// the user's role denies.
		/// </summary>
		private void ApplyMenuPermissions()
		{
			foreach (Control panel in _RB_Control.Controls)
			{
				if (!(panel is RibbonPanel))
				{
					continue;
				}
				foreach (Control control in panel.Controls)
				{
					if (control is RibbonBar bar)
					{
						if (!HMenuItemPermissionRepository.Default.GetAll().Exists(m => m.Key == bar.Name))
						{
							HMenuItemPermissionRepository.Default.AddMainMenuItem(bar.Name, bar.Text);
							Module1.FillRibbonElementSubItems(bar.Name, bar.Items);
						}
						ApplyMenuPermissions(bar.Items);
					}
				}
			}
		}

		private static void ApplyMenuPermissions(SubItemsCollection items)
		{
			foreach (BaseItem item in items)
			{
				if (item is ButtonItem button)
				{
					HPermissionRepository.Default.ApplyRestrictionToMenuItem(button);
				}
				ApplyMenuPermissions(item.SubItems);
			}
		}

		#region The kernel's application object and permanent data

		/// <summary>Makes the permanent data the application's current one; false when it cannot.</summary>
		private unsafe bool Hc2AppSetPermanentDataPointer(HP_PermanentData* permanentData)
		{
			return permanentData != null && global::Module1.Hc2AppSetPermanentDataPointer(_hpObjectKept, permanentData);
		}

		private unsafe void HP_EnableEditForAllContainer(long first, long last)
		{
			global::Module1.HP_EnableEditForAllContainer(_hpObjectKept, first, last);
		}

		/// <summary>The file of the open permanent data.</summary>
		private unsafe string Hc3ExtGetCurrentFilename()
		{
			return global::Module1.Hc3ExtGetCurrentFilename(_hpObjectKept) ?? "";
		}

		/// <summary>True for a version of 2023 or later on a 3.6 server used locally.</summary>
		private bool isGreaterAmadeus2023WithServerVersion360AndLocalMode()
		{
			return global::Module1.Version_IsGreater2023Server360Local();
		}

		private DataTable GetAttributeListRow(MetaSession session, string attributeName)
		{
			return session.GetAttributeList(attributeName);
		}

		/// <summary>The caption of the document in each language, by locale key.</summary>
		private Dictionary<string, string> GetDocumentDescriptionTranslations(int documentId)
		{
			Dictionary<string, string> translations = new Dictionary<string, string>();
			foreach (string entry in global::Module1.Document_DescriptionTranslations(documentId))
			{
				int tab = entry.IndexOf('\t');
				if (tab > 0)
				{
					translations[entry.Substring(0, tab)] = entry.Substring(tab + 1);
				}
			}
			return translations;
		}

		private void LoadLabelsIconForPhotoDialog()
		{
			PhotoDialogIcons = IL16x16;
		}

		private void InitGlassDesignationCriteriasComboBox()
		{
			FillCriterias(GlassDesignationCriterias, "GlassDesignation");
		}

		private void InitMaterials_ObservedMaterials_CriteriasComboBox()
		{
			FillCriterias(ObservedMaterialsCriterias, "ObservedMaterials");
		}

		private void InitMaterials_UsedMaterials_CriteriasComboBox()
		{
			FillCriterias(UsedMaterialsCriterias, "UsedMaterials");
		}

		private static void FillCriterias(HN_SelectItemList list, string criteria)
		{
			list.Clear();
			string[] texts = global::Module1.Criteria_Texts(criteria);
			for (int i = 0; i < texts.Length; i++)
			{
				list.Add(new HN_SelectItem(i, texts[i]));
			}
		}

		private void removeTabPageAndMemoryList(TabPage page, PermanentDataTabControl.PermanentDataInfo info)
		{
			pdTabControl.TabPages.Remove(page);
			page.Dispose();
			global::Module1.PermanentData_ReleaseMemory(info.ID);
		}

		#endregion

		#region Operations of the handlers

		/// <summary>
		/// Writes the embedded editor's input back to its object before an action; false when the
		/// input is not valid and the action must not run.
		/// </summary>
		public bool InvokeValidation()
		{
			HN_EditedObject current = Manager.CurrentEditedObject;
			if (Manager.EmbededForm is IDlg_WU_ManagedAncestorEdit editor && current != null && current.Opened)
			{
				if (!current.CheckValidityOfDialogInputData())
				{
					Manager.IsEmbededFormDataValidated = false;
					return false;
				}
				editor.SaveControlsToObjects();
			}
			Manager.IsEmbededFormDataValidated = true;
			return true;
		}

		/// <summary>Rebuilds the tree from the permanent data and shows the selection again.</summary>
		public void RefreshBrowser()
		{
			HN_TreeNode selected = TrwGroup.SelectedNode as HN_TreeNode;
			string path = selected?.PathToRank ?? "";
			Manager.CopyCut.Reset();
			InitAllOrphansNodes();
			if (path.Length > 0)
			{
				foreach (TreeNode node in TrwGroup.Nodes)
				{
					HN_TreeNode found = FindByPath((HN_TreeNode)node, path);
					if (found != null)
					{
						TrwGroup.SelectedNode = found;
						break;
					}
				}
			}
		}

		private static HN_TreeNode FindByPath(HN_TreeNode node, string path)
		{
			if (node.ItemData != null && node.PathToRank == path)
			{
				return node;
			}
			foreach (TreeNode child in node.Nodes)
			{
				HN_TreeNode found = FindByPath((HN_TreeNode)child, path);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public void MI_RefreshBrowser_Click(object sender, EventArgs e)
		{
			RefreshBrowser();
		}

		public void RefreshTranslatedText()
		{
			using (HN_Translation tr = new HN_Translation("WF_MAIN"))
			{
				tr.TranslateControls(this, 0);
			}
		}

		public bool AutoSaveMode()
		{
			return MI_MenuEditAutoSaveMode.Checked;
		}

		/// <summary>The job outputs need the current job shown in its editor with valid input.</summary>
		private bool SetDatatoExecution()
		{
			return Manager.CurrentEditedJob != null && Manager.EmbededForm is Dlg_WU_Job && InvokeValidation();
		}

		/// <summary>The spreading and enforcement of the job's prices is offered while its editor allows it.</summary>
		public void DisableEnableSpreadEnforcement(bool enable)
		{
			MI_JobSpreadingEnforcement.Enabled = enable;
		}

		private void EditCurrentObjectDelegate_DoClick()
		{
			if (InvokeValidation())
			{
				Manager.EditCurrentObject();
			}
		}

		/// <summary>The configuration buttons follow what may be done with the current object.</summary>
		public void ActiveConfigButton()
		{
			HN_EditedObject current = Manager.CurrentEditedObject;
			bool writable = current != null && !current.ReadOnly();
			MI_MenuEditEdit_RB.Enabled = writable;
			MI_MenuEditEditMainGroup_RB.Enabled = writable;
			MI_MenuEditLock_RB.Enabled = current != null;
			MI_MenuEditUnlock_RB.Enabled = current != null;
		}

		/// <summary>Enables the tree's menu items for what the node allows.</summary>
		/// <summary>
		/// An entry chosen in the tree becomes the current object and shows its form, unless the
		/// manager holds object events off while it moves entries itself.
		/// </summary>
		private void TrwGroup_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (Manager.EventOnCurrentObject)
			{
				// The root entry of another kind of permanent data shows that kind.
				if (e.Node.Parent == null && e.Node.Tag is VELRANEX_pt_type kind && kind != Manager.DataTypeObjectComboIndex)
				{
					ShowPermanentData(kind);
					return;
				}
				Manager.SynchronizeDialogs(e.Node as HN_TreeNode);
			}
		}

		public void CheckPopUpMenu(HN_TreeNode node, bool fromSelection)
		{
			bool hasNode = node != null && node.ItemData != null;
			bool isGroup = hasNode && node.ItemData is HN_Group;
			bool inJob = Manager.TreeViewMode == E_TREE_VIEW_MODE.TVM_JOB;
			bool isItem = hasNode && node.ItemData is HN_Item;
			bool isPhase = hasNode && node.ItemData is HN_Phase;
			bool inBin = hasNode && Manager.IsInRecycleBin(node);
			MI_MenuEditCut.Enabled = MI_MenuEditCut_RB.Enabled = hasNode && Manager.AllowedOnNode;
			MI_MenuEditCopy.Enabled = MI_MenuEditCopy_RB.Enabled = hasNode;
			MI_MenuEditDelete.Enabled = _RB_Btn_Tools_Delete.Enabled = hasNode && Manager.AllowedOnObject;
			MI_MenuEditEdit.Enabled = MI_MenuEditEdit_RB.Enabled = hasNode && Manager.AllowedOnObject;
			MI_AppendJobItem.Enabled = inJob;
			MI_AppendPhase.Enabled = inJob;
			MI_InsertJobItem.Enabled = inJob && (isItem || isPhase);
			MI_InsertPhase.Enabled = inJob && isPhase;
			MI_ReplaceJobItem.Enabled = isItem;
			MI_MenuEditSendToRecycleBin.Enabled = hasNode && !inBin && node.ItemData != Manager.RootGroup && node.ItemData != Manager.RecycleBinGroup;
			MI_MenuEditDeleteFromRecycleBin.Enabled = inBin;
			MI_MenuEditRestoreLink.Enabled = inBin;
			MI_MenuEditEmptyRecycleBin.Enabled = Manager.RecycleBinGroup != null;
			MI_MenuEditRestoreAllFromBin.Enabled = Manager.RecycleBinGroup != null;
			MI_RemoveExistingLinks.Visible = isGroup;
			MI_MenuEditCleanUpGroup.Enabled = MI_MenuEditCleanUpGroup_RB.Enabled = isGroup;
		}

		/// <summary>Shows the sub-items of the menu item as a menu at the selected entry.</summary>
		private void BuildShowContextMenuJobItem(ButtonItem item)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (BaseItem subItem in item.SubItems)
			{
				if (!subItem.Visible)
				{
					continue;
				}
				BaseItem clicked = subItem;
				ToolStripMenuItem entry = new ToolStripMenuItem(subItem.Text) { Enabled = subItem.Enabled };
				entry.Click += (s, e) => clicked.RaiseClick();
				menu.Items.Add(entry);
			}
			menu.Closed += (s, e) => BeginInvoke((MethodInvoker)menu.Dispose);
			Rectangle bounds = TrwGroup.SelectedNode?.Bounds ?? Rectangle.Empty;
			menu.Show(TrwGroup, new Point(bounds.Left, bounds.Bottom));
		}

		/// <summary>Takes the entry out of the tree, to be put back by PasteObject.</summary>
		private void CutObject_UpDown(HN_TreeNode node, bool strikeout)
		{
			m_CutUpDownNode = node;
			node.Strikeout = strikeout;
			node.Extract();
		}

		/// <summary>Puts the entry taken out by CutObject_UpDown back just before the target.</summary>
		private void PasteObject(HN_TreeNode target, bool selectPasted)
		{
			HN_TreeNode node = m_CutUpDownNode;
			if (node == null)
			{
				return;
			}
			m_CutUpDownNode = null;
			TreeNodeCollection siblings = target.Parent == null ? TrwGroup.Nodes : target.Parent.Nodes;
			siblings.Insert(siblings.IndexOf(target), node);
			Manager.CurrentEditedJob?.JobItemList.RefreshJobItemListStructure(TrwGroup.Nodes);
			if (selectPasted)
			{
				TrwGroup.SelectedNode = node;
			}
		}

		/// <summary>Imports the EPD data of the length or piece articles from a file.</summary>
		private void ImportEpdArticle(bool pieceArticles)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.EPD_ImportArticles(pieceArticles, dialog.FileName);
				}
			}
		}

		/// <summary>Exports the EPD data of the length or piece articles to a file.</summary>
		private void ExportEpdArticle(bool pieceArticles)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.EPD_ExportArticles(pieceArticles, dialog.FileName);
				}
			}
		}

		#endregion

		private void DisposeManagedResources()
		{
			components?.Dispose();
			m_CopyPasteManager.Dispose();
			pg1TreeViewContextMenu?.Dispose();
			pg2TreeViewContextMenu?.Dispose();
			m_pPermanentDataList?.Dispose();
			m_pLibrairieList?.Dispose();
			GlassDesignationCriterias.Dispose();
			ObservedMaterialsCriterias.Dispose();
			UsedMaterialsCriterias.Dispose();
		}
	}
}
