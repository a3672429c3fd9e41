/*
 * Base for a content application hosted in a main form: derived classes supply the menus, panels,
 * file filters and the actual loading, saving and exporting, while this class keeps the state
 * shared around them. Every command the stack executes or undoes adjusts a counter, which drives
 * SaveNeeded and a trailing '*' in the form caption, reported through PropertyChanged. The
 * parameterless Open, Save and Export methods show a dialog, check the licence through a lazily
 * created protection object, run the worker under a wait cursor and report the result in a message
 * box. FrameworkPreferences must be set before Initialize, which creates the graphics control used
 * for rendering and image export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RenviRen.Common.Controls;
using RenviRen.Common.Forms;
using RenviRen.Common.Panels;
using RenviRen.Common.ProjectViews;
using Welnevan.Commands;
using GdiDrawingControl;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.UI;
using VisualDrawing;
using Welnevan.AppFwExt.Workflow;
using Welnevan.ProductConfigurator.Assembling.Forms;
using Welnevan.UIControls;
using System.Linq;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Utils;

namespace RenviRen.Common
{
    public abstract partial class ContentApplication : INotifyPropertyChanged
    {
        #region Constants
        /// <summary>
        /// Keys that GetSaveFileName looks up in FrameworkLocalization to get the dialog filter
        /// text; they are not filter strings themselves.
        /// </summary>
        private const string Export3DSFilter = "3DSFiles";
        private const string ExportSketchupFilter = "SketchupFiles";
        private const string ExportIFCFilter = "IFCFiles";
        private const string ExportColladaFilter = "ColladaFiles";
        private const string ExportImageFilter = "ImageFiles";
        private const string ExportAmadeusFilter = "AmadeusFiles";
        #endregion

        #region Fields

        protected readonly string _name;
        protected Form _form;
        private string _formCaption;
        protected string _savedFileName;
        /// <summary>
        /// Net count of command-stack changes since the last open, save or reset; SaveNeeded is
        /// true whenever it is non-zero.
        /// </summary>
        private int _nrOfCommands;
        protected VisualDrawingDatabase _drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
        protected GdiUserControl _gdiControl;
        protected ViewPalette _viewPalette;
        /// <summary>
        /// Created with the instance so the constructor can subscribe to its AfterExecution and
        /// CommandStackStateChanged events.
        /// </summary>
        protected CommandStack _commandStack = new CommandStack();
        protected ITextureManagerForm _textureManagerForm;
        /// <summary>
        /// Static and shared by every content application; it must be assigned before Protection is
        /// first read on an application whose IsProtectionOn is true, because the getter calls it
        /// without a null check.
        /// </summary>
        public static IProtectionFactory ProtectionFactory;

        #endregion

        #region Abstract Properties

        public abstract Image Image { get; }
        public abstract Icon Icon { get; }
        public abstract Size MinimumSize { get; }
        public abstract string HandledExtension { get; }
        public abstract string ApplicationIdentifier { get; }
        public abstract string OpenExtensionFilter { get; }
        public abstract string SaveExtensionFilter { get; }
       
        public abstract string Caption { get; }
        public abstract Form AboutForm { get; }
        public abstract MenuStrip Menu { get; }
        public abstract StatusStrip StatusBar { get; }
        public abstract Control ToolBar { get; }
        public abstract PhaseAccordion Accordion { get; }
        public abstract UserControl Content { get; }
        public abstract ViewTypeNamePair[] ViewTypeNames { get; }
        public abstract ProjectViewCollection ProjectViews { get; }
        public abstract string ApplicationAppDataName { get; }
        #endregion

        #region Abstract Methods

        public abstract bool ExportAmadeus(string filename);
        public abstract bool ExportExplodedAmadeus(string filename);
        public abstract bool Export3DS(string filename);
        public abstract bool ExportSketchup(string filename);
        public abstract bool ExportIFC(string filename);
        public abstract bool ExportCollada(string filename);
        public abstract void StructureSettings();
        public abstract void LanguageSettings();
        public abstract void CheckForUpdates();
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action CurrentLanguageChanged;

        public event Action StructureSaved;

        public Welnevan.VisualModeler3.Presentation.UI.GraphicsControl GraphicsControl { get; protected set; }

        public event Action<CommandStack.StateChangeTrigger, Command[]> CommandExecUnexec;

        #endregion

        #region Abstract Properties
        public abstract Welnevan.AppFwExt.Workflow.PhaseGroup RootPhaseGroup { get; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Only changed by ChangeSaveNeeded, which derives it from the command counter.
        /// </summary>
        public bool SaveNeeded { get; private set; }

        private IProtection _protection;

        public string ContentRootFolder { get; }

        /// <summary>
        /// Built on first read and cached, so later changes to IsProtectionOn or the language do
        /// not replace it. With protection on, the factory receives the current language, the
        /// derived class's assembly folder and the icon path beside the executing assembly;
        /// otherwise a NullProtection is used.
        /// </summary>
        public IProtection Protection
        {
            get
            {
                return _protection ?? (_protection = IsProtectionOn
                    ? ProtectionFactory.CreateProtection(
                        FrameworkPreferences.Language,
                        ContentAppRoot,
                        Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, ProtectionIconName))
                    : new NullProtection());
            }
        }

        public virtual bool IsProtectionOn
        {
            get
            {
                return false;
            }
        }

        protected virtual ProtectionFeatures GetProtectionFeatures()
        {
            return null;
        }

        /// <summary>
        /// Hands the derived class's feature set to the protection object; the base
        /// GetProtectionFeatures supplies null.
        /// </summary>
        public void SetProtectionFeatures()
        {
            Protection.SetFeatures(GetProtectionFeatures());
        }

        protected virtual string ProtectionIconName
        {
            get
            {
                return "RenviRen.ico";
            }
        }

        public string Name
        {
            get { return _name; }
        }

        public Form MainForm
        {
            get { return _form; }
            set { _form = value; }
        }

        public string SavedFileName
        {
            get { return _savedFileName; }
        }

        public FrameworkPreferences FrameworkPreferences { get; set; }

        /// <summary>
        /// Folder of the assembly that defines the concrete derived type, which can differ from the
        /// folder of the executing assembly used for the protection icon.
        /// </summary>
        public string ContentAppRoot
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetAssembly(GetType()).Location);
            }
        }

        /// <summary>
        /// Local application data folder combined with the WinForms company and product names,
        /// shared by all content applications in the same host.
        /// </summary>
        public static string FrameworkAppDataRoot
        {
            get
            {
                return Path.Combine(Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.LocalApplicationData),
                                        Application.CompanyName),
                                    Application.ProductName);
            }
        }

        public string ApplicationAppDataPath
        {
            get
            {
                return Path.Combine(FrameworkAppDataRoot, ApplicationAppDataName);
            }
        }

        public bool HasMenu
        {
            get { return Menu != null; }
        }

        public bool HasStatusBar
        {
            get { return StatusBar != null; }
        }

        public bool HasStatusLabel
        {
            get { return StatusLabel != null; }
        }

        public bool HasToolBar
        {
            get { return ToolBar != null; }
        }

        public GdiUserControl GdiControl
        {
            get { return _gdiControl; }
        }

        public VisualDrawingDatabase Drawing
        {
            get { return _drawing; }
        }

        public ViewPalette ViewPalette
        {
            get { return _viewPalette; }
        }

        public CommandStack CommandStack
        {
            get { return _commandStack; }
        }

        /// <summary>
        /// The setter raises PropertyChanged only when the text actually changes, so rebuilding the
        /// same caption sends no notification.
        /// </summary>
        public string FormCaption
        {
            get { return _formCaption; }
            private set
            {
                if (_formCaption != value)
                {
                    _formCaption = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("FormCaption"));
                }
            }
        }

        public string BrandUrl
        {
            get { return "www.brand.example"; }
        }

        /// <summary>
        /// Relies on ChangeSaveNeededAndFormCaption ending the caption with '*' while unsaved
        /// changes exist.
        /// </summary>
        public bool IsStructureModified
        {
            get { return _formCaption.Last() == '*'; }
        }

        /// <summary>
        /// Null by default, so status messages are ignored unless a derived class supplies a label.
        /// </summary>
        public virtual ToolStripStatusLabel StatusLabel
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Subscribes to the command stack for change tracking and resolves the content folder:
        /// ContentAppRoot\Content if it exists, otherwise a Content folder in ContentAppRoot's
        /// parent directory, taken without checking that it exists.
        /// </summary>
        protected ContentApplication(string name)
        {
            _name = name;
            CommandStack.AfterExecution += CommandStack_AfterExecution;
            CommandStack.CommandStackStateChanged += CommandStack_CommandStackStateChanged;
            ContentRootFolder = Path.Combine(ContentAppRoot, "Content");
            if (!Directory.Exists(ContentRootFolder))
            {
                ContentRootFolder = Path.Combine(new DirectoryInfo(ContentAppRoot).Parent.FullName, "Content");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Renders offscreen at the size chosen by GetRenderDataForImageExport and writes the
        /// bitmap to the file. Any exception is logged and turned into false, so callers only see
        /// the boolean.
        /// </summary>
        public virtual bool ExportImage(string filename)
        {
            try
            {
                RenderData data = GetRenderDataForImageExport();
                using (Bitmap bitmap = OffscreenRenderer.RenderBitmap(data))
                {
                    bitmap.Save(filename);
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "ContentApplication.ExportImage() failed!");
                return false;
            }
        }

        /// <summary>
        /// Fits the view's shape into the device's maximum texture size along its longer side. An
        /// 800 wide, 600 high control gives ratio 0.75, so with a limit of 4096 the image is 4096
        /// by 3072; a 600 by 800 control gives ratio about 1.33, height 4096 and width 3072. A
        /// square control takes the else branch and gets the limit on both sides.
        /// </summary>
        protected virtual RenderData GetRenderDataForImageExport()
        {
            var sourceAspectRatio = ((double)GraphicsControl.Height / GraphicsControl.Width);
            int maxAllowedTextureSize = GraphicsControl.Renderer.Device.GraphicsCapabilities.MaxTextureSize;
            int width, height;
            if (sourceAspectRatio < 1)
            {
                width = maxAllowedTextureSize;
                height = (int)(width * sourceAspectRatio);
            }
            else
            {
                height = maxAllowedTextureSize;
                width = (int)(height / sourceAspectRatio);
            }
            var data = new RenderData(GraphicsControl.Renderer, width, height);
            return data;
        }

        /// <summary>
        /// Needs FrameworkPreferences for the render system and offscreen option. Creates
        /// GraphicsControl, which Renderer, RendererDevice, image export and OnClose all depend on,
        /// then the view palette, and finally resets the file name and counter so the caption
        /// starts as untitled.
        /// </summary>
        public virtual void Initialize()
		{
            Log.Info("************* Content Application {0} Started! ********************", Name);
            Log.Info("*** Version: {0} ***", global::System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString());
			Log.Info("*************");
			Log.Flush ();

            RenderSystem.Default = FrameworkPreferences.GraphicsSettings.GetRenderSystem();
			// Hardware offscreen rendering is turned off when the preferences ask for software
			// offscreen rendering.
			GraphicsControl = new GraphicsControl { EnableOffscreenRendering = !FrameworkPreferences.GraphicsSettings.SoftwareOffscreenRendering };
			VisualizationBase.InitShadowSettings(GraphicsControl);

            _viewPalette = new ViewPalette(this);
            ResetFileNameAndNumberOfCommands();

		}

		/// <summary>
		/// The accordion is notified first, before the graphics control, offscreen renderer and
		/// view palette are disposed.
		/// </summary>
		public virtual void OnClose()
		{
			var accordion = Accordion as RenviRenAccordion;
			if (accordion != null)
                accordion.OnClosingApplication();

            GraphicsControl.Dispose();
			if (OffscreenRenderer != null)
                OffscreenRenderer.Dispose();
            _viewPalette.Dispose();
        }

		public virtual void OnExit()
		{
        }

        public virtual void OnMainFormShown()
        {
        }

        public virtual void CreateStructure()
        {
        }

        /// <summary>
        /// Every view type listed in ViewTypeNames starts enabled; the pairs serve as dictionary
        /// keys, so each must appear once.
        /// </summary>
        internal protected virtual Dictionary<ViewTypeNamePair, bool> ViewTypeDefaults()
        {
            return ViewTypeNames.ToDictionary(item => item, item => true);
        }

        /// <summary>
        /// The base version only does the bookkeeping: stores the file name in the caption, sets
        /// the counter to zero and clears SaveNeeded. An override that loads data can call it to
        /// mark the structure as unmodified.
        /// </summary>
        public virtual bool OpenStructure(string filename)
        {
            ChangeSaveFileNameAndFormCaption(filename);
            ResetNumberOfCommands();
            ChangeSaveNeeded();
            return true;
        }

        /// <summary>
        /// Checks the licence before touching any state, then records the file name, clears the
        /// counter and SaveNeeded, and raises StructureSaved last so handlers see the saved state.
        /// </summary>
        public virtual bool SaveStructure(string filename)
        {
            Protection.CheckLicence();
            ChangeSaveFileNameAndFormCaption(filename);
            ResetNumberOfCommands();
            ChangeSaveNeeded();
            if (StructureSaved != null)
                StructureSaved();
            return true;
        }
        #endregion

        #region Protected Methods

        protected virtual void OnCommandExecUnexec(CommandStack.StateChangeTrigger trigger, Command[] commands)
        {
        }

        /// <summary>
        /// Rebuilds the caption so the untitled text follows the new language before listeners are
        /// notified.
        /// </summary>
        protected virtual void OnCurrentLanguageChanged()
        {
            ChangeFormCaption(_savedFileName);
            if (CurrentLanguageChanged != null)
                CurrentLanguageChanged();
        }

        public Welnevan.VisualModeler3.Presentation.IRenderer Renderer { get { return GraphicsControl.Renderer; } }
        public IRendererDevice RendererDevice { get { return Renderer.Device; } }

        protected virtual void LoadSunSettingsValuesFromPreferences()
        {
        }

        public virtual void SaveSunSettingsValuesToPreferences()
        {
        }

        /// <summary>
        /// Returns false when the dialog is cancelled; otherwise returns whatever the virtual
        /// OpenStructure(filename) reports.
        /// </summary>
        public bool OpenStructure()
        {
            var ofd = new OpenFileDialog { Filter = OpenExtensionFilter };
            if (ofd.ShowDialog() != DialogResult.OK)
                return false;
            bool opened;
            using (new WaitCursor(MainForm))
                opened = OpenStructure(ofd.FileName);
            return opened;
        }

        /// <summary>
        /// An untitled structure goes through the Save As dialog; otherwise it is saved again under
        /// the last file name.
        /// </summary>
        public bool SaveStructure()
        {
            return string.IsNullOrEmpty(_savedFileName) ? SaveStructureAs() : SaveStructure(_savedFileName);
        }

        public bool SaveStructureAs()
        {
            var sfd = new SaveFileDialog
            {
                Title = FrameworkLocalization.Instance["SaveAs"],
                Filter = SaveExtensionFilter,
            };
            // Short-circuit: SaveStructure runs only when the dialog is confirmed.
            return sfd.ShowDialog() == DialogResult.OK && SaveStructure(sfd.FileName);
        }

        /// <summary>
        /// Same flow as the other export wrappers: licence check, save dialog with a localized
        /// filter, the abstract export under a wait cursor, then an error box or a success box
        /// titled with the localized menu item. Returns false on cancel or failure.
        /// </summary>
        public bool ExportAmadeus()
        {
            Protection.CheckLicence();
            string filename;
            if (!GetSaveFileName(ExportAmadeusFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
                exportedOk = ExportAmadeus(filename);
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["ExportAmadeusMenuItem"]);
            return exportedOk;
        }

        /// <summary>
        /// Uses a plain save dialog with no filter or owner window; an empty file name is treated
        /// like cancel and the error box is shown directly.
        /// </summary>
        public bool ExportExplodedAmadeus()
        {
            var sfd = new SaveFileDialog();
            if (sfd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(sfd.FileName))
            {
                bool result;
                using (new WaitCursor())
                    result = ExportExplodedAmadeus(sfd.FileName);
                if (!result)
                    System.Windows.Forms.MessageBox.Show(FrameworkLocalization.Instance["Export failed"], "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return result;
            }
            return false;
        }

        /// <summary>
        /// Same flow as ExportAmadeus, with the Sketchup filter and menu title.
        /// </summary>
        public bool ExportSketchup()
        {
            Protection.CheckLicence();
            string filename;            
            if (!GetSaveFileName(ExportSketchupFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
                exportedOk = ExportSketchup(filename);
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["ExportSketchupMenuItem"]);
            return exportedOk;
        }

        /// <summary>
        /// Same flow as ExportAmadeus, with the IFC filter and menu title.
        /// </summary>
        public bool ExportIFC()
        {
            Protection.CheckLicence();
            string filename;
            if (!GetSaveFileName(ExportIFCFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
                exportedOk = ExportIFC(filename);
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["ExportIFCMenuItem"]);
            return exportedOk;
        }

        /// <summary>
        /// Same flow as ExportAmadeus, with the Collada filter and menu title.
        /// </summary>
        public bool ExportCollada()
        {
            Protection.CheckLicence();
            string filename;
            if (!GetSaveFileName(ExportColladaFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
                exportedOk = ExportCollada(filename);
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["ExportColladaMenuItem"]);
            return exportedOk;
        }

        /// <summary>
        /// Same flow as ExportAmadeus, with the 3DS filter and menu title.
        /// </summary>
        public bool Export3DS()
        {
            Protection.CheckLicence();
            string filename;
            if (!GetSaveFileName(Export3DSFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
                exportedOk = Export3DS(filename);
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["Export3DSMenuItem"]);
            return exportedOk;
        }

        /// <summary>
        /// The current phase panel gets a call before and after rendering. It is looked up again
        /// after the export, so the After call goes to whichever panel is current at that point.
        /// </summary>
        public bool ExportImage()
        {
            Protection.CheckLicence();
            string filename;
            if (!GetSaveFileName(ExportImageFilter, out filename))
                return false;
            bool exportedOk;
            using (new WaitCursor())
            {
                var currentPhase = CurrentPhasePanel;
                if (currentPhase != null)
                    currentPhase.BeforeImageExport();
                exportedOk = ExportImage(filename);
                currentPhase = CurrentPhasePanel;
                if (currentPhase != null)
                    currentPhase.AfterImageExport();
            }
            if (!exportedOk)
                ShowErrorMessage(FrameworkLocalization.Instance["Export failed"]);
            else
                ShowMessage(FrameworkLocalization.Instance["OperationSuccess"], FrameworkLocalization.Instance["ExportImageMenuItem"]);
            return exportedOk;
        }

        private RenviRenPhasePanel CurrentPhasePanel
        {
            // This returns null when no panel matches the current phase. A matching panel that is
            // not a RenviRenPhasePanel throws InvalidCastException.
            get { return (RenviRenPhasePanel)Accordion.Panels.FirstOrDefault(p => p.Phase == RootPhaseGroup.CurrentPhase); }
        }

        /// <summary>
        /// Runs after each command execute or undo in this order: the derived-class hook under a
        /// wait cursor, the counter, SaveNeeded and caption, the current phase panel, then outside
        /// CommandExecUnexec subscribers, so every later step sees the updated SaveNeeded.
        /// </summary>
        private void CommandStack_AfterExecution(CommandStack pCommandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
        {
            using (new WaitCursor())
            {
                OnCommandExecUnexec(trigger, commands);
            }
            // Only UndoSameAsNoEffect decrements; every other trigger counts as one more change.
            // Two executions followed by one such undo leave the counter at 1, so SaveNeeded stays
            // true.
            ChangeNumberOfCommands(trigger == CommandStack.StateChangeTrigger.UndoSameAsNoEffect);
            ChangeSaveNeededAndFormCaption();
            var phase = CurrentPhasePanel;
            if (phase != null)
                phase.OnCommandExecUnexec(trigger, commands);
            if (CommandExecUnexec != null)
                CommandExecUnexec(trigger, commands);
        }

        /// <summary>
        /// A stack reset sets the counter to zero but leaves SaveNeeded and the caption as they are
        /// until the next change or save.
        /// </summary>
        private void CommandStack_CommandStackStateChanged(CommandStack commandStack, CommandStack.StateChangeTrigger trigger, Command[] commands)
        {
            if (trigger == CommandStack.StateChangeTrigger.Reset)
                ResetNumberOfCommands();
        }

        /// <summary>
        /// The filter key is translated through FrameworkLocalization, the dialog is owned by
        /// MainForm and restores the working directory; filename is null on cancel.
        /// </summary>
        private bool GetSaveFileName(string filter, out string filename)
        {
            var sfd = new SaveFileDialog
            {
                AddExtension = true,
                Filter = FrameworkLocalization.Instance[filter],
                RestoreDirectory = true,
            };
            if (sfd.ShowDialog(MainForm) != DialogResult.OK)
            {
                filename = null;
                return false;
            }
            filename = sfd.FileName;
            return true;
        }

        /// <summary>
        /// Sets up an unsaved state: no file name, untitled caption and counter zero. SaveNeeded is
        /// not recomputed here.
        /// </summary>
        protected void ResetFileNameAndNumberOfCommands()
        {
            _savedFileName = null;
            ChangeFormCaption();
            ResetNumberOfCommands();
        }

        private void ChangeSaveFileNameAndFormCaption(string filename)
        {
            _savedFileName = filename;
            ChangeFormCaption(filename);
        }

        protected void ChangeFormCaption(string filename = null, string languageId = null)
        {
            FormCaption = string.Format("{0} - {1}", Caption, GetFileName(filename, languageId));
        }

        /// <summary>
        /// Null and empty file names both map to the Untitled entry; any other name is returned
        /// unchanged.
        /// </summary>
        private static string GetFileName(string filename = null, string languageId = null)
        {
            var cultureName = languageId ?? FrameworkLocalization.Instance.CurrentLanguage;
            if (string.IsNullOrEmpty(filename))
                return FrameworkLocalization.Instance.FullDictionary[cultureName]["Untitled"];
            return filename;
        }

        private static void ShowErrorMessage(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private static void ShowMessage(string message, string title)
        {
            System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.OK);
        }

        private void ResetNumberOfCommands()
        {
            _nrOfCommands = 0;
        }

        /// <summary>
        /// isFromUndo is true only for the UndoSameAsNoEffect trigger.
        /// </summary>
        private void ChangeNumberOfCommands(bool isFromUndo)
        {
            if (!isFromUndo)
                _nrOfCommands++;
            else
                _nrOfCommands--;
        }

        /// <summary>
        /// Compares the caption from before SaveNeeded is recomputed, so the '*' is added or
        /// removed only on a transition. For file a.x the caption becomes "&lt;Caption&gt; - a.x*"
        /// on the first change and returns to "&lt;Caption&gt; - a.x" when the counter is back at
        /// zero; an untitled structure shows the Untitled text with '*'.
        /// </summary>
        private void ChangeSaveNeededAndFormCaption()
        {
            var oldFormCaption = FormCaption;
            ChangeSaveNeeded();

            if (this.SaveNeeded && oldFormCaption.Last() != '*')
                ChangeFormCaption(GetFileName(_savedFileName) + '*');
            else if (!this.SaveNeeded && oldFormCaption.Last() == '*')
                ChangeFormCaption(_savedFileName);
        }

        private void ChangeSaveNeeded()
        {
            this.SaveNeeded = _nrOfCommands != 0;
        }

        public virtual void SetWarningStatusMessage(string message)
        {
            SetStatusMessage(message, Color.Yellow);
        }

        public virtual void SetStatusMessage(string message)
        {
            SetStatusMessage(message, SystemColors.Control);
        }

        public void ClearStatusMessage()
        {
            SetStatusMessage("");
        }

        /// <summary>
        /// Does nothing unless both a status bar and a label exist; the bar's background marks the
        /// kind of message, yellow for warnings and the default control color otherwise, and an
        /// empty message clears the text.
        /// </summary>
        private void SetStatusMessage(string message, Color color)
        {
            if (HasStatusBar && HasStatusLabel)
            {
                StatusBar.BackColor = color;
                StatusLabel.Text = message;
            }
        }
        #endregion

        /// <summary>
        /// Pairs an enum member name with its display text; ViewTypeDefaults uses it as a
        /// dictionary key, compared by the default struct equality over both fields.
        /// </summary>
        public struct ViewTypeNamePair
        {
            public string EnumName;
            public string DisplayName;

            public ViewTypeNamePair(string enumName, string displayName)
            {
                EnumName = enumName;
                DisplayName = displayName;
            }
        }
    }
}
