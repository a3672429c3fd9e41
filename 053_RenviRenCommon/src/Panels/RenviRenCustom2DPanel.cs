/*
 * Builds a 2D drawing phase panel around one CDMainTool attached to the application's Gdi control,
 * and passes that tool to the drawing and transformation tool controls. The constructor order
 * matters: InitializeComponent creates the controls, InitTools creates the tool, InitButtons sets
 * the starting button states, and only then do the controls receive the tool. Each command the
 * tool produces goes through the application's command stack. Selection events on the drawing
 * enable the edit and transformation buttons only while at least one element is selected. Entering
 * the phase activates the main tool on the Gdi control again.
 */
using RenviRen.Common.Controls;
namespace RenviRen.Common.Panels
{
	using System;
	using System.Windows.Forms;

	using Welnevan.Commands;
	using Welnevan.AppFwExt.Workflow;

	using VisualDrawing;
	using GdiDrawingControl;
	using GdiDrawingControl.CadDrawing;
	using System.Collections.Generic;
	using RenviRen.Common.Controls;

	public partial class RenviRenCustom2DPanel : RenviRenPhasePanel
	{
		/// <summary>
		/// Created in InitTools and shared with both tool controls; it stays null until then.
		/// </summary>
		CDMainTool _mainTool;

		public RenviRenCustom2DPanel()
			: base(null)
		{}

		public RenviRenCustom2DPanel(ContentApplication contentApp)
			: base(contentApp)
		{
			// This must run first, because InitTools reads drawingTools.rbtnGridSnap and the
			// controls only exist after this call.
			this.InitializeComponent();

			// InitTools comes before InitButtons, because InitButtons writes _mainTool.SnapToGrid.
			InitTools();
			InitButtons();

            this.drawingTools.CDMainTool = _mainTool;
            this.drawingTools.ContentApplication = _contentApp;

            this.drawingTransTools.CDMainTool = _mainTool;

		} //Constructor RenviRenCustom2DPanel

		/// <summary>
		/// The 2D control is shared with other phases, which give it their own tools: the main tool
		/// goes back on it whenever the phase is entered.
		/// </summary>
		protected override void OnPhaseEntered(LocalTransitionContext pTransitionContext)
		{
			base.OnPhaseEntered(pTransitionContext);
			_mainTool.Activate(_contentApp.GdiControl);
		}

		//Execute
		private void Execute(Command cmd)
		{
			// The panel is repainted after each command the main tool runs.
			_contentApp.CommandStack.Execute(cmd);
			this.Invalidate();
		} //Execute

		//Initialize
		private void InitTools()
		{
			// Execute receives the tool's commands, GetAvailableTools chooses its starting sub
			// tool, and the third callback is empty.
			_mainTool = CDMainTool.CreateAndAttach(_contentApp.GdiControl, new VisualDrawingTool.ApplicationExecute(Execute), new CDMainTool.SetAvailableTools(GetAvailableTools), delegate() { });
			_mainTool.IsSnapEnabled = true;
			_mainTool.ShowSnapFeedback = true;
			// Grid snap is set from the radio button here, and again in InitButtons after that
			// button has been checked.
			_mainTool.SnapToGrid = drawingTools.rbtnGridSnap.Checked;
			_mainTool.EnableArc = false;
			_mainTool.AllowHolesInPolygon = false;
			_mainTool.Layer = _mainTool.Drawing.ActualLayer;
			_mainTool.DrawingPriority = _mainTool.Drawing.ActualDrawingPriority;
			_mainTool.SubToolFinished += SubToolFinished;			
		} //InitTools

		private void SubToolFinished(CDTools tool)
		{
			// When a dimension, measure, angle dimension or perpendicular tool finishes, the UI
			// goes back to selection and the user's tool choice is cleared. Any other finished
			// tool leaves the choice as it is.
			if (tool == CDTools.CustomDim || tool == CDTools.Measure || tool == CDTools.CustomDimAngle)
			{
				drawingTools.rbtnSelect.Checked = true;
				_mainTool.UserSelection = CDTools.None;
			} else if (tool == CDTools.PerpendicularTool) {
				drawingTools.rbtnSelect.Checked = true;
				_mainTool.UserSelection = CDTools.None;
			}
		} //SubToolFinished

		private void GetAvailableTools(List<CadDrawingTool> elementTools, List<CadDrawingTool> transformationTools, CadDrawingTool defaultTool)
		{
			// The default tool must be in one of the two lists, or an ArgumentException is thrown.
			// The lists are used for nothing else, and the default tool becomes the active sub
			// tool.
			if (!elementTools.Contains(defaultTool) && !transformationTools.Contains(defaultTool))
				throw new ArgumentException("Default tool is missing from both elementTools and transformationTools.");
			_mainTool.SetSubTool(_contentApp.GdiControl, defaultTool);
		} //GetAvailableTools

		private void InitButtons()
		{
            // Delete, cut and arc start out enabled only if elements are already selected when the
            // panel is built.
            this.drawingTools.pbtnDelete.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTools.pbtnCut.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTools.rbtnArc.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;

            this.drawingTools.rbtnGridSnap.Checked = true;
            _mainTool.SnapToGrid = this.drawingTools.rbtnGridSnap.Checked;

			HandleTranButtons();
			// From here on, these handlers keep the buttons in step with each selection change.
			_contentApp.GdiControl.Drawing.ElementSelected += HandleElementSelected;
			_contentApp.GdiControl.Drawing.ElementDeselected += HandleElementDeselected;
		} //InitButtons

		private void HandleTranButtons()
		{
            this.drawingTransTools.rbtnTranMove.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTransTools.rbtnTranRot.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTransTools.rbtnTranMirror.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
		} //HandlTranButtons

		private void HandleElementSelected(VisualDrawing.Elements.VisualDrawingElement element)
		{
			// The state comes from SelectedCount, not from the element passed in. With two
			// elements selected, deselecting one leaves the buttons enabled.
			this.drawingTools.pbtnDelete.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTools.pbtnCut.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
            this.drawingTools.rbtnArc.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.pbtnParallelTool.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.pbtnPerpendicularTool.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			HandleTranButtons();
		} //HandleElementSelected

		private void HandleElementDeselected(VisualDrawing.Elements.VisualDrawingElement element)
		{
			this.drawingTools.pbtnDelete.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.pbtnCut.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.rbtnArc.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.pbtnParallelTool.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;
			this.drawingTools.pbtnPerpendicularTool.Enabled = _contentApp.GdiControl.Drawing.SelectedCount > 0;

			HandleTranButtons();
		} //HandleElementDeselected		

	} //Class RenviRenCustom2DPanel
   
} //Namespace RenviRen.Common.Panels
