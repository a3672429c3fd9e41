/*
 * Main ribbon window that loads permanent data and builds a tree of its objects. InitResource
 * first prepares the image lists and the native candidate boxes. OpenPermanentData points the
 * application at the current permanent data, reloads the library list, adds photo-document entries
 * and fills the criteria combo boxes. InitAllOrphansNodes then rebuilds the tree's root nodes from
 * that list. Helper methods clear, purge and tidy group nodes in the tree. Much of the state is in
 * native memory reached through the _hpObjectKept pointer, so that pointer must be valid before
 * any method that dereferences it runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.AdvTree;
using Microsoft.Win32;

using ERP_Services;

using velranexPma;
using Presentation.Winforms.CustomControls;
using Presentation.Winforms.Utilities;
using System.Threading.Tasks;

namespace Velranex
{
	/// <summary>
	/// Main form of VELRANEX
	/// </summary>
	public partial class Dlg_WF_Main : RibbonForm {

        #region Attributes

        public HN_TreeNode m_CheckedNodForMenu;                 // Checked node for context menu

		/// <summary>
		/// Together with m_eTreeViewMode, these fields set which library items InitAllOrphansNodes
		/// turns into root nodes.
		/// </summary>
		E_SHOW_MODE_TYPE      m_eShowModeType;                  // Mode Basic/Advanced
		E_TREE_VIEW_MODE      m_eTreeViewMode;                  // Treeview mode
		HN_TreeNode           m_pUnselectedNode;                // unselected tree node

		/// <summary>
		/// Its current item supplies the permanent data pointer used by OpenPermanentData. Root
		/// nodes are created through it, and configuration items are looked up through it.
		/// </summary>
		HN_PermanentDataListItem m_pPermanentDataList;          // List of current open permanent data
		/// <summary>
		/// Library list whose indexes drive root-node creation; it is cleared and reloaded from the
		/// database container each time permanent data is opened.
		/// </summary>
		HN_SelectItemList     m_pLibrairieList;                 // List of available library

		/// <summary>
		/// Reset to PT_EMPTY by InitResource.
		/// </summary>
		VELRANEX_pt_type           m_CurrentObjectType;

		int                   m_SizeCombobox;                   // Width of combo box
		bool				  m_bDoNotSearch;                   // Do not search now
        Color                 m_EnableNode;                     // to remember the color of the root node

		ImageListGetter       m_rImageListGetter22x20;
		ImageListGetter       m_rImageListGetterPermanentDataIcons;
		ImageListGetter       m_rImageListGetter16x16;
		ImageListGetter       m_rImageListGetter24x24;
		ImageListGetter       m_rImageListGetter20x20;
		/// <summary>
		/// Raw pointer into native memory; InitResource and both load checks dereference it, so it
		/// must point at a valid object before they run.
		/// </summary>
		unsafe HP_VelranexPtObject* _hpObjectKept;
		bool                  m_bUpdateAllOrphansNeeded;
		bool                  m_bIgnoreTabChangeEvent;
		VELRANEX_pt_type           m_LastType;
		string                m_velranexSearchBox_Text;
		ImageListGetter       m_rImageListGetter30x28;
		RibbonTabItem         lastSelectedRibonTabItem;
		bool                  m_IsBlanckSelection;

        #endregion

        #region Operations

	    /// <summary>
	    /// Tab index 0 gets the first page's context menu; any other index, including negative
	    /// ones, gets the second page's menu.
	    /// </summary>
	    public void ActivateContextMenu(int selectedTabIndex) { 
        	if(selectedTabIndex == 0) { 
		    	TrwGroup.ContextMenuStrip = pg1TreeViewContextMenu; 
		    } else { 
		    	TrwGroup.ContextMenuStrip = pg2TreeViewContextMenu; 
		    } 
	    } 
        
		/// <summary>
		/// Initialize resource
		/// </summary>
		unsafe void InitResource()
		{ 
			// Both candidate boxes are set to a square built from the largest short value, so they
			// start at their maximum extent.
			m_CurrentObjectType = VELRANEX_pt_type.PT_EMPTY;  
			SCT_PointInt.SetSquare(ref _hpObjectKept->sc_dim_box_candidat, 
			                       new SCT_PointInt(DCL_ConstantFactory.LARGEST_short));

			// JOB
			SCT_PointInt.SetSquare(ref _hpObjectKept->sc_clc_sup.sc_permanent_data.ID_box_candidat,
				                   new SCT_PointInt(DCL_ConstantFactory.LARGEST_short));

			// Captured here, before anything changes the tree's colour, so the original root
			// background can be restored later.
			m_EnableNode	= TrwGroup.BackColor;

			// Each getter pairs an image list with its pixel size; the size passed must match that
			// list's images, e.g. IL22x20 uses 22 by 20.
			m_rImageListGetter16x16 = new ImageListGetter(IL16x16, new SCT_PointInt(16, 16));
			m_rImageListGetter20x20 = new ImageListGetter(IL20x20, new SCT_PointInt(20, 20));
			m_rImageListGetter22x20 = new ImageListGetter(IL22x20, new SCT_PointInt(22, 20));
			m_rImageListGetter24x24 = new ImageListGetter(IL24x24, new SCT_PointInt(24, 24));
			m_rImageListGetter30x28 = new ImageListGetter(IL30x28, new SCT_PointInt(30, 28));

			m_rImageListGetterPermanentDataIcons = new ImageListGetter(PermanentDataIcons, new SCT_PointInt(16, 16));
		}

		/// <summary>
		/// Indicate if the Permanent data was loaded or not
		/// </summary>
		/// <returns></returns>
		unsafe Boolean IsPermanentDataLoad()
		{ return _hpObjectKept->sc_clc_sup.sc_permanent_data.GetLoadIndicator(); }

		/// <summary>
		/// Indicate if the job was loaded or not
		/// </summary>
		/// <returns></returns>
		unsafe Boolean IsJobOpenned()
		{ return _hpObjectKept->sc_clc_sup.sc_permanent_data.GetLoadIndicator(); }

		/// <summary>
		/// Redraw the tree drawing based on language and permanent data pointer
		/// </summary>
		unsafe void InitAllOrphansNodes()
		{
			// Without loaded permanent data, only an error box is shown and the tree is left
			// untouched.
			if (!IsPermanentDataLoad())
			{ HN_Forms.ErrorMessageBox(this, new SCT_ERR(SCT_ERR.ERR_NO_PERMANETDATA)); }
			else
			{
				// Empties the children of every top-level node that holds an object before root
				// nodes are added again.
				TrNode_Clear(IntPtr.Zero, IntPtr.Zero);

				// only allow the right category within the tree structure
				Int32 jobId 			 = m_pLibrairieList.Find(VELRANEX_pt_type.PT_JOB_ID, 0);
				Int32 constructionId 	 = m_pLibrairieList.Find(VELRANEX_pt_type.PT_CONSTRUCTION_ID, 0);
				Int32 articleLengthId 	 = m_pLibrairieList.Find(VELRANEX_pt_type.PT_MELTPROFIL_ID, 0);
				Int32 articlePieceId 	 = m_pLibrairieList.Find(VELRANEX_pt_type.PT_ACC_ARTICLE_ID, 0);

				Int32 partLengthArticleId = m_pLibrairieList.Find(VELRANEX_pt_type.PT_PRO_LENGTH_ID, 0);
				Int32 infillTypeMacroId   = m_pLibrairieList.Find(VELRANEX_pt_type.PT_INFILL_TYPE_MACRO_ID, 0);
				Int32 infillTypeId 		  = m_pLibrairieList.Find(VELRANEX_pt_type.PT_INFILL_TYPE_ID, 0);
				Int32 edgeTypeMacroId     = m_pLibrairieList.Find(VELRANEX_pt_type.PT_EDGE_TYPE_MACRO_ID, 0);
				Int32 edgeTypeId          = m_pLibrairieList.Find(VELRANEX_pt_type.PT_EDGE_TYPE_ID, 0);
				Int32 nodeTypeId          = m_pLibrairieList.Find(VELRANEX_pt_type.PT_GLAZ_BEAD_STYLE_ID, 0);
				Int32 nodeTypeMacroId     = m_pLibrairieList.Find(VELRANEX_pt_type.PT_GLAZ_BEAD_STYLE_MACRO_ID, 0);

				// Example: with five items and jobId equal to 2, EDIT mode gives root nodes for
				// items 0, 1, 3 and 4, while any other mode gives all five.
				for (Int32 itemIndex = 0; itemIndex < m_pLibrairieList.GetCount(); itemIndex++)
				{
					if(m_eTreeViewMode == E_TREE_VIEW_MODE.EDIT && (
						itemIndex == jobId ||
						itemIndex == constructionId ||
						itemIndex == articleLengthId ||
						itemIndex == articlePieceId ||
						itemIndex == partLengthArticleId ||
						itemIndex == infillTypeMacroId ||
						itemIndex == infillTypeId ||
						itemIndex == edgeTypeMacroId ||
						itemIndex == edgeTypeId ||
						itemIndex == nodeTypeId ||
						itemIndex == nodeTypeMacroId)) { continue; }
					m_pPermanentDataList.SetRootNodesByItemIndex(itemIndex);
				}
			}
		}

		/// <summary>
		/// Delete all node
		/// </summary>
		/// <param name="ptTrwNodeToKeep">pointer on tree node to keep</param>
		/// <param name="ex"></param>
		unsafe void TrNode_Clear(IntPtr ptTrwNodeToKeep, IntPtr ex)
		{
			// Only top-level nodes are visited; nodes with no object keep their children, and both
			// pointer arguments are ignored.
			foreach (HN_TreeNode node in this.TrwGroup.Nodes)
			{
				if (node.NodeObject != null)
				{
					node.Nodes.Clear();
                    node.Collapse();
				}
			}
		}

		/// <summary>
		/// Purge all group and zone in the tree
		/// </summary>
		/// <param name="ex"></param>
		unsafe void TrNode_Purge(Boolean ex)
		{
            // Searches the whole tree for nodes keyed "Orphans", takes the first match, and strips
            // the lettering-class nodes from its children.
            HN_TreeNode.RemoveNodes(this.TrwGroup.Nodes.Find("Orphans", true)[0].Nodes, VELRANEX_pt_type.PT_LETTERING);
		}

		/// <summary>
		/// cleanup all group and zone in the tree
		/// </summary>
		/// <param name="ptNodSel">Pointer on selected node</param>
		/// <param name="ex"></param>
		unsafe void TrNode_CleanUp(IntPtr ptNodSel, IntPtr ex)
		{
            // Starts from the static selected node and walks the tree in several passes; the
            // do/while(false) exists only so that break can jump straight to the final refresh.
            HN_TreeNode pNodSel = HN_TreeNode.cli_ptr_node_sel;
            // Several passes below depend on the ordering of VELRANEX_pt_type values, treating
            // classes at or below PT_LETTERING as grouping levels.
            bool bStop = false;
            do
            {
                // search for the right level
                while (pNodSel != null && pNodSel.NodeClass != VELRANEX_pt_type.PT_LETTERING)
                {
                    while (pNodSel != null && pNodSel.Nodes.Count <= 0) pNodSel = pNodSel.Parent;
                    // A first child holding a PT_NUMBER_JI object is entered; otherwise the walk
                    // climbs to the parent until it reaches a lettering-class node or runs off the
                    // root.
                    if (pNodSel != null)
                    {
                        if (((HN_TreeNode)pNodSel.FirstNode).NodeObject != null &&
                            ((VELRANEX_ptObject*)((HN_TreeNode)pNodSel.FirstNode).NodeObject)->pType == VELRANEX_pt_type.PT_NUMBER_JI)
                            pNodSel = (HN_TreeNode)pNodSel.FirstNode;
                        else pNodSel = pNodSel.Parent;
                    }
                }
                // non found then quit
                if (pNodSel == null)
                    break;
                // move in between to look for a g or z
                while (pNodSel != null && pNodSel.Nodes.Count == 1 &&
                    ((HN_TreeNode)pNodSel.Nodes[0]).NodeClass == VELRANEX_pt_type.PT_LETTERING)
                {
                    // Collapses a chain of single lettering children into the current node, taking
                    // the child's text only when its helper value is nonzero and regenerating
                    // numbering before each removal.
                    if (((HN_TreeNode)pNodSel.Nodes[0]).CopyAmadeusHelper != 0)
                        pNodSel.NodeText = ((HN_TreeNode)pNodSel.Nodes[0]).NodeText;
                    // new generation of zzzzzzzzzzzzzzzzz
                    pNodSel.ApplyNumberGenerationBySubref();
                    // finally remove
                    pNodSel.RemoveSub(pNodSel.Nodes[0]);
                }
                // look only for a z sub branch on a g sub branch
                while (pNodSel != null)
                {
                    // Likewise folds a single zone child into a lettering node, repeating while
                    // exactly one zone child remains.
                    if(pNodSel.Nodes.Count == 1 && pNodSel.NodeClass == VELRANEX_pt_type.PT_LETTERING &&
                        ((HN_TreeNode)pNodSel.FirstNode).NodeObject != null &&
                        ((VELRANEX_ptObject*)((HN_TreeNode)pNodSel.FirstNode).NodeObject)->pType == VELRANEX_pt_type.PT_ZONE)
                    {
                        if (((HN_TreeNode)pNodSel.FirstNode).CopyAmadeusHelper != 0)
                            pNodSel.NodeText = ((HN_TreeNode)pNodSel.FirstNode).NodeText;
                        // finally remove
                        pNodSel.RemoveSub(pNodSel.FirstNode);
                    }
                    else break;
                }
                // create a new one
                bStop = false;
                // Walks forward among siblings; at the root it jumps to the last child, and on
                // reaching the last sibling it steps up to the parent and stops.
                while(pNodSel != null && !bStop)
                {
                    if (pNodSel.Parent == null)
                    {
                        pNodSel = (HN_TreeNode)pNodSel.LastNode;
                    }
                    else
                    {
                        // Text starting with the blank character advances one sibling; any other
                        // text runs to the last sibling in one go.
                        if (pNodSel.Text[0] == DCL_ConstantFactory.BLANK_CHAR && pNodSel.NextNode != null)
                        {
                            pNodSel = (HN_TreeNode)pNodSel.NextNode;
                        }
                        else
                        {
                            while (pNodSel.NextNode != null)
                                pNodSel = (HN_TreeNode)pNodSel.NextNode;
                        }
                        if (pNodSel.NextNode == null)
                        {
                            pNodSel = pNodSel.Parent;
                            bStop = true;
                        }
                    }
                }
                // move on
                while (pNodSel != null && pNodSel.Nodes.Count > 0)
                {
                    // Steps back past preceding grouping-level siblings; this can run off the
                    // start and leave the node null, which the next check catches.
                    if (pNodSel.PrevNode != null && ((HN_TreeNode)pNodSel.PrevNode).NodeClass <= VELRANEX_pt_type.PT_LETTERING)
                    {
                        do
                        {
                            pNodSel = (HN_TreeNode)pNodSel.PrevNode;
                        } while (pNodSel != null &&
                            pNodSel.NodeClass <= VELRANEX_pt_type.PT_LETTERING);
                    }
                    if (pNodSel == null) break;
                    // Descends through grouping-level nodes that have children, choosing a child
                    // by the same blank-text rule as the forward walk.
                    while (pNodSel.NodeClass <= VELRANEX_pt_type.PT_LETTERING)
                    {
                        if (pNodSel.Nodes.Count <= 0) break;
                        else
                        {
                            pNodSel = (HN_TreeNode)pNodSel.FirstNode;
                            bStop = false;
                            while (!bStop)
                            {
                                if (pNodSel.NextNode == null)
                                {
                                    pNodSel = pNodSel.Parent;
                                    bStop = true;
                                }
                                else
                                {
                                    if (pNodSel.Text[0] == DCL_ConstantFactory.BLANK_CHAR)
                                        pNodSel = (HN_TreeNode)pNodSel.PrevNode;
                                    else
                                    {
                                        while (pNodSel.PrevNode != null)
                                            pNodSel = (HN_TreeNode)pNodSel.PrevNode;
                                    }
                                }
                            }
                        }
                    }
                }
            } while (false);
            // Refreshes group codes from wherever the walk ended; if no lettering node was found,
            // nothing is refreshed.
            if (pNodSel != null)
            {
                // JOBTREENODEREFRESH              
                TreeNodesUtilities.RefreshTreeNodesShowGroupCodes(pNodSel, true);
                                
            }
		}

		/// <summary>
		/// Reload Permanent data and all orphans in the tree 
		/// </summary>
		unsafe public void OpenPermanentData()
		{
			// Without a pointer on the current item, only InitAllOrphansNodes runs, and it shows
			// the no-permanent-data error if nothing is loaded.
			if (m_pPermanentDataList.GetCurItem().GotCurrentPermanentDataPointer())
			{
				// Editing is enabled for all containers before the pointer is switched; the rest
				// of the loading only happens if setting the pointer succeeds.
				HP_EnableEditForAllContainer(0L, 0L);
				if (Hc2AppSetPermanentDataPointer(m_pPermanentDataList.GetCurItem().GetCurrentVelranexPermanentDataPointer()))
				{
                    // The version check is taken once and chooses both the icon loading and which
                    // photo-document branch runs.
                    bool isGreaterAmadeus2023WithServerVersion360 = isGreaterAmadeus2023WithServerVersion360AndLocalMode();
                    // Runs on a worker thread and is not awaited, so the picture configuration may
                    // still be applying while the rest of this method continues.
                    _ = Task.Run(() => PictureManager.Instance.ApplyConfiguration());
                    if (isGreaterAmadeus2023WithServerVersion360)
                    {
                        LoadLabelsIconForPhotoDialog(); // the new info icons.
                    }

					// The list is cleared and then reloaded, so its indexes are rebuilt before
					// InitAllOrphansNodes uses them.
					m_pLibrairieList.Clear(DataBaseContainer.HpDataBaseContainer);
					m_pLibrairieList.LoadAll(DataBaseContainer.HpDataBaseContainer);

					// On each successful load three entries are appended to
					// GroupDocument.GroupDocuments, although this value is set to 2.
					GroupDocument.NumberOfDocumentsPerObjectToDisplay = 2;
					
					// new lot of 2023
                    if (!isGreaterAmadeus2023WithServerVersion360)
					{
						// Two attribute tables are read from the session: one for the original
						// photo folder names and one for the photo names.
						var photosOriginalFilenameTag = GetAttributeListRow(MetaSession.Instance, "_CartellaOriginaleFoto");

						var photo_name = (GetAttributeListRow(MetaSession.Instance, "_CartellaFoto"));

						// Row i fills entry i; photo_name decides whether a row exists. Example:
						// with two rows, entries 0 and 1 get real photos and entry 2 gets the
						// placeholder.
						for (int i = 0; i < 3; i++)
						{
							if (photo_name.Rows.Count > i)
							{
								GroupDocument document = new GroupDocument();

								document.OriginalFilename = HN_WStringService.fromVELRANEX(Hc3ExtGetCurrentFilename());
								// The photo path is the current file name with ".photos" appended,
								// combined with the folder value from row i of the original-name
								// table.
								document.PhotosOriginalFilename = Path.Combine(HN_WStringService.fromVELRANEX(Hc3ExtGetCurrentFilename() + ".photos"), photosOriginalFilenameTag.Rows[i]["AttributeValue"].ToString());
								document.PhotoName = photo_name.Rows[i]["AttributeValue"];
								// The attribute id in the same row selects the translated
								// description.
								document.PhotoTextTranslations = GetDocumentDescriptionTranslations(Convert.ToInt32(photo_name.Rows[i]["AttrIDAttribute"].ToString()));
								document.NamesTextures.Add(64);
								GroupDocument.GroupDocuments.Add(document);
							}
							else
							{
								// Placeholder entry, using the same "no photo" name and
								// NoPhotoLabel texts as the other branch.
								GroupDocument document = new GroupDocument();
								document.PhotoName = "no photo";
								document.PhotoTextTranslations = NoPhotoLabel;
								document.NamesTextures.Add(64);
								GroupDocument.GroupDocuments.Add(document);
							}
						}
					}
					else
                    {
						// This branch always adds three placeholders, however many photos exist.
						int defaultDocumentsDisplay = 3;
						for (int i = 0; i < defaultDocumentsDisplay; i++)
						{
							GroupDocument document = new GroupDocument();
							document.PhotoName = "no photo";
							document.PhotoTextTranslations = NoPhotoLabel;
							document.NamesTextures.Add(64);
							GroupDocument.GroupDocuments.Add(document);
						}
					}

					// Hands the tree and the five sized image getters to the shared tree drawing;
					// the separate permanent-data icon getter is not passed.
					HN_TreeViewBox.Instance.SetTreeDrawing(TrwGroup,
															m_rImageListGetter16x16,
															m_rImageListGetter20x20,
															m_rImageListGetter22x20,
															m_rImageListGetter24x24,
															m_rImageListGetter30x28);

					// The criteria combo boxes are refilled only after the library list has been
					// reloaded.
					InitGlassDesignationCriteriasComboBox();

					InitMaterials_ObservedMaterials_CriteriasComboBox();

					InitMaterials_UsedMaterials_CriteriasComboBox();
				}
			}

			// Runs whether or not the load above succeeded, so the tree reflects the current state
			// or the error box is shown.
			InitAllOrphansNodes();
		}

		/// <summary>
		/// Write a text for command line response
		/// </summary>
		/// <param name="ptTxtRes">Pointer on response string</param>
		void FrameHandle(IntPtr ptTxtRes)
		{ return; }

		/// <summary>
		/// Returns selected configurations first, then available ones, each id only once.
		/// </summary>
		public IReport_ConfigurationItem[] GetConfs(List<int> selectedConfigIds, List<int> availableConfigIds)
        {
			// Ids are narrowed to short for the lookup, and ids with no matching item are dropped
			// silently.
			List<IReport_ConfigurationItem> selconfs = new List<IReport_ConfigurationItem>();
			foreach (int selected in selectedConfigIds) {
				IReport_ConfigurationItem conf = m_pPermanentDataList.FindConfigurationItem((short)selected);
				if (conf != null) {
					selconfs.Add(conf);
				}
			}
			List<IReport_ConfigurationItem> availconfs = new List<IReport_ConfigurationItem>();
			foreach (int available in availableConfigIds) {
				IReport_ConfigurationItem conf = m_pPermanentDataList.FindConfigurationItem((short)available);
				if (conf != null) {
					availconfs.Add(conf);
				}
            }
			// GroupBy keeps first-seen order and First keeps the earliest entry. Example: selected
			// [5, 2] and available [2, 7] give ids 5, 2, 7.
			return selconfs.Concat(availconfs).GroupBy(conf => conf.Id).Select(group => group.First()).ToArray();
        }

        #region NoPhotoLabel

        /// <summary>
        /// we must use always this method till the migration from drawing interface.
        /// </summary>
        /// <returns>Dictionary with same info in .ini file</returns>
	    public static Dictionary<string, string> NoPhotoLabel
        {
            // A new dictionary is built on every read, so callers may change their copy without
            // affecting others.
            get
            {
                // Keys are culture codes and values are the texts given to placeholder photo
                // documents.
                return new Dictionary<string, string>() {
			        {"de_DE", "Kein Foto vorhanden"},
			        {"en_US", "No photo available"},
			        {"en_GB", "No photo available"},
			        {"es_ES", "No hay foto disponible"},
			        {"fr_FR", "Pas de photo disponible"},
			        {"it_IT", "Nessun foto disponibile"},
			        {"nl_NL", "Geen foto beschikbaar"},
			        {"pl_PL", "Brak dostępnego zdjęcia"},
			        {"pt_PT", "Não há foto disponível"},
			        {"ru_RU", "Нет фотографий"},
			        {"cs_CZ", "Není k dispozici žádná fotografie"},
			        {"sv_SE", "Ingen tillgänglig bild"},
			        {"hr_HR", "fotografija nije dostupna"},
			        {"sk_SK", "fotografie nie je dostupná"},
			        {"ja_JP", "写真がありません"},
			        {"tr_TR", "Fotoğraf bulunmuyor"},
			        {"ar-SA", "لا توجد صورة"},
			        {"da_DK", "Intet foto findes"},
			        {"el_GR", "Δεν υπάρχει διαθέσιμη φωτογραφία"},
			        {"et_EE", "Pilt pole saadaval"},
			        {"fi_FI", "Ei ole kuvaa"},
			        {"hu_HU", "Nem érhető el fénykép"},
			        {"ro_RO", "Nicio poză disponibilă"},
			        {"sl_SL", "Ni slike"},
			        {"uk_UA", "Фотографія недоступна"},
			        {"bg_BG", "Няма налична снимка"},
			        {"hi_HN", "कोई फोटो उपलब्ध नहीं है"},
			        {"lt_LT", "Nėra jokių nuotraukų"},
			        {"lv_LV", "Pa nuotraukām nav pieejams"},
			        {"mk_MK", "Нема фотографија на располагање"},
			        {"no_NO", "Ingen bilde tilgjengelig"},
			        {"sr_SR", "Nema dostupne fotografije"},
			        {"ko_KO", "사용 가능한 사진이 없습니다"}
	            };
            }
        }

        #endregion

        #endregion
    }
}
