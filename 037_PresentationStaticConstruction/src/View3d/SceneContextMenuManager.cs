using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.View3d.Tool;
using Presentation.Winforms.Translation;
using System;
using System.Windows.Forms;

namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Manages the context menu of the main 3d view.
	/// </summary>
	public class SceneContextMenuManager {
		private ContextMenuStrip _contextMenu;
		private ViewToolsManager _viewToolsManager;
		private StaticCalculation3DControl _control;
		private EdgeEditManager _edgeEditManager;
		/// <summary>
		/// Reference to multy tool for edit supports
		/// </summary>
		private SupportEditTool _supportEditTool;
		/// <summary>
		/// Reference to multy tool for edit edges
		/// </summary>
		private EdgeSelectTool _edgeSelectTool;

		/// <summary>
		/// Removes an edge via context menu 
		/// </summary>
		private string _trRemoveEdge = "__Remove edge";
		/// <summary>
		/// Removes a support via context menu
		/// </summary>
		private string _trRemoveSupport = "__Remove support";


		/// <summary>
		/// Creates an instance of the context menu manager for the main view with the specified tool mananger and the control.
		/// </summary>
		/// <param name="viewToolsManager">Reference to tool manager</param>
		/// <param name="control">Reference to the 3d control</param>
		public SceneContextMenuManager(ViewToolsManager viewToolsManager, StaticCalculation3DControl control) {
			// Translate must run before CreateContextMenuStrip, because the button texts are read
			// from the fields while the buttons are built. In the other order the menu keeps the
			// untranslated defaults.
			Translate();
			_contextMenu = CreateContextMenuStrip();
			_viewToolsManager = viewToolsManager;
			_control = control;		
		}

		/// <summary>
		/// Translation helper function
		/// </summary>
		private void Translate() {
			// Each field is passed in with its message number and replaced by the result. The
			// calls are bracketed by Begin and End for the "STT_CSR" group.
			Translation transinterface = Translation.amadeusTranslationInterface;
			transinterface.Begin("STT_CSR");
			_trRemoveEdge = transinterface.TranslateMessage(191, _trRemoveEdge);
			_trRemoveSupport = transinterface.TranslateMessage(192, _trRemoveSupport);
			transinterface.End();
		}

		/// <summary>
		/// Initialize the context menu. It obtains the edit managers from the edit tools
		/// </summary>
		public void Initialize(EdgeEditManager edgeEditManager) {
			_edgeEditManager = edgeEditManager;
			// If the geometry edit tool is missing, is not a MultiTool or lacks an element, the
			// matching field stays null. The related menu item then stays disabled and its click
			// does nothing.
			ViewTool toolGeometryEdit = _viewToolsManager.GetTool(ViewToolType.geometryEdit);
			if (toolGeometryEdit != null) {
				MultiTool toolMultiGeometryEdit = toolGeometryEdit as MultiTool;
				if (toolMultiGeometryEdit != null) {
					MultiToolElement tool;
					if (toolMultiGeometryEdit.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out tool)) {
						_supportEditTool = tool as SupportEditTool;
					}
					if (toolMultiGeometryEdit.Tools.TryGetValue(MultiToolElementType.EdgeSelect, out tool)) {
						_edgeSelectTool = tool as EdgeSelectTool;
					}
				}
			}
		}

		/// <summary>
		/// Creates the context menu. Containing the translated context menu elements
		/// </summary>
		/// <returns>The created context menu</returns>
		private ContextMenuStrip CreateContextMenuStrip() {
			ContextMenuStrip ctxm = new ContextMenuStrip();
			// Item order is fixed: index 0 removes edges and index 1 removes supports.
			// UpdateContextMenu and SetEnabledItems address the items by these indices.
			ctxm.Items.Add(new ToolStripButton(_trRemoveEdge, null, tsbRemoveEdge_Click));
			ctxm.Items.Add(new ToolStripButton(_trRemoveSupport, null, tsbRemoveSupport_Click));
			// call the autosize function because Items.Count was zero 
			// during the constructor
			ctxm.AutoSize = false;
			ctxm.AutoSize = true;
			return ctxm;
		}

		/// <summary>
		/// Show the context menu 
		/// </summary>
		public void Show() {
			// Enabled states are recomputed from the current selection every time the menu opens.
			SetEnabledItems();
			_contextMenu.Show(Cursor.Position);
		}

		/// <summary>
		/// Updates the context menu. The context menu is context-sensitively based on the construction step
		/// </summary>
		public void UpdateContextMenu(StaticConstructionWizardStep step) {
			// Both items are shown only in the Geometry step and are hidden in all other steps.
			_contextMenu.Items[0].Visible = step == StaticConstructionWizardStep.Geometry;
			_contextMenu.Items[1].Visible = step == StaticConstructionWizardStep.Geometry;
		}

		/// <summary>
		/// Update the enabled/disable items. Used the get functions for this purpose
		/// </summary>
		private void SetEnabledItems() {
			_contextMenu.Items[0].Enabled = GetRemoveEdgeEnabled();
			_contextMenu.Items[1].Enabled = GetRemoveSupportEnabled();
		}

		/// <summary>
		/// Get is context menu edge release enabled
		/// </summary>
		/// <returns>True if it is enabled an false otherwise</returns>
		private bool GetRemoveEdgeEnabled() {
			if (_edgeSelectTool == null) {
				return false;
			}
			return _edgeSelectTool.SelectedEdges.Count > 0;
		}

		/// <summary>
		/// Get is context menu support release enabled
		/// </summary>
		/// <returns>True if it is enabled an false otherwise</returns>
		private bool GetRemoveSupportEnabled() {
			if (_supportEditTool == null) {
				return false;
			}
			return _supportEditTool.SupportIsSelected;
		}

		/// <summary>
		/// Remove edges button
		/// </summary>
		private void tsbRemoveEdge_Click(object sender, EventArgs e) {
			// Nothing happens until Initialize has supplied an edge edit manager.
			if (_edgeEditManager == null) {
				return;
			}
			_edgeEditManager.Delete();
		}

		/// <summary>
		/// Remove supports button. Delegate to tool
		/// </summary>
		private void tsbRemoveSupport_Click(object sender, EventArgs e) {
			if (_supportEditTool == null) {
				return;
			}
			_supportEditTool.RemoveSelectedSupport();
		}

		/// <summary>
		/// Center view to statik construction
		/// </summary>
		private void tsddbZoomAll_Click(object sender, EventArgs e) {
			_control.CenterSceneOnConstruction();
		}
	}
}
