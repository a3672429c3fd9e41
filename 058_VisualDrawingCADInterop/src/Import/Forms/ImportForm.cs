/*
 * Shows a dialog that reads a DXF or DWG file into a VisualDrawingDatabase through an ImportBase
 * importer picked by file extension, then lets the user show or hide layers and select, hide and
 * store elements. A constructor runs Init, which localizes the controls, builds the selection tool
 * and creates the importer. Import or ImportAsCollection then drive ImportFile, which reads inside
 * a database operation, fills the layer list, may ask for a unit scale, moves the local origin and
 * fits the view. mSortedLayers mirrors layer visibility by name, and the selection tool's
 * ActiveLayers is rebuilt from the visible layers after each change. The public wrappers call the
 * button handlers with null arguments, so a caller can drive the form without clicking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.Graphics;
using Command = Welnevan.Commands.Command;
using Element = System.Collections.Generic.IEnumerable<VisualDrawing.Elements.VisualDrawingElement>;
using VisualDrawing.CADInterop.Import.Interfaces;
using VisualDrawing.CADInterop.Import.Dwg;
using VisualDrawing.CADInterop.Import.Dxf;
using VisualDrawing.CADInterop.Import.DrawingTools;

namespace VisualDrawing.CADInterop.Import.Forms
{
	/// <summary>
	/// The graphics resources are static, so every instance of this form shares them.
	/// </summary>
	public class ImportForm : Form
	{
		#region Private fields

		/// <summary>
		/// Stays null when the extension is neither .dxf nor .dwg, so Import, Elements and the
		/// layer methods need a supported file.
		/// </summary>
		private ImportBase mImporter;
		/// <summary>
		/// Only the first two constructors and the GdiUserControl constructor set this; the third
		/// leaves it null, so the resize handler, ImportFile and EnableElementSelection test it
		/// before use.
		/// </summary>
		private readonly GdiUserControl mGdiDrawingControl;
		private VisualDrawingDatabase mDrawing;
		private readonly LineTool mLineTool;
		private CustomSelectionTool mSelectionTool;
		/// <summary>
		/// Created once by CreateResourceForImporter and exposed as TextResource; shared across all
		/// instances.
		/// </summary>
		private static VisualGraphicsResource mTextRsc;
		/// <summary>
		/// Created once by CreateResourceForImporter and exposed as GenericResource.
		/// </summary>
		private static VisualGraphicsResource mRsc;
		/// <summary>
		/// Set only when the extension is unsupported; a non-empty value makes ImportForm_Load
		/// close the form.
		/// </summary>
		private string mErrorMessage = string.Empty;
		private string mFileName = string.Empty;
		/// <summary>
		/// Keyed by the name typed into tbName, then by element type; it is passed by ref to
		/// StoreSelection, so the importer may replace the instance.
		/// </summary>
		private Dictionary<string, Dictionary<ImportBase.ElementType, object>> mStored2DElements = new Dictionary<string, Dictionary<ImportBase.ElementType, object>>();
		/// <summary>
		/// Maps layer name to visibility; ShowLayer, HideLayer and ShowHideLayer ignore any name
		/// that is not a key here.
		/// </summary>
		private readonly Dictionary<string, bool> mSortedLayers = new Dictionary<string, bool>();

		#endregion Private fields

		#region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ImportForm(string pPathToFile)
		{
			// InitializeComponent must run before Init, because Init writes to cbType and the form
			// text.
			InitializeComponent();

			// This constructor owns its database, built with the GDI factory, and its own drawing
			// control bound to it.
			mDrawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
			mGdiDrawingControl = new GdiUserControl(mDrawing)
			{
				Name = "mGdiDrawingControl",
				DoubleClickFitEnabled = true,
				TabIndex = 1,
				Offset = new Vect2(0, 0)
			};

			// Init needs the control's Device, and it creates the mSelectionTool used on the next
			// lines.
			Init(pPathToFile, mDrawing, mGdiDrawingControl.Device);

			// A fresh layer for edits: the selection tool may delete from it and the line tool
			// draws into it.
			Guid layerId = Guid.NewGuid();
			mSelectionTool.DeletableLayer = layerId;
			mDrawing.CreateEmptyLayer(layerId);

			// Commands produced by the line tool run through ExecuteAction, which clears the
			// status text on success.
			mLineTool = new LineTool(mTool => { ExecuteAction(mTool); }) { TargetLayer = layerId };

			mGdiDrawingControl.ClearTools();
			// Checking the box raises chboxSelectionTool_CheckedChanged, which attaches the
			// selection tool as the only tool after ClearTools.
			chboxSelectionTool.Checked = true;
		}

		/// <summary>Constructor.</summary>
		public ImportForm(string pPathToFile, BackgroundWorker pWorker)
			: this(pPathToFile)
		{
			mWorker = pWorker;
			// The chained constructor already built an importer while mWorker was still null; this
			// builds it again with the worker, and the static resources are not recreated.
			CreateImporterByFileType(mGdiDrawingControl.Device);
		}

		/// <summary>Constructor.</summary>
		public ImportForm(string pPathToFile, GdiUserControl pGdiControl)
		{
			InitializeComponent();
			// Reuses an existing control and its drawing; no edit layer or line tool is created
			// here.
			mGdiDrawingControl = pGdiControl;

			Init(pPathToFile, mGdiDrawingControl.Drawing, mGdiDrawingControl.Device);
		}

		/// <summary>Constructor.</summary>
		public ImportForm(string pPathToFile, VisualDrawingDatabase pDrawing, VisualDrawingDevice pDevice)
		{
			InitializeComponent();

			// No drawing control exists on this path, so mGdiDrawingControl and mLineTool stay
			// null.
			Init(pPathToFile, pDrawing, pDevice);
		}

		private void Init(string pFileName, VisualDrawingDatabase pDrawing, VisualDrawingDevice pDevice)
		{
			Localize();
			// The combo box lists every ElementType value; index 1 selects the second value, so
			// the enum needs at least two members.
			cbType.DataSource = Enum.GetValues(typeof(ImportBase.ElementType));
			cbType.SelectedIndex = 1;

			mFileName = pFileName;
			// Appends to the title that Localize just set, e.g. "<title> - plan.dxf" for a path
			// ending in plan.dxf.
			Text += (" - " + Path.GetFileName(mFileName));
			// mDrawing must be set before CreateImporterByFileType, which passes it to the
			// importer and uses its factory for resources.
			mDrawing = pDrawing;

			//Initialize Selection tool
			mSelectionTool = new CustomSelectionTool(mTool => { ExecuteAction(mTool); })
			{
				// Snap and double-click transformation are turned off and deletion is enabled,
				// which btnDelete_Click relies on; UpdateAfterSelection receives selection
				// changes.
				LassoColor = Vect4.Red,
				IsSnapEnabled = false,
				ShowSnapFeedback = false,
				DblClkTransformationEnabled = false,
				StrictContainmentEnabled = false,
				DeleteEnabled = true,
				UpdateAfterSelection = new CustomSelectionTool.UpdateAfterSelectionDelegate(UpdateAfterSelection)
			};

			CreateImporterByFileType(pDevice);
		}

		private void CreateImporterByFileType(VisualDrawingDevice pDevice)
		{
			FileInfo file = new FileInfo(mFileName);
			// Lowercasing the extension lets ".DXF" and ".dxf" match the same case.
			switch (file.Extension.ToLowerInvariant())
			{
				case ".dxf":
					// The shared resources are created before the importer is constructed.
					CreateResourceForImporter();
					mImporter = new DxfImport(mFileName, mDrawing, pDevice, mWorker);
					break;

				case ".dwg":
					CreateResourceForImporter();

					mImporter = new DwgImport(mFileName, mDrawing, pDevice, mWorker);
					break;

				default:
					// An unsupported extension leaves mImporter as it was and records the error
					// for ImportForm_Load.
					mErrorMessage = CultureData.InvalidFileType;
					UpdateStatusMessage(CultureData.InvalidFileType);
					break;
			}
		}
		#endregion Constructors and Destructor

		#region Public Events

		/// <summary>Occurs after the selected elements were stored.</summary>
		public event StoreElementsEventHandler StoreElementsButtonPressed;

		/// <summary>OnReadingFinished.</summary>
		public event ReadingFinished OnReadingFinished;

		/// <summary>EventHandler for Button OK.</summary>
		public delegate void StoreElementsEventHandler(Object sender, EventArgs e);

		/// <summary>Reading has completed.</summary>
		public delegate void ReadingFinished();

		#endregion Public Events

		#region Public properties

		/// <summary>Stored Entities.</summary>
		public Dictionary<string, Dictionary<ImportBase.ElementType, object>> Stored2DElements => mStored2DElements;

		#endregion Public properties

		#region Internal properties

		/// <summary>
		/// Null until the first CreateResourceForImporter call.
		/// </summary>
		internal static VisualGraphicsResource TextResource => mTextRsc;

		internal static VisualGraphicsResource GenericResource => mRsc;

		#endregion Internal properties

		#region Public properties

		/// <summary>Gets a value indicating whether all elements are visible.</summary>
		public bool AllElementsAreVisible { get; private set; } = true;		

		/// <summary>
		/// Returns the selection tool.
		/// </summary>
		public CustomSelectionTool SelectionTool => mSelectionTool;

		/// <summary>
		/// Returns all layers.
		/// </summary>
		public IEnumerable<KeyValuePair<string, bool>> Layers => mSortedLayers;

		/// <summary>
		/// Returns the layers count.
		/// </summary>
		public int LayersCount => listBoxLayers.Items.Count;

		/// <summary>
		/// Returns error message(s).
		/// </summary>
		public string ErrorMessage => mImporter == null ? mErrorMessage : mImporter.ErrorMessage;

		/// <summary>
		/// Returns all imported elements.
		/// </summary>
		public IEnumerable<VisualDrawing.Elements.VisualDrawingElement> Elements => mImporter.Elements;

		/// <summary>
		/// Only a DxfImport supplies groups; a DWG importer or a null importer yields an empty
		/// array.
		/// </summary>
		public IEnumerable<VisualDrawingGroup> Groups => (mImporter as DxfImport)?.Groups ?? new VisualDrawingGroup[0];
		#endregion Public properties

		#region Public methods

		/// <summary>Imports the file.</summary>
		public void Import()
		{
			ImportFile();
		}

		/// <summary>Imports the file.</summary>
		/// <param name="enableSelection">True if the imported elements should be selectable.</param>
		public Element ImportAsCollection(bool enableSelection = true, VisualDrawing.Elements.VisualDrawingElement root = null)
		{
			// The importer is set not to add to the database and given the root before reading.
			mImporter.AddToDatabase = false;
			mImporter.RootElement = root;
			ImportFile();
			// ImportFile ends by making elements unselectable, so this call sets the final state,
			// covering both layer elements and the returned collection.
			EnableElementSelection(enableSelection, mImporter.Elements);
			return Elements;
		}
		#endregion Public methods

		#region Eventhandler

		private void ImportForm_Resize(object sender, EventArgs e)
		{
			// Null-conditional because the third constructor has no drawing control.
			mGdiDrawingControl?.FitInWindow();
		}

		/// <summary>
		/// Form load for ImportForm.
		/// </summary>
		private void ImportForm_Load(object sender, EventArgs e) //#Controller
		{
			// A recorded error closes the form before anything is shown.
			if (!string.IsNullOrEmpty(mErrorMessage))
			{
				Close();
				return;
			}
			if (mImporter == null) return;

			// Makes all imported elements selectable again and attaches the selection tool,
			// undoing the lock set at the end of ImportFile.
			EnableElementSelection(true);

			// The drawing control joins the form only here, and the view is then fitted to the
			// importer's layers.
			splitContainer1.Panel2.Controls.Add(mGdiDrawingControl);
			mGdiDrawingControl.FitInWindow(mImporter.LayerIds);
		}

		/// <summary>
		/// If the check status of an item in listViewLayers is changed, show/hide the layer.
		/// </summary>
		private void listViewLayers_ItemChecked(object sender, ItemCheckEventArgs e) //#Controller
		{
			// ItemCheck fires before the state changes, so NewValue carries the new state;
			// Indeterminate is ignored.
			if (e.NewValue == CheckState.Checked)
			{
				ShowLayer(listBoxLayers.Items[e.Index].ToString());
			}
			else if (e.NewValue == CheckState.Unchecked)
			{
				HideLayer(listBoxLayers.Items[e.Index].ToString());
			}
		}

		/// <summary>
		/// Show all layers. //#Controller
		/// </summary>
		private void btnShowAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listBoxLayers.Items.Count; ++i)
			{
				// Each change raises ItemCheck once the handler has been attached by ImportFile,
				// so ShowLayer also runs for every item.
				listBoxLayers.SetItemCheckState(i, CheckState.Checked);
			}

			// The importer call covers all layers, after which selectable layers are rebuilt from
			// the drawing's visibility.
			mImporter.ShowAllLayers();
			UpdateSelectableLayers();
			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Hide all layers. //#Controller
		/// </summary>
		private void btnHideAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listBoxLayers.Items.Count; ++i)
			{
				listBoxLayers.SetItemCheckState(i, CheckState.Unchecked);
			}

			mImporter.HideAllLayers();
			UpdateSelectableLayers();
			// Clears the selection, since no layer remains visible.
			mSelectionTool.DeselectAll();

			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Selects all items. //#Controller
		/// </summary>
		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			// Checking the box attaches the selection tool before everything is selected.
			chboxSelectionTool.Checked = true;
			mImporter.SelectAllElements();
			// Passing false enables the selection buttons (while all elements are visible) and
			// refreshes the status and store controls.
			UpdateAfterSelection(false);
			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Selects similar items and deselects others. //#Controller
		/// </summary>
		private void btnSelectSimilar_Click(object sender, EventArgs e)
		{
			// Similarity is judged by the runtime type of the last selected element; with none,
			// only a status hint is shown.
			if (mSelectionTool.LastSelectedElement != null)
			{
				mImporter.SelectSimilar(mSelectionTool.LastSelectedElement.GetType());
				mGdiDrawingControl.Invalidate();
				return;
			}
			UpdateStatusMessage(CultureData.SelectOnlyOneItem);
		}

		/// <summary>
		/// Hide all selected items. //#Controller
		/// </summary>
		private void btnHideSelection_Click(object sender, EventArgs e)
		{
			mImporter.HideSelection();
			// With this flag false, UpdateAfterSelection stops toggling the Select similar, Hide
			// and Show buttons, so the call below refreshes only the status and store controls.
			AllElementsAreVisible = false;
			mGdiDrawingControl.Invalidate();
			if (mSelectionTool.UpdateAfterSelection != null) mSelectionTool.UpdateAfterSelection(true);
		}

		/// <summary>
		/// Show all selected items. //#Controller
		/// </summary>
		private void btnShowSelection_Click(object sender, EventArgs e)
		{
			mImporter.ShowSelection();
			// Resets the flag so selection changes enable and disable the buttons again.
			AllElementsAreVisible = true;
			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Stores all selected items. //#Controller
		/// </summary>
		private void btnStoreSelection_Click(object sender, EventArgs e)
		{
			// Storing needs at least one selected element in the database.
			if (mDrawing.SelectedCount <= 0)
			{
				UpdateStatusMessage(CultureData.NoItemSelected);
				return;
			}

			// The combo box items are ElementType values, so the selected item unboxes directly.
			mImporter.StoreSelection(tbName.Text, (ImportBase.ElementType)cbType.SelectedItem, ref mStored2DElements);
			// The event is raised only when the importer reports no error after storing.
			if (!string.IsNullOrEmpty(mImporter.ErrorMessage))
			{
				UpdateStatusMessage(mImporter.ErrorMessage);
				return;
			}

			UpdateStatusMessage(CultureData.StoringComplete);
			// e is null when this runs through StoreSelectedElements.
			StoreElementsButtonPressed?.Invoke(this, e);
		}

		/// <summary>
		/// Activates/deactivates the "CollectionForStoring" feature //#Controller
		/// </summary>
		private void chboxCollectionForStoring_CheckedChanged(object sender, EventArgs e)
		{
			mSelectionTool.IsCollectionForStoringEnabled = chboxCollectionForStoring.Checked;
		}

		/// <summary>
		/// Activates/deactivates the "SuspendGroups" feature. //#Controller
		/// </summary>
		private void chboxSuspendGroups_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox state is applied to the database, then the view is redrawn.
			mDrawing.SuspendGroups(chboxSuspendGroups.Checked);
			mGdiDrawingControl.Invalidate();
		}

		private void chboxSelectionTool_CheckedChanged(object sender, EventArgs e)
		{
			// The tool checkboxes act as exclusive toggles: checking one unchecks the others,
			// whose handlers do nothing when unchecked. Unchecking a box on its own attaches no
			// tool.
			if (chboxSelectionTool.Checked)
			{
				mGdiDrawingControl.SetOneTool(mSelectionTool);
				chboxLineTool.Checked = chboxPolylineTool.Checked = false;
			}
		}

		private void chboxLineTool_CheckedChanged(object sender, EventArgs e)
		{
			if (chboxLineTool.Checked)
			{
				mGdiDrawingControl.SetOneTool(mLineTool);
				chboxSelectionTool.Checked = chboxPolylineTool.Checked = false;
			}
		}

		private void chboxPolylineTool_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// Deletion is performed by sending a Delete key to the selection tool, which has
			// deletion enabled in Init.
			if (mSelectionTool.IsAttached)
			{
				mSelectionTool.OnKeyDown(new KeyEventArgs(Keys.Delete));
				mGdiDrawingControl.Invalidate();
			}
			else if (mLineTool.IsAttached)
			{
				// With the line tool active, the selection tool is attached just for the delete
				// and the line tool is then restored.
				mGdiDrawingControl.SetOneTool(mSelectionTool);
				mSelectionTool.OnKeyDown(new KeyEventArgs(Keys.Delete));
				mGdiDrawingControl.Invalidate();
				mGdiDrawingControl.SetOneTool(mLineTool);
			}
		}

		private void tbName_TextChanged(object sender, EventArgs e)
		{
			// The store button needs a non-empty name; the designer starts it disabled.
			btnStoreSelection.Enabled = !string.IsNullOrEmpty(tbName.Text);
		}

		private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// pNoItemSelected true disables the selection buttons. The status shows the base type name
		/// of the last selected element, e.g. an element of class B deriving from A shows "A", or
		/// an empty string with nothing selected.
		/// </summary>
		private void UpdateAfterSelection(bool pNoItemSelected)
		{
			if (AllElementsAreVisible)
				btnSelectSimilar.Enabled = btnHideSelection.Enabled = btnShowSelection.Enabled = !pNoItemSelected;

			string msg = "";
			if (mSelectionTool.LastSelectedElement != null)
				msg = mSelectionTool.LastSelectedElement.GetType().BaseType.Name;
			UpdateStatusMessage(msg);

			mImporter?.UpdateStoreControls(cbType);
		}

		private void UpdateStatusMessage(string pMessage)
		{
			statusMessage.Text = pMessage;
		}
		#endregion Eventhandler

		#region Private Functions

		private void ExecuteAction(BatchCommand pAction)
		{
			// Only a successful command clears the status; any other result leaves the current
			// message.
			Command.Result result = pAction.Execute();
			if (result == Command.Result.Success)
				UpdateStatusMessage(string.Empty);
		}
		/// <summary>
		/// Sets the form text, which Init then extends with the file name, so Localize must run
		/// first.
		/// </summary>
		private void Localize()
		{
			Text = CultureData.ImportForm;
			groupBoxLayers.Text = CultureData.GroupBoxLayers;
			btnShowAll.Text = CultureData.btnShowAll;
			btnHideAll.Text = CultureData.btnHideAll;
			groupBoxSelection.Text = CultureData.GroupBoxSelection;
			btnSelectAll.Text = CultureData.btnSelectAll;
			btnSelectSimilar.Text = CultureData.btnSelectSimilar;
			chboxCollectionForStoring.Text = CultureData.chboxCollectionForStoring;
			chboxSuspendGroups.Text = CultureData.chboxSuspendGroups;
			btnHideSelection.Text = CultureData.btnHideSelection;
			btnShowSelection.Text = CultureData.btnShowSelection;
			groupBoxModifyDrawing.Text = CultureData.GroupBoxModifyDrawing;
			btnIntersect.Text = CultureData.btnIntersect;
			btnJoin.Text = CultureData.btnJoin;
			btnSplit.Text = CultureData.btnSplit;
			btnExplode.Text = CultureData.btnExplode;
			groupBoxStoreElements.Text = CultureData.GroupBoxStoreElements;
			lblName.Text = CultureData.lblName + ":";
			lblType.Text = CultureData.lblType + ":";
			btnStoreSelection.Text = CultureData.btnStoreSelection;
		}

		/// <summary>
		/// Imports the file.
		/// </summary>
		private void ImportFile()
		{
			// Beginning of an operation is required to prepare the database.
			if (mDrawing.OperationState == VisualDrawingDatabase.OperationStates.Inactive)
			{
				// An operation is begun only if none is active, but EndOperation runs after every
				// read.
				mDrawing.BeginOperation();
			}

			mImporter.Read();

			mDrawing.EndOperation();

			// Cancellation is checked after the operation has ended, and it leaves the layer list
			// unfilled.
			if (mWorker != null)
				if (mWorker.CancellationPending)
					return;

			if (string.IsNullOrEmpty(mImporter.ErrorMessage))
			{
				listBoxLayers.Items.Clear();
				// SortLayerNames returns an ArrayList, so its items are cast back to strings.
				IEnumerable<string> sortedLayers = SortLayerNames().Cast<string>();
				foreach (string layer in sortedLayers)
				{
					// Visibility comes from the importer and is written to both the checked list
					// and mSortedLayers.
					bool vis = mImporter.IsLayerVisible(layer);
					listBoxLayers.Items.Add(layer, vis);
					mSortedLayers.Add(layer, vis);
				}

				// With no layers, the status reports it and the ItemCheck handler, scaling and
				// fitting are skipped.
				if (listBoxLayers.Items.Count == 0)
				{
					UpdateStatusMessage(CultureData.NoItemFound);
					return;
				}

				// Selectable layers are rebuilt before the ItemCheck handler is attached.
				UpdateSelectableLayers();
				// Add the event handler AFTER adding the content to the ListView.
				listBoxLayers.ItemCheck += new ItemCheckEventHandler(listViewLayers_ItemChecked);

				// Collects the elements of every importer layer so they can be scaled and moved
				// together.
				VisualDrawingElementList eleList = new VisualDrawingElementList(false);
				// Fill list with all elements.
				foreach (Guid layerId in mImporter.LayerIds)
				{
					eleList.AddElements(mDrawing.GetElementsFromLayer(layerId));
				}
				// Raised before the scaling dialog appears.
				OnReadingFinished?.Invoke();

				// The unit dialog is shown only when a drawing control exists.
				if (mGdiDrawingControl != null)
					ScaleImportedElements(eleList);

				//Set local origin coordinate into destination of the element's bounding-box left-bottom corner.
				AABB2 eleListBBox = eleList.GetExtent();
				// Takes x from TopLeft and y from BottomRight, e.g. TopLeft (10, 40) and
				// BottomRight (50, 5) give the origin (10, 5).
				eleList.MoveLocalOrigin(new Vect2(eleListBBox.TopLeft.x, eleListBBox.BottomRight.y));
				//Clear VisualDrawingElementlist
				eleList.Clear();

				//Fit in Window
				try
				{
					// Any exception from fitting the view is swallowed so the import still
					// completes.
					mGdiDrawingControl.FitInWindow(mImporter.LayerIds);
				}
				catch
				{
				}
				// Elements stay unselectable until ImportForm_Load or ImportAsCollection enables
				// them.
				EnableElementSelection(false);
			}
			else
			{
				UpdateStatusMessage(mImporter.ErrorMessage);
			}
		}

		/// <summary>
		/// The dialog is seeded with the extent of the imported layers and the importer's decimals.
		/// On OK, Unit becomes a uniform scale factor, e.g. Unit 10 multiplies every coordinate by
		/// 10; a value about 1 skips the transform. Cancel leaves the importer settings and
		/// geometry unchanged.
		/// </summary>
		private void ScaleImportedElements(VisualDrawingElementList list)
		{
			ImportSettingsForm isf = new ImportSettingsForm(mDrawing.GetExtent(mImporter.LayerIds));
			isf.Decimal = mImporter.Decimals;
			bool catchFocus = mGdiDrawingControl.CatchFocus;
			// Focus capture is turned off while the modal dialog is open and restored afterwards,
			// whatever the result.
			mGdiDrawingControl.CatchFocus = false;
			if (isf.ShowDialog() == DialogResult.OK)
			{
				mImporter.Unit = isf.Unit;
				mImporter.Decimals = isf.Decimal;
				Matrix3x3 scale = Matrix3x3.CreateUniformScale(mImporter.Unit);
				if (!ApproximateComparer.Default.Equals(mImporter.Unit, 1.0))
				{
					foreach (VisualDrawing.Elements.VisualDrawingElement element in list)
					{
						try
						{
							element.ExecuteTransform(scale);
						}
						catch
						{
							// An element whose transform throws is removed from the database
							// instead of staying unscaled.
							mDrawing.RemoveElement(element);
						}
					}
				}
			}
			mGdiDrawingControl.CatchFocus = catchFocus;
		}

		private void UpdateSelectableLayers()
		{
			// Rebuilt from scratch: only importer layers currently visible in the drawing become
			// selectable, so the edit layer created in the constructor is not added here.
			mSelectionTool.ActiveLayers.Clear();
			foreach (var layer in mImporter.LayerIds)
			{
				if (mDrawing.IsLayerVisible(layer))
				{
					mSelectionTool.ActiveLayers.Add(layer);
				}
			}
		}
		#endregion Private Functions

		#region Private Functions

		/// <summary>
		/// Creates ressource for the importer.
		/// </summary>
		public void CreateResourceForImporter()
		{
			// Built once per process from the drawing current at that time and added only to that
			// drawing; later calls skip the block.
			if (mRsc == null)
			{
				VisualPen gray = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Default);
				VisualPen green = new VisualPen(new Vect4(0.0, 0.8, 0.0, 1.0), 1, VisualPen.LineStyles.Default);
				VisualPen blue = new VisualPen(new Vect4(0.5, 0.7, 1.0, 1.0), 1, VisualPen.LineStyles.Default);
				VisualPen red = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Default);

				// The generic and text resources differ in their first brush (translucent here,
				// solid black for text) and in their fourth pen.
				VisualBrush gray50 = new VisualBrush(new Vect4(0.0, 0.0, 0.0, 0.2), VisualBrush.FillStyles.Default);
				VisualBrush green40 = new VisualBrush(new Vect4(0.8, 1.0, 0.8, 0.4), VisualBrush.FillStyles.Default);
				VisualBrush blue40 = new VisualBrush(new Vect4(0.7, 0.9, 1.0, 0.4), VisualBrush.FillStyles.Default);
				VisualBrush gray20 = new VisualBrush(new Vect4(0.0, 0.0, 0.0, 0.2), VisualBrush.FillStyles.Default);

				// Create a vs_font object used as a font.
				VisualFont font = new VisualFont("Arial", 1.0, false, false, false);

				// Get a standard resource from drawing.
				mRsc = mDrawing.Factory.GetGraphicsResource();

				// Set the ressource aspects (pens, brush, font)
				mRsc.SetPens(gray, green, blue, red);
				mRsc.SetBrushes(gray50, green40, blue40, gray20);
				mRsc.SetFont(font);

				// Add the resource to the workspace. This is essential!
				mDrawing.AddResource(mRsc);
			}

			// Same structure as the generic resource, with a solid first brush and a red fourth
			// pen.
			if (mTextRsc == null)
			{
				VisualPen gray = new VisualPen(Vect4.Black, 1, VisualPen.LineStyles.Default);
				VisualPen green = new VisualPen(new Vect4(0.0, 0.8, 0.0, 1.0), 1, VisualPen.LineStyles.Default);
				VisualPen blue = new VisualPen(new Vect4(0.5, 0.7, 1.0, 1.0), 1, VisualPen.LineStyles.Default);
				VisualPen red = new VisualPen(Vect4.Red, 1, VisualPen.LineStyles.Default);

				VisualBrush black = new VisualBrush(Vect4.Black, VisualBrush.FillStyles.Default);
				VisualBrush green40 = new VisualBrush(new Vect4(0.8, 1.0, 0.8, 0.4), VisualBrush.FillStyles.Default);
				VisualBrush blue40 = new VisualBrush(new Vect4(0.7, 0.9, 1.0, 0.4), VisualBrush.FillStyles.Default);
				VisualBrush gray20 = new VisualBrush(new Vect4(0.0, 0.0, 0.0, 0.2), VisualBrush.FillStyles.Default);

				// Create a vs_font object used as a font.
				VisualFont font = new VisualFont("Arial", 1.0, false, false, false);

				// Get a standard resource from drawing.
				mTextRsc = mDrawing.Factory.GetGraphicsResource();

				// Set the ressource aspects (pens, brush, font)
				mTextRsc.SetPens(gray, green, blue, red);
				mTextRsc.SetBrushes(black, green40, blue40, gray20);
				mTextRsc.SetFont(font);

				// Add the resource to the workspace. This is essential!
				mDrawing.AddResource(mTextRsc);
			}
		}

		/// <summary>
		/// Sorts the layer names.
		/// </summary>
		/// <returns>Sorted list.</returns>
		private ArrayList SortLayerNames()
		{
			ArrayList layerNamesSortedList = new ArrayList();
			// The importer's names are copied into an ArrayList, whose Sort uses the default
			// comparer, which is culture-sensitive for strings.
			layerNamesSortedList.AddRange((ICollection)mImporter.LayersNames);
			layerNamesSortedList.Sort();

			return layerNamesSortedList;
		}
		#endregion Private Functions

		#region Public Methods

		/// <summary>
		/// Returns if the layer is visible.
		/// </summary>
		/// <param name="pLayer"></param>
		/// <returns></returns>
		public bool IsLayerVisible(string pLayer)
		{
			// Asks the importer, not mSortedLayers.
			return mImporter.IsLayerVisible(pLayer);
		}

		/// <summary>
		/// Show/Hide a layer by name.
		/// </summary>
		/// <param name="pLayer">name of the layer.</param>
		public void ShowHideLayer(string pLayer)
		{
			// Unknown names and names whose id resolves to Guid.Empty are ignored; otherwise the
			// drawing's current visibility decides the toggle.
			if (!mSortedLayers.ContainsKey(pLayer)) return;
			Guid layerId = mImporter.GetLayerId(pLayer);
			if (Guid.Empty == layerId) return;
			if (mDrawing.IsLayerVisible(layerId))
				HideLayer(pLayer);
			else
				ShowLayer(pLayer);
		}

		/// <summary>
		/// Shows a layer by name. //#Controller
		/// </summary>
		/// <param name="pLayer">name of the layer.</param>
		public void ShowLayer(string pLayer)
		{
			if (!mSortedLayers.ContainsKey(pLayer)) return;
			Guid layerId = mImporter.GetLayerId(pLayer);
			if (Guid.Empty == layerId) return;

			// Updates the drawing, then the name mirror, then the selectable layers, then redraws;
			// the checked list is not touched here.
			mDrawing.ShowLayer(layerId);
			if (!mSortedLayers[pLayer])
				mSortedLayers[pLayer] = true;

			UpdateSelectableLayers();
			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Hides a layer by name. //#Controller
		/// </summary>
		/// <param name="pLayer">name of the layer.</param>
		public void HideLayer(string pLayer)
		{
			if (!mSortedLayers.ContainsKey(pLayer)) return;
			Guid layerId = mImporter.GetLayerId(pLayer);
			if (Guid.Empty == layerId) return;

			// Same steps as ShowLayer in reverse; the checkbox in the list is left unchanged.
			mDrawing.HideLayer(layerId);
			if (mSortedLayers[pLayer])
				mSortedLayers[pLayer] = false;

			UpdateSelectableLayers();
			mGdiDrawingControl.Invalidate();
		}

		/// <summary>
		/// Shows all layers. //#Controller
		/// </summary>
		public void ShowAll() { btnShowAll_Click(null, null); }

		/// <summary>
		/// Hide all layers. //#Controller
		/// </summary>
		public void HideAll() { btnHideAll_Click(null, null); }

		/// <summary>
		/// Select similar items and deselect others. //#Controller
		/// </summary>
		public void SelectSimilar() { btnSelectSimilar_Click(null, null); }

		/// <summary>
		/// Hide all selected items //#Controller
		/// </summary>
		public void HideSelection() { btnHideSelection_Click(null, null); }

		/// <summary>
		/// Shows all invisible elements. //#Controller
		/// </summary>
		public void ShowHidden() { btnShowSelection_Click(null, null); }

		public void SuspendGroups(bool pChecked)
		{
			// Setting Checked raises CheckedChanged, which applies the value, but only when it
			// differs from the current state.
			chboxSuspendGroups.Checked = pChecked;
		}

		public void StoreSelectedElements()
		{
			// Enables the selection buttons, then sets a fixed name, which through TextChanged
			// enables the store button before the store handler runs; a selection is still
			// required.
			UpdateAfterSelection(false);
			tbName.Text = "Import2D";
			btnStoreSelection_Click(null, null);
		}

		/// <summary>Clears all layers. //#Controller</summary>
		public void Clear()
		{
			if (mImporter != null)
			{
				// Clears every importer layer by id; the layer list and mSortedLayers keep their
				// entries.
				foreach (var layerWithID in mImporter.LayersWithIds)
				{
					mDrawing.ClearLayer(layerWithID.Value);
				}
				mGdiDrawingControl.Invalidate();
			}
		}

		/// <summary>
		/// Enables selection of Elements.
		/// </summary>
		public void EnableElementSelection(bool pEnable, IEnumerable<VisualDrawing.Elements.VisualDrawingElement> pElements = null)
		{
			// Enabling also attaches the selection tool; the flag is then set on each element of
			// each importer layer and, if given, on the extra elements, which ImportAsCollection
			// uses for elements not added to the database.
			if (pEnable && mGdiDrawingControl != null) mGdiDrawingControl.SetOneTool(mSelectionTool);				
			foreach (var layer in mImporter.LayersWithIds)
			{
				foreach (var ele in mDrawing.GetElementsFromLayer(layer.Value))
				{
					ele.IsSelectable = pEnable;
				}
			}
			if (pElements != null)
				pElements.ToList().ForEach(e =>
				{
					e.IsSelectable = pEnable;
				});
		}
		#endregion Public Methods

		#region not generated Dispose

		/// <summary>
		/// Disposes the designer's component container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion not generated Dispose

		#region generated Code

		/// <summary>
		/// Designer layout: the modify-drawing group starts hidden, the store button starts
		/// disabled, and every event is wired here except ItemCheck, which ImportFile attaches.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.groupBoxLayers = new System.Windows.Forms.GroupBox();
			this.listBoxLayers = new System.Windows.Forms.CheckedListBox();
			this.btnHideAll = new System.Windows.Forms.Button();
			this.btnShowAll = new System.Windows.Forms.Button();
			this.groupBoxStoreElements = new System.Windows.Forms.GroupBox();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.tbName = new System.Windows.Forms.TextBox();
			this.lblType = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.btnStoreSelection = new System.Windows.Forms.Button();
			this.groupBoxSelection = new System.Windows.Forms.GroupBox();
			this.btnShowSelection = new System.Windows.Forms.Button();
			this.btnHideSelection = new System.Windows.Forms.Button();
			this.chboxSuspendGroups = new System.Windows.Forms.CheckBox();
			this.chboxCollectionForStoring = new System.Windows.Forms.CheckBox();
			this.btnSelectSimilar = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.groupBoxModifyDrawing = new System.Windows.Forms.GroupBox();
			this.chboxPolylineTool = new System.Windows.Forms.CheckBox();
			this.chboxLineTool = new System.Windows.Forms.CheckBox();
			this.chboxSelectionTool = new System.Windows.Forms.CheckBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnExplode = new System.Windows.Forms.Button();
			this.btnSplit = new System.Windows.Forms.Button();
			this.btnJoin = new System.Windows.Forms.Button();
			this.btnIntersect = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.statusMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.groupBoxLayers.SuspendLayout();
			this.groupBoxStoreElements.SuspendLayout();
			this.groupBoxSelection.SuspendLayout();
			this.groupBoxModifyDrawing.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Title = "Select a DXF file";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(24, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(814, 606);
			this.splitContainer1.SplitterDistance = 250;
			this.splitContainer1.TabIndex = 4;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.groupBoxLayers);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.groupBoxStoreElements);
			this.splitContainer2.Panel2.Controls.Add(this.groupBoxSelection);
			this.splitContainer2.Panel2.Controls.Add(this.groupBoxModifyDrawing);
			this.splitContainer2.Size = new System.Drawing.Size(250, 606);
			this.splitContainer2.SplitterDistance = 355;
			this.splitContainer2.TabIndex = 0;
			// 
			// groupBoxLayers
			// 
			this.groupBoxLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxLayers.Controls.Add(this.listBoxLayers);
			this.groupBoxLayers.Controls.Add(this.btnHideAll);
			this.groupBoxLayers.Controls.Add(this.btnShowAll);
			this.groupBoxLayers.Location = new System.Drawing.Point(3, 0);
			this.groupBoxLayers.Name = "groupBoxLayers";
			this.groupBoxLayers.Size = new System.Drawing.Size(245, 352);
			this.groupBoxLayers.TabIndex = 4;
			this.groupBoxLayers.TabStop = false;
			this.groupBoxLayers.Text = "Layers";
			// 
			// listBoxLayers
			// 
			this.listBoxLayers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxLayers.CheckOnClick = true;
			this.listBoxLayers.FormattingEnabled = true;
			this.listBoxLayers.Location = new System.Drawing.Point(6, 18);
			this.listBoxLayers.Name = "listBoxLayers";
			this.listBoxLayers.Size = new System.Drawing.Size(234, 289);
			this.listBoxLayers.TabIndex = 0;
			this.listBoxLayers.ThreeDCheckBoxes = true;
			// 
			// btnHideAll
			// 
			this.btnHideAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnHideAll.Location = new System.Drawing.Point(130, 323);
			this.btnHideAll.Name = "btnHideAll";
			this.btnHideAll.Size = new System.Drawing.Size(110, 23);
			this.btnHideAll.TabIndex = 4;
			this.btnHideAll.Text = "Hide all";
			this.btnHideAll.UseVisualStyleBackColor = true;
			this.btnHideAll.Click += new System.EventHandler(this.btnHideAll_Click);
			// 
			// btnShowAll
			// 
			this.btnShowAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnShowAll.Location = new System.Drawing.Point(6, 323);
			this.btnShowAll.Name = "btnShowAll";
			this.btnShowAll.Size = new System.Drawing.Size(110, 23);
			this.btnShowAll.TabIndex = 3;
			this.btnShowAll.Text = "Show all";
			this.btnShowAll.UseVisualStyleBackColor = true;
			this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
			// 
			// groupBoxStoreElements
			// 
			this.groupBoxStoreElements.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxStoreElements.Controls.Add(this.cbType);
			this.groupBoxStoreElements.Controls.Add(this.tbName);
			this.groupBoxStoreElements.Controls.Add(this.lblType);
			this.groupBoxStoreElements.Controls.Add(this.lblName);
			this.groupBoxStoreElements.Controls.Add(this.btnStoreSelection);
			this.groupBoxStoreElements.Location = new System.Drawing.Point(3, 122);
			this.groupBoxStoreElements.Name = "groupBoxStoreElements";
			this.groupBoxStoreElements.Size = new System.Drawing.Size(247, 100);
			this.groupBoxStoreElements.TabIndex = 7;
			this.groupBoxStoreElements.TabStop = false;
			this.groupBoxStoreElements.Text = "Store Elements";
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			this.cbType.Location = new System.Drawing.Point(90, 42);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(150, 21);
			this.cbType.TabIndex = 15;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(90, 17);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(150, 20);
			this.tbName.TabIndex = 14;
			this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
			// 
			// lblType
			// 
			this.lblType.AutoSize = true;
			this.lblType.Location = new System.Drawing.Point(7, 45);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(34, 13);
			this.lblType.TabIndex = 13;
			this.lblType.Text = "Type:";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(7, 20);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(38, 13);
			this.lblName.TabIndex = 12;
			this.lblName.Text = "Name:";
			// 
			// btnStoreSelection
			// 
			this.btnStoreSelection.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnStoreSelection.Enabled = false;
			this.btnStoreSelection.Location = new System.Drawing.Point(6, 71);
			this.btnStoreSelection.Name = "btnStoreSelection";
			this.btnStoreSelection.Size = new System.Drawing.Size(234, 23);
			this.btnStoreSelection.TabIndex = 11;
			this.btnStoreSelection.Text = "Store Selection";
			this.btnStoreSelection.UseVisualStyleBackColor = true;
			this.btnStoreSelection.Click += new System.EventHandler(this.btnStoreSelection_Click);
			// 
			// groupBoxSelection
			// 
			this.groupBoxSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxSelection.Controls.Add(this.btnShowSelection);
			this.groupBoxSelection.Controls.Add(this.btnHideSelection);
			this.groupBoxSelection.Controls.Add(this.chboxSuspendGroups);
			this.groupBoxSelection.Controls.Add(this.chboxCollectionForStoring);
			this.groupBoxSelection.Controls.Add(this.btnSelectSimilar);
			this.groupBoxSelection.Controls.Add(this.btnSelectAll);
			this.groupBoxSelection.Location = new System.Drawing.Point(3, 4);
			this.groupBoxSelection.Name = "groupBoxSelection";
			this.groupBoxSelection.Size = new System.Drawing.Size(247, 112);
			this.groupBoxSelection.TabIndex = 5;
			this.groupBoxSelection.TabStop = false;
			this.groupBoxSelection.Text = "Selection";
			// 
			// btnShowSelection
			// 
			this.btnShowSelection.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnShowSelection.Location = new System.Drawing.Point(6, 83);
			this.btnShowSelection.Name = "btnShowSelection";
			this.btnShowSelection.Size = new System.Drawing.Size(110, 23);
			this.btnShowSelection.TabIndex = 10;
			this.btnShowSelection.Text = "Show selection";
			this.btnShowSelection.UseVisualStyleBackColor = true;
			this.btnShowSelection.Click += new System.EventHandler(this.btnShowSelection_Click);
			// 
			// btnHideSelection
			// 
			this.btnHideSelection.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnHideSelection.Location = new System.Drawing.Point(130, 83);
			this.btnHideSelection.Name = "btnHideSelection";
			this.btnHideSelection.Size = new System.Drawing.Size(110, 23);
			this.btnHideSelection.TabIndex = 9;
			this.btnHideSelection.Text = "Hide selection";
			this.btnHideSelection.UseVisualStyleBackColor = true;
			this.btnHideSelection.Click += new System.EventHandler(this.btnHideSelection_Click);
			// 
			// chboxSuspendGroups
			// 
			this.chboxSuspendGroups.AutoSize = true;
			this.chboxSuspendGroups.Location = new System.Drawing.Point(17, 64);
			this.chboxSuspendGroups.Name = "chboxSuspendGroups";
			this.chboxSuspendGroups.Size = new System.Drawing.Size(105, 17);
			this.chboxSuspendGroups.TabIndex = 8;
			this.chboxSuspendGroups.Text = "Suspend Groups";
			this.chboxSuspendGroups.UseVisualStyleBackColor = true;
			this.chboxSuspendGroups.CheckedChanged += new System.EventHandler(this.chboxSuspendGroups_CheckedChanged);
			// 
			// chboxCollectionForStoring
			// 
			this.chboxCollectionForStoring.AutoSize = true;
			this.chboxCollectionForStoring.Location = new System.Drawing.Point(17, 45);
			this.chboxCollectionForStoring.Name = "chboxCollectionForStoring";
			this.chboxCollectionForStoring.Size = new System.Drawing.Size(121, 17);
			this.chboxCollectionForStoring.TabIndex = 7;
			this.chboxCollectionForStoring.Text = "Collection for storing";
			this.chboxCollectionForStoring.UseVisualStyleBackColor = true;
			this.chboxCollectionForStoring.CheckedChanged += new System.EventHandler(this.chboxCollectionForStoring_CheckedChanged);
			// 
			// btnSelectSimilar
			// 
			this.btnSelectSimilar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnSelectSimilar.Location = new System.Drawing.Point(130, 19);
			this.btnSelectSimilar.Name = "btnSelectSimilar";
			this.btnSelectSimilar.Size = new System.Drawing.Size(110, 23);
			this.btnSelectSimilar.TabIndex = 6;
			this.btnSelectSimilar.Text = "Select similar";
			this.btnSelectSimilar.UseVisualStyleBackColor = true;
			this.btnSelectSimilar.Click += new System.EventHandler(this.btnSelectSimilar_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnSelectAll.Location = new System.Drawing.Point(6, 19);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(110, 23);
			this.btnSelectAll.TabIndex = 5;
			this.btnSelectAll.Text = "Select all";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// groupBoxModifyDrawing
			// 
			this.groupBoxModifyDrawing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxModifyDrawing.Controls.Add(this.chboxPolylineTool);
			this.groupBoxModifyDrawing.Controls.Add(this.chboxLineTool);
			this.groupBoxModifyDrawing.Controls.Add(this.chboxSelectionTool);
			this.groupBoxModifyDrawing.Controls.Add(this.btnDelete);
			this.groupBoxModifyDrawing.Controls.Add(this.btnExplode);
			this.groupBoxModifyDrawing.Controls.Add(this.btnSplit);
			this.groupBoxModifyDrawing.Controls.Add(this.btnJoin);
			this.groupBoxModifyDrawing.Controls.Add(this.btnIntersect);
			this.groupBoxModifyDrawing.Location = new System.Drawing.Point(3, 4);
			this.groupBoxModifyDrawing.Name = "groupBoxModifyDrawing";
			this.groupBoxModifyDrawing.Size = new System.Drawing.Size(247, 112);
			this.groupBoxModifyDrawing.TabIndex = 6;
			this.groupBoxModifyDrawing.TabStop = false;
			this.groupBoxModifyDrawing.Text = "Modify Drawing";
			this.groupBoxModifyDrawing.Visible = false;
			// 
			// chboxPolylineTool
			// 
			this.chboxPolylineTool.Appearance = System.Windows.Forms.Appearance.Button;
			this.chboxPolylineTool.AutoSize = true;
			this.chboxPolylineTool.Image = ((System.Drawing.Image)(resources.GetObject("chboxPolylineTool.Image")));
			this.chboxPolylineTool.Location = new System.Drawing.Point(130, 19);
			this.chboxPolylineTool.MinimumSize = new System.Drawing.Size(48, 32);
			this.chboxPolylineTool.Name = "chboxPolylineTool";
			this.chboxPolylineTool.Size = new System.Drawing.Size(48, 32);
			this.chboxPolylineTool.TabIndex = 16;
			this.chboxPolylineTool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chboxPolylineTool.UseVisualStyleBackColor = true;
			this.chboxPolylineTool.CheckedChanged += new System.EventHandler(this.chboxPolylineTool_CheckedChanged);
			// 
			// chboxLineTool
			// 
			this.chboxLineTool.Appearance = System.Windows.Forms.Appearance.Button;
			this.chboxLineTool.AutoSize = true;
			this.chboxLineTool.Image = ((System.Drawing.Image)(resources.GetObject("chboxLineTool.Image")));
			this.chboxLineTool.Location = new System.Drawing.Point(68, 19);
			this.chboxLineTool.MinimumSize = new System.Drawing.Size(48, 32);
			this.chboxLineTool.Name = "chboxLineTool";
			this.chboxLineTool.Size = new System.Drawing.Size(48, 32);
			this.chboxLineTool.TabIndex = 15;
			this.chboxLineTool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chboxLineTool.UseVisualStyleBackColor = true;
			this.chboxLineTool.CheckedChanged += new System.EventHandler(this.chboxLineTool_CheckedChanged);
			// 
			// chboxSelectionTool
			// 
			this.chboxSelectionTool.Appearance = System.Windows.Forms.Appearance.Button;
			this.chboxSelectionTool.AutoSize = true;
			this.chboxSelectionTool.Image = ((System.Drawing.Image)(resources.GetObject("chboxSelectionTool.Image")));
			this.chboxSelectionTool.Location = new System.Drawing.Point(6, 19);
			this.chboxSelectionTool.MinimumSize = new System.Drawing.Size(48, 32);
			this.chboxSelectionTool.Name = "chboxSelectionTool";
			this.chboxSelectionTool.Size = new System.Drawing.Size(48, 32);
			this.chboxSelectionTool.TabIndex = 11;
			this.chboxSelectionTool.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chboxSelectionTool.UseVisualStyleBackColor = true;
			this.chboxSelectionTool.CheckedChanged += new System.EventHandler(this.chboxSelectionTool_CheckedChanged);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
			this.btnDelete.Location = new System.Drawing.Point(192, 19);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(48, 32);
			this.btnDelete.TabIndex = 14;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnExplode
			// 
			this.btnExplode.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnExplode.Location = new System.Drawing.Point(130, 83);
			this.btnExplode.Name = "btnExplode";
			this.btnExplode.Size = new System.Drawing.Size(110, 23);
			this.btnExplode.TabIndex = 10;
			this.btnExplode.Text = "Explode";
			this.btnExplode.UseVisualStyleBackColor = true;
			// 
			// btnSplit
			// 
			this.btnSplit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnSplit.Location = new System.Drawing.Point(6, 83);
			this.btnSplit.Name = "btnSplit";
			this.btnSplit.Size = new System.Drawing.Size(110, 23);
			this.btnSplit.TabIndex = 9;
			this.btnSplit.Text = "Split";
			this.btnSplit.UseVisualStyleBackColor = true;
			// 
			// btnJoin
			// 
			this.btnJoin.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnJoin.Location = new System.Drawing.Point(130, 54);
			this.btnJoin.Name = "btnJoin";
			this.btnJoin.Size = new System.Drawing.Size(110, 23);
			this.btnJoin.TabIndex = 8;
			this.btnJoin.Text = "Join";
			this.btnJoin.UseVisualStyleBackColor = true;
			// 
			// btnIntersect
			// 
			this.btnIntersect.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnIntersect.Location = new System.Drawing.Point(6, 54);
			this.btnIntersect.Name = "btnIntersect";
			this.btnIntersect.Size = new System.Drawing.Size(110, 23);
			this.btnIntersect.TabIndex = 7;
			this.btnIntersect.Text = "Intersect";
			this.btnIntersect.UseVisualStyleBackColor = true;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusMessage});
			this.statusStrip1.Location = new System.Drawing.Point(0, 584);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(814, 22);
			this.statusStrip1.TabIndex = 5;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// statusMessage
			// 
			this.statusMessage.Name = "statusMessage";
			this.statusMessage.Size = new System.Drawing.Size(0, 17);
			// 
			// ImportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(814, 606);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.splitContainer1);
			this.MinimumSize = new System.Drawing.Size(800, 640);
			this.Name = "ImportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VisualDrawing.CADInterop.Import";
			this.Load += new System.EventHandler(this.ImportForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportForm_FormClosing);
			this.Resize += new System.EventHandler(this.ImportForm_Resize);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.groupBoxLayers.ResumeLayout(false);
			this.groupBoxStoreElements.ResumeLayout(false);
			this.groupBoxStoreElements.PerformLayout();
			this.groupBoxSelection.ResumeLayout(false);
			this.groupBoxSelection.PerformLayout();
			this.groupBoxModifyDrawing.ResumeLayout(false);
			this.groupBoxModifyDrawing.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Owns designer components such as imageList1 for disposal.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.GroupBox groupBoxModifyDrawing;
		private System.Windows.Forms.GroupBox groupBoxSelection;
		private System.Windows.Forms.GroupBox groupBoxLayers;
		private System.Windows.Forms.GroupBox groupBoxStoreElements;
		private System.Windows.Forms.Button btnHideAll;
		private System.Windows.Forms.Button btnShowAll;
		private StatusStrip statusStrip1;
		private SplitContainer splitContainer2;
		private ImageList imageList1;
		/// <summary>
		/// Null unless the BackgroundWorker constructor is used; ImportFile checks it for
		/// cancellation.
		/// </summary>
		private readonly BackgroundWorker mWorker;
		private delegate void AfterLoadingFileDelegate();
		private Button btnStoreSelection;
		private Button btnSelectSimilar;
		private Button btnSelectAll;
		private Button btnExplode;
		private Button btnSplit;
		private Button btnJoin;
		private Button btnIntersect;
		private CheckBox chboxSuspendGroups;
		private CheckBox chboxCollectionForStoring;
		private Button btnShowSelection;
		private Button btnHideSelection;
		private Label lblType;
		private Label lblName;
		private ComboBox cbType;
		private TextBox tbName;
		private Button btnDelete;
		private ToolStripStatusLabel statusMessage;

		/// <summary>
		/// Checked items mirror layer visibility; its ItemCheck handler is attached only after the
		/// list is filled.
		/// </summary>
		private CheckedListBox listBoxLayers;
		private CheckBox chboxSelectionTool;
		private CheckBox chboxPolylineTool;
		private CheckBox chboxLineTool;
		#endregion generated Code
	}
}
