/*
 * Shows a preview window in which an SVG drawing is laid over a grid of printer pages, and sends
 * the result to a print spooler. The constructor wires the pieces in order: localization from an
 * XML document, a GDI rendering control over the shared 2D database, static page, canvas and SVG
 * managers, data bindings, the printer list, and saved settings. Edits to rows and columns, page
 * layout or printer feed the managers. The ActionType setter then dispatches ChangeDrawings, which
 * recalculates page counts, scale and grid origin and rebuilds the Grid and Drawing layers.
 * Printing copies the collected state into a PrintSpooler, and settings are saved on close and
 * restored at startup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
//---------------------------------
using GdiDrawingControl;
using Welnevan.Math.LinearAlgebra;
using PrintControl.Forms;
using Welnevan.PrintSpooler;
using PrintControl.Properties;
using VisualDrawing;
using VisualDrawing.Elements;
using PrintControl.DrawingElements;
using ConverterLibrary;
using VisualDrawing.Predefined.PrimitiveElements;
using Path = System.IO.Path;

namespace PrintControl
{
  internal class MainForm : Form
  {
    #region Enumerations
    // ############################################
    // Enum definitions
    // ############################################
    public enum ActionTypes
    {
      /// <summary>
      /// Nothing is the idle state: ActionType accepts a new action only while it holds Nothing,
      /// and returns to it after each redraw.
      /// </summary>
      Nothing,
      Landscape,
      PageSetting,
      PageLayout,
      DrawingScale,
      GridRowColumn,
      GridShift,
      SymbolScaleFactor
    }

    public enum IDs
    {
      IDOK = 1,       // Value returned from dialog box if OK button was clicked.
      // #######################
      IDCANCEL = 2    // Value returned from dialog box if CANCEL button was clicked.
    }
    #endregion

    #region Constants
    internal static bool mNeedOverlapping = true;
    internal static double mOverlapping = 10.0;
    #endregion

    #region Members
    // ##########################
    // Members
    // ##########################
    private static GdiDrawingControl.GdiUserControl mGdiControl;
    /// <summary>
    /// Supplies PrintController, OriginAtMargins and DocumentName to btnPrint_Click; the printing
    /// itself goes through printControl.
    /// </summary>
    private readonly PrintDocument mPrintDoc = new PrintDocument();
    private readonly PageSettings mPageSettings = new PageSettings();
    /// <summary>
    /// Differs from Nothing only while ChangeDrawings runs inside the ActionType setter.
    /// </summary>
    private MainForm.ActionTypes mActionType;
    /// <summary>
    /// True while RefreshNumUdGridCR or RefreshNumUdGridShift write the spin boxes, so the row and
    /// column handlers store the values without starting a redraw.
    /// </summary>
    private bool mRefreshFromDatabase;
    /// <summary>
    /// TryLocalize and ReadCustomerInfo query this document by XPath, so it is assigned before
    /// LocalizeStrings runs.
    /// </summary>
    private readonly XmlDocument mLocDocument;
    /// <summary>
    /// These fields are static, so every MainForm instance shares them and the most recently
    /// constructed form replaces them; the static properties below let other classes reach them
    /// without a form reference.
    /// </summary>
    private static Framework mFramework;
    internal static PageManager mPageManager;
    internal static CanvasManager mCanvasManager;
    public static SvgManager mSvgManager;
    internal static PrintControl.Forms.PageLayoutForm mPageLayoutForm; 
    /// <summary>
    /// Assigned once in the constructor before ReadCustomerInfo writes customer fields into it;
    /// btnPrint_Click fills in everything else just before each print.
    /// </summary>
    private readonly PrintSpooler printControl;
    
    /// <summary>
    /// Set by btnNext_Click and btnBack_Click and never cleared. Both buttons also carry
    /// DialogResult.OK, so these flags are what tells the two apart through Next and Back.
    /// </summary>
    private bool next = false;
    private bool back = false;
    #endregion
    #region Properties
    // ##########################
    // Properties
    // ##########################
    public static Framework Framework
    {
      get { 
        return mFramework; 
      }
    }

    internal static PageManager PageManager
    {
      get
      {
        return mPageManager;
      }
    }

    public static GdiUserControl GDIControl
    {
      get
      {
        return mGdiControl;
      }
    }

    internal static PageLayoutForm PageLayoutForm
    {
      get
      {
        return mPageLayoutForm;
      }
    }

    /// <summary>
    /// The setter acts only when the new value differs and the current action is Nothing. It stores
    /// the action, lets ChangeDrawings dispatch on it, then restores Nothing. Any assignment made
    /// while ChangeDrawings runs, such as one from a ValueChanged handler it triggers, is ignored,
    /// so redraws never nest. Assigning Nothing never has an effect.
    /// </summary>
    public ActionTypes ActionType
    {
      get { return mActionType; }
      set
      {
        if (mActionType != value && mActionType == ActionTypes.Nothing)
        {
          mActionType = value;
          ChangeDrawings();
          mActionType = ActionTypes.Nothing;
        }
      }
    }
    public bool Next
    {
      get { return next; }
    }

    public bool Back
    {
      get { return back; }
    }
    #endregion
    #region Constructor and Initializing
    // ##########################
    // Constructor
    // ##########################
    public MainForm(XmlDocument pDoc, string pSvg)
    {
      // ##########################
      InitializeComponent();

      // The order here matters. mLocDocument must exist before LocalizeStrings, the Framework
      // before the control that renders its Database2D, and mPageManager before InitPrinters,
      // because selecting a printer runs handlers that use PageManager. printControl must exist
      // before ReadCustomerInfo. LoadSettings comes last because it selects the saved printer and
      // writes to mSvgManager and the bound text boxes.
      mLocDocument = pDoc;
      LocalizeStrings();

      // ##########################
      mFramework = new Framework();

      // ##########################
      mGdiControl = new GdiUserControl(Framework.Database2D);
      this.Controls.Add(mGdiControl);

      // ##########################
      mGdiControl.BackgroundColor = Vect4.White;
      mGdiControl.FitInWindow();
      mGdiControl.GridSpacing = 2.0d;
      // The view starts at ten times the zoom that FitInWindow has just set.
      mGdiControl.Zoom = mGdiControl.Zoom * 10.0;
      mGdiControl.ShowGrid = false;
      mGdiControl.ShowOrigin = false;
      mGdiControl.CatchFocus = false;
      mGdiControl.DoubleClickFitEnabled = false;

      // ##########################
      // Wir arbeiten nur mit dem sichtbarem Layer
      // Clipping
      mFramework.Database2D.HideAllLayers();
      mFramework.Database2D.ShowLayers(mFramework.VisibleLayers());
      mGdiControl.Parent = pnlControl;
      mGdiControl.Dock = DockStyle.Fill;
      // ##########################
      mGdiControl.KeyUp += new KeyEventHandler(mGdiControl_KeyUp);

      mPageManager = new PageManager();
      mCanvasManager = new CanvasManager();

      // #################
      try
      {
        // An exception while building from pSvg is swallowed and leaves mSvgManager as it was:
        // null on the first MainForm, or the SvgManager of an earlier instance, since the field is
        // static.
        mSvgManager = new SvgManager(pSvg);
      }
      catch
      {
      }

      // #################
      InitDataBinding();
      // #################
      mPrintDoc.DefaultPageSettings = mPageSettings;
      // #################
      InitPrinters();
      // #################
      printControl = new PrintSpooler();
      // #################
      ReadCustomerInfo();
      // #################
      RefreshStatusLabel();
      //##################
      mPageLayoutForm = new PageLayoutForm(this);

      // Runs after LocalizeStrings, so TryLocalize already has mLocDocument for the NextEnabled
      // and BackEnabled entries.
      EnableOrDisableButtonsByLocalizationXml();

      LoadSettings();
    }

    /// <summary>
    /// Convert.ToBoolean accepts only "True" or "False" in any case and throws FormatException
    /// otherwise, for example on "1" or on the empty string TryLocalize returns when no entry
    /// exists. The catch enables a button only for "true" or "1" and never disables one, so a
    /// missing entry leaves the designer state: Next disabled, Back enabled. The locals named next
    /// and back shadow the fields, so Next and Back are unaffected.
    /// </summary>
    private void EnableOrDisableButtonsByLocalizationXml()
    {
      string strNextEnabled = TryLocalize("NextEnabled");
      string strBackEnabled = TryLocalize("BackEnabled");

      try
      {
        bool next = Convert.ToBoolean(strNextEnabled);
        btnNext.Enabled = next;

        bool back = Convert.ToBoolean(strBackEnabled);
        btnBack.Enabled = back;
      }
      catch (FormatException)
      {
        string test = strNextEnabled.ToLowerInvariant();
        if (test == "true" || test == "1")
        {
          btnNext.Enabled = true;
        }

        test = strBackEnabled.ToLowerInvariant();
        if (test == "true" || test == "1")
        {
          btnBack.Enabled = true;
        }
      }
    }

    #region Printer properties dialog box
    // #################################################
    // Printer properties dialog box
    // #################################################
    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    static extern IntPtr GlobalLock(IntPtr hMem);

    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    static extern bool GlobalUnlock(IntPtr hMem);

    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    static extern bool GlobalFree(IntPtr hMem);

    /// <summary>
    /// DocumentPropertiesW returns the size in bytes of the driver's DEVMODE when fMode is 0. With
    /// the prompt and buffer flags it shows the driver's settings dialog and returns IDOK or
    /// IDCANCEL.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("winspool.Drv",
       EntryPoint = "DocumentPropertiesW",
       SetLastError = true,
       ExactSpelling = true,
       CallingConvention =
       System.Runtime.InteropServices.CallingConvention.StdCall)]
    private static extern int DocumentProperties(
       IntPtr hwnd,
       IntPtr hPrinter,
       [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string pDeviceName,
       IntPtr pDevModeOutput,
       IntPtr pDevModeInput,
       int fMode);

    /// <summary>
    /// Used as fMode in the second DocumentProperties call, where 14 combines the standard
    /// output-buffer, input-buffer and prompt flags (2, 8 and 4). The dialog therefore opens from
    /// the input DEVMODE and writes the result to the output buffer.
    /// </summary>
    private static readonly int mDM_OUT_BUFFER = 14;
    // #################################################
    public void OpenPrinterPropertiesDialog(
       PrinterSettings printerSettings,
       IntPtr pHandle)
    {
      // GetHdevmode returns a new global handle holding a copy of the settings' DEVMODE; this
      // method locks it, passes it as input, and frees it at the end. The first DocumentProperties
      // call only asks for the buffer size. The second shows the dialog, and only when it returns
      // IDOK is the edited DEVMODE copied into the printer settings and their default page
      // settings; Cancel leaves printerSettings unchanged.
      IntPtr hDevMode = printerSettings.GetHdevmode();
      IntPtr pDevMode = GlobalLock(hDevMode);
      int nSizeNeeded = 0;

      // Ermitteln die nötige Bufferlänge.
      nSizeNeeded = DocumentProperties(pHandle, IntPtr.Zero,
         printerSettings.PrinterName, IntPtr.Zero, pDevMode, nSizeNeeded);

      IntPtr TempDevMode = System.Runtime.InteropServices.Marshal.AllocHGlobal(nSizeNeeded);
      // From here on nSizeNeeded carries the fMode argument, not a size.
      nSizeNeeded = mDM_OUT_BUFFER;

      if (DocumentProperties(pHandle, IntPtr.Zero,
          printerSettings.PrinterName, TempDevMode, pDevMode, nSizeNeeded) == Convert.ToInt32(IDs.IDOK))
      {
        // SetHdevmode copies the DEVMODE data, so TempDevMode can still be freed below.
        printerSettings.SetHdevmode(TempDevMode);
        printerSettings.DefaultPageSettings.SetHdevmode(TempDevMode);
      }

      // The handle is released on both the OK and the Cancel path.
      GlobalUnlock(hDevMode);
      GlobalFree(hDevMode);

      System.Runtime.InteropServices.Marshal.FreeHGlobal(TempDevMode);
    }
    #endregion
    // #################################################
    #region Zeichenmethoden

    public void ClearDatabase()
    {
      // Without a layer argument this empties every layer of the shared database, including the
      // Grid and Drawing layers that DrawGrid and DrawSvg rebuild.
      Framework.Database2D.RemoveAllElements();
    }
    #endregion

    /// <summary>
    /// Sets the spin boxes from outside without a redraw. The flag makes numUDRow_ValueChanged and
    /// numUDColumn_ValueChanged store the values in mCanvasManager but skip the GridRowColumn
    /// action. Values must lie in the designer range of 1 to 1000, or NumericUpDown throws.
    /// </summary>
    public void RefreshNumUdGridCR(int pRow, int pColumn)
    {
      mRefreshFromDatabase = true;

      numUDRow.Value = pRow;
      numUDColumn.Value = pColumn;

      mRefreshFromDatabase = false;
    }

    /// <summary>
    /// Uses the same guard for the shift boxes, whose handlers store the shift and re-evaluate
    /// btnCenter; their range is -10000 to 10000.
    /// </summary>
    public void RefreshNumUdGridShift(int pHorizontal, int pVertical)
    {
      mRefreshFromDatabase = true;

      numUDHorizontal.Value = pHorizontal;
      numUDVertical.Value = pVertical;

      mRefreshFromDatabase = false;
    }

    /// <summary>
    /// The CheckedChanged handlers of both buttons then update PageManager.Landscape and the status
    /// label.
    /// </summary>
    public void SetPageOrientationControls(bool pLandscape)
    {
      rbPortrait.Checked = !pLandscape;
      rbLandscape.Checked = pLandscape;
    }

    #region Events
    // #################################################
    // Events
    // #################################################
    private void btnPageLayout_Click(object sender, EventArgs e)
    {
      // A call with non-null sender and arguments shows the page layout dialog and stops unless it
      // closes with OK. A call with nulls skips the dialog and goes straight to the redraw.
      if (sender != null && e != null)
      {
        mPageLayoutForm.ShowDialog();
        if (mPageLayoutForm.DialogResult != DialogResult.OK)
        {
          return;
        }
      }

      // The redraw runs through the ActionType setter of the form that PrinterSpooler.Mainform
      // refers to, which starts the PageLayout case of ChangeDrawings; nothing happens while that
      // reference is null.
      if (PrinterSpooler.Mainform != null)
      {
        PrinterSpooler.Mainform.ActionType = ActionTypes.PageLayout;
      }
    }

    /// <summary>
    /// The first branch clones the current PageManager.PrinterSetting; the second, taken for a null
    /// sender or EventArgs.Empty, builds fresh settings on A4 paper. Both apply the current
    /// orientation and printer name and store the result, but the driver dialog appears only when
    /// sender and e are both non-null. A null call, as from cbPrinter_SelectedIndexChanged,
    /// therefore replaces the settings silently. An exception before the assignment is swallowed
    /// and leaves PageManager.PrinterSetting as it was.
    /// </summary>
    private void btnPrintPreferences_Click(object sender, EventArgs e)
    {
      if (sender != null && e != EventArgs.Empty)
      {
        PrinterSettings location_PrintPreferences = PageManager.PrinterSetting.Clone() as PrinterSettings;
        try
        {
          location_PrintPreferences.DefaultPageSettings.Landscape = PageManager.Landscape;
          location_PrintPreferences.PrinterName = cbPrinter.Text;

          if (sender != null && e != null)
          {
            OpenPrinterPropertiesDialog(location_PrintPreferences, this.Handle);
          }
          PageManager.PrinterSetting = location_PrintPreferences;
        }
        catch
        {
        }
      }
      else
      {
        PrinterSettings location_PrintPreferences = new PrinterSettings();
        try
        {
          // PaperSize takes hundredths of an inch, so 827 x 1169 means 8.27 x 11.69 inches.
          location_PrintPreferences.DefaultPageSettings.PaperSize = new PaperSize(@"A4", 827, 1169);
          location_PrintPreferences.DefaultPageSettings.Landscape = PageManager.Landscape;
          location_PrintPreferences.PrinterName = cbPrinter.Text;

          if (sender != null && e != null)
          {
            OpenPrinterPropertiesDialog(location_PrintPreferences, this.Handle);
          }
          PageManager.PrinterSetting = location_PrintPreferences;
        }
        catch
        {
        }
      }

      // Runs even after a swallowed exception, so the label shows the sizes PageManager currently
      // reports.
      RefreshStatusLabel();
    }

    /// <summary>
    /// An empty printer name disables the preferences button. Every selection change, including
    /// those made in InitPrinters and LoadSettings, resets PageManager.PrinterSetting through the
    /// null-argument path of btnPrintPreferences_Click.
    /// </summary>
    private void cbPrinter_SelectedIndexChanged(object sender, EventArgs e)
    {
      btnPrintPreferences.Enabled = !cbPrinter.Text.Equals(string.Empty);
      btnPrintPreferences_Click(null, null);
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
      next = true;
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
      back = true;
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
      // With nothing selected, the Grid layer is selected so that the spooler still receives a
      // selection.
      if (Framework.Database2D.SelectedCount == 0)
      {
        Framework.Database2D.SelectLayer(Framework.Get2DLayer(Layer2D.Grid), true);
      }
      printControl.Database2D = Framework.Database2D;
      printControl.PrintController = mPrintDoc.PrintController;
      // Margins takes hundredths of an inch. The layout margin is divided by 0.254 and rounded, so
      // a value of 10 gives 39.37 and then 39.
      int margin = Convert.ToInt32(PageManager.PageLayoutSetting.Margin / 0.254);
      PageManager.PageSetting.Margins = new Margins(margin, margin, margin, margin);
      printControl.PrinterSettings = PageManager.PrinterSetting;
      printControl.OriginAtMargins = mPrintDoc.OriginAtMargins;
      printControl.DefaultPageSettings = PageManager.PageSetting;
      // Assigned after DefaultPageSettings, so the orientation from the printer settings, which
      // the driver dialog may have changed, overrides that of PageSetting.
      printControl.DefaultPageSettings.Landscape = PageManager.PrinterSetting.DefaultPageSettings.Landscape;
      printControl.DocumentName = mPrintDoc.DocumentName;

      // Save parameters
      printControl.ColumnCount = mCanvasManager.ColumnCount;
      printControl.RowCount = mCanvasManager.RowCount;
      // Convert.ToInt32 rounds both products: 20 × 0.000254 × 1000 = 5.08 gives 5, and 79 ×
      // 0.000254 × 1000 = 20.066 gives 20.
      double factor = 0.000254;
      printControl.PageConnectionSize = Convert.ToInt32((20 * factor) * 1000);
      printControl.StampHeight = Convert.ToInt32((79 * factor) * 1000);
      printControl.DrawingLayerID = Framework.Get2DLayer(Layer2D.Drawing);
      SetPageLayoutInfo(printControl);
      printControl.VisibleLayers = Framework.VisibleLayers();
      printControl.HorizontalGridShift = mCanvasManager.HorizontalGridShift;
      printControl.VerticalGridShift = mCanvasManager.VerticalGridShift;
      // The percentage becomes a whole number under Convert.ToInt32's round-half-to-even rule, so
      // 100.5 gives 100 and 101.5 gives 102.
      printControl.SymbolAndScalePercent = Convert.ToInt32(dltbSymbolScalePercent.DoubleValue);

      printControl.Print();
    }
    
    private void mGdiControl_KeyUp(object sender, KeyEventArgs e)
    {
      // Home refits the whole drawing into the view.
      if (e.KeyCode == Keys.Home)
      {
        FitGrid();
      }
    }
    /// <summary>
    /// Copies each page layout option from the dialog form, which the constructor creates before
    /// any print can start.
    /// </summary>
    private void SetPageLayoutInfo(PrintSpooler printControl)
    {
      printControl.ShowOverlapping = mPageLayoutForm.ShowOverlapping;
      printControl.OverlapValue = mPageLayoutForm.OverlapValue;
      printControl.ShowPageConnection = mPageLayoutForm.ShowPageConnection;
      printControl.ShowCuttingSigns = mPageLayoutForm.ShowCuttingSigns;
      printControl.ShowFrame = mPageLayoutForm.ShowFrame;
      printControl.ShowDrawingOverview = mPageLayoutForm.ShowDrawingOverview;
      printControl.ShowProjectInfo = mPageLayoutForm.ShowProjectInfo;
      printControl.ShowProjectName = mPageLayoutForm.ShowProjectName;
      printControl.ShowDrawingNo = mPageLayoutForm.ShowDrawingNo;
      printControl.ShowClientInfo = mPageLayoutForm.ShowClientInfo;
      printControl.ShowDesigner = mPageLayoutForm.ShowDesigner;
    }

    /// <summary>
    /// The value always goes into mCanvasManager, but only user edits start a redraw. The
    /// GridRowColumn case then keeps these counts and derives the drawing scale from them, instead
    /// of deriving the counts from the drawing.
    /// </summary>
    private void numUDRow_ValueChanged(object sender, EventArgs e)
    {
      mCanvasManager.RowCount = (int)numUDRow.Value;

      if (!mRefreshFromDatabase)
      {
        this.ActionType = ActionTypes.GridRowColumn;
      }
    }

    /// <summary>
    /// Works like numUDRow_ValueChanged, for the column count.
    /// </summary>
    private void numUDColumn_ValueChanged(object sender, EventArgs e)
    {
      mCanvasManager.ColumnCount = (int)numUDColumn.Value;

      if (!mRefreshFromDatabase)
      {
        this.ActionType = ActionTypes.GridRowColumn;
      }
    }

    /// <summary>
    /// Switching orientation unchecks one button and checks the other, raising both handlers, which
    /// write the same Landscape value. Only the status label refreshes; the grid is not redrawn
    /// here.
    /// </summary>
    private void rbPortrait_CheckedChanged(object sender, EventArgs e)
    {
      PageManager.Landscape = !rbPortrait.Checked;
      RefreshStatusLabel();
    }

    private void rbLandscape_CheckedChanged(object sender, EventArgs e)
    {
      PageManager.Landscape = rbLandscape.Checked;
      RefreshStatusLabel();
    }

    /// <summary>
    /// Stores the shift without starting a redraw. The Center button is enabled while either shift
    /// is non-zero: horizontal 0 with vertical 20 enables it, and both 0 disables it.
    /// </summary>
    private void numUDHorizontal_ValueChanged(object sender, EventArgs e)
    {
      mCanvasManager.HorizontalGridShift = (int)numUDHorizontal.Value;

      btnCenter.Enabled = (mCanvasManager.HorizontalGridShift != 0 || mCanvasManager.VerticalGridShift != 0) ? true : false;
    }

    private void numUDVertical_ValueChanged(object sender, EventArgs e)
    {
      mCanvasManager.VerticalGridShift = (int)numUDVertical.Value;

      btnCenter.Enabled = (mCanvasManager.HorizontalGridShift != 0 || mCanvasManager.VerticalGridShift != 0) ? true : false;
    }

    private void btnCenter_Click(object sender, EventArgs e)
    {
      // ResetGridShift zeroes both spin boxes, whose handlers then disable this button again.
      ResetGridShift();
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Settings are saved on every close, whichever button closed the form.
      SaveSettings();
    }

    private void MainForm_Resize(object sender, EventArgs e)
    {
      FitGrid();
    }

    #endregion
    /// <summary>
    /// Lists each installed printer, then selects the system default by name. If the default is not
    /// in the list, IndexOf returns -1 and nothing is selected. A changed index raises
    /// cbPrinter_SelectedIndexChanged, which needs PageManager to exist.
    /// </summary>
    private void InitPrinters()
    {
      foreach (string printer_Name in PrinterSettings.InstalledPrinters)
      {
        this.cbPrinter.Items.Add(printer_Name.ToString());
      }

      PrinterSettings printer = new PrinterSettings();
      cbPrinter.SelectedIndex = cbPrinter.Items.IndexOf(printer.PrinterName);
      printer = null;
    }

    /// <summary>
    /// Looks for Settings.ini in the startup folder and returns the value of the first line whose
    /// key equals p_name, matched case-sensitively. Keys and values are separated by " = " or " :=
    /// ", so "printer = Office" yields "Office". A missing file or key yields the empty string.
    /// </summary>
    private string ReadSettingsIni(string p_name)
    {
      string returnString = string.Empty;

      if (System.IO.File.Exists(Path.Combine((Application.StartupPath).ToString(), "Settings.ini")))
      {
        StreamReader sr = File.OpenText(Path.Combine((Application.StartupPath).ToString(), "Settings.ini"));
        while (!sr.EndOfStream)
        {
          string temp = sr.ReadLine();
          string[] helpStrings = temp.Split(new string[] { @" = ", @" := " } , StringSplitOptions.None);
          if (helpStrings[0].Equals(p_name))
          {
            returnString = helpStrings[1];
            break;
          }
        }
        sr.Close();
      }
      return returnString;
    }

    /// <summary>
    /// Recreates Settings.ini with only the printer line, so any other keys in the file are lost;
    /// ReadSettingsIni("printer") reads it back.
    /// </summary>
    private void SaveSettingsIni(string pPrinterName)
    {
      StreamWriter sw = File.CreateText(Path.Combine((Application.StartupPath).ToString(), "Settings.ini"));
      sw.WriteLine(@"printer = " + pPrinterName);
      sw.Close();
    }

    /// <summary>
    /// Binds each text box's DoubleValue to a property of mSvgManager, so this must follow its
    /// construction.
    /// </summary>
    private void InitDataBinding()
    {
      BindHelper.Bind(dltbDrawingScale, "DoubleValue", mSvgManager, "Multiplier");
      BindHelper.Bind(dltbSymbolScalePercent, "DoubleValue", mSvgManager, "SymbolScaleFactor");
    }

    /// <summary>
    /// Adds fixed reference geometry to the Test layer: a 0.3-long ruler at y = -0.03 made of
    /// alternating red and black 0.1 segments with a text label, plus two 0.1-long axis lines from
    /// the origin along x and y.
    /// </summary>
    private void DrawTestObjects()
    {
      // #####################################################
      // Scale ruler for testing purpose
      Line line1 = new Line(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.MapLineResourceRed(Framework.Database2D),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          new Vect2(0.0d, -0.03d),
          new Vect2(0.1d, -0.03d),
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(line1);

      Line line2 = new Line(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.MapLineResourceBlack(Framework.Database2D),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          new Vect2(0.1d, -0.03d),
          new Vect2(0.2d, -0.03d),
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(line2);

      Line line3 = new Line(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.MapLineResourceRed(Framework.Database2D),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          new Vect2(0.2d, -0.03d),
          new Vect2(0.3d, -0.03d),
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(line3);

      PrintControl.DrawingElements.Text text = new PrintControl.DrawingElements.Text(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.GetTextResource(Framework.Database2D, Color.Black, @"Arial"),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          @"10 cm",
          new Vect2(0.03d, -0.03d),
          0.011d,
          0.0d,
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(text);

      // Paper Coordinate System
      Line line4 = new Line(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.MapLineResourceBlack(Framework.Database2D),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          new Vect2(0.0d, 0.0d),
          new Vect2(0.1d, 0.0d),
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(line4);

      Line line5 = new Line(
          Framework.Get2DLayer(Layer2D.Test),
          0,
          null,
          ResourceManager.MapLineResourceBlack(Framework.Database2D),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          new Vect2(0.0d, 0.0d),
          new Vect2(0.0d, 0.1d),
          Matrix3x3.Identity);
      Framework.Database2D.AddElement(line5);
    }

    /// <summary>
    /// Rebuilds the page grid as rowCount × columnCount Page elements of one drawing-area size
    /// each, starting at mCanvasManager.BeginPos. It then draws a square marker at the grid's
    /// centre.
    /// </summary>
    public void DrawGrid()
    {
      int j = 1;
      int rowCount = mCanvasManager.RowCount;
      int columnCount = mCanvasManager.ColumnCount;
      double XDrawingSize = mPageManager.XDrawingSize;
      double YDrawingSize = mPageManager.YDrawingSize;
      // The fraction reduces to half a page, so this is the centre of the first page. With
      // BeginPos.x 0, page width 0.2 and 3 columns, the page centres are 0.1, 0.3 and 0.5.
      double xPosStart = mCanvasManager.BeginPos.x + (XDrawingSize * columnCount) / (2 * columnCount);
      double yPosStart = mCanvasManager.BeginPos.y + (YDrawingSize * rowCount) / (2 * rowCount);

      // The old pages and overlap pages are removed first, so a redraw never adds a second copy.
      Framework.Database2D.RemoveAllElements(Framework.Get2DLayer(Layer2D.OverlapPage));
      Framework.Database2D.RemoveAllElements(Framework.Get2DLayer(Layer2D.Grid));

      for (int row = 1; row <= rowCount; row++)
      {
        for (int column = 1; column <= columnCount; column++)
        {
          // The last Page argument is |YDrawingSize·rowCount| / (4·(rowCount+1)); with a page
          // height of 0.28 and 2 rows that is 0.56 / 12 ≈ 0.047.
          Page page = new Page(
              mFramework.Get2DLayer(Layer2D.Grid),
              Framework.Get2DLayerDrawingPriority(Layer2D.Grid),
              null,
              ResourceManager.GridlineResource(Framework.Database2D),
              mGdiControl.Device,
              Framework.Database2D.Factory,
              new Vect2(xPosStart + XDrawingSize * (column - 1), yPosStart + YDrawingSize * (row - 1)),
              XDrawingSize,
              YDrawingSize,
              j.ToString(),
              (Math.Abs(YDrawingSize * rowCount) / (4 * (rowCount + 1)))
              );

          Framework.Database2D.AddElement(page);

          // Pages are numbered row by row: with 2 rows and 3 columns, the first row gets 1 to 3
          // and the second 4 to 6.
          ++j;
        }
      }

      // ==================================
      // printing grid center point
      Framework.Database2D.RemoveAllElements(Framework.Get2DLayer(Layer2D.TestGridCenter));
      // Five points close the square around the grid centre, the first repeated at the end, with a
      // half side of (XDrawingSize + YDrawingSize) / 12. With 3 columns of 0.2 starting at 0.1,
      // the centre x is 0.1 + 0.2 × 2 / 2 = 0.3.
      List<Vect2> testPointCenter = new List<Vect2>();
      Vect2 pMiddlePos = new Vect2(
                xPosStart + XDrawingSize * (columnCount - 1) / 2,
                yPosStart + YDrawingSize * (rowCount - 1) / 2);
      double testGridCenterPointLength = (XDrawingSize + YDrawingSize) / 12;

      testPointCenter.Add(new Vect2(pMiddlePos.x - testGridCenterPointLength,
          pMiddlePos.y - testGridCenterPointLength));

      testPointCenter.Add(new Vect2(pMiddlePos.x - testGridCenterPointLength,
          pMiddlePos.y + testGridCenterPointLength));

      testPointCenter.Add(new Vect2(pMiddlePos.x + testGridCenterPointLength,
          pMiddlePos.y + testGridCenterPointLength));

      testPointCenter.Add(new Vect2(pMiddlePos.x + testGridCenterPointLength,
          pMiddlePos.y - testGridCenterPointLength));

      testPointCenter.Add(new Vect2(pMiddlePos.x - testGridCenterPointLength,
          pMiddlePos.y - testGridCenterPointLength));

      Polygon testGridCenter = new Polygon(
          mFramework.Get2DLayer(Layer2D.TestGridCenter),
          Framework.Get2DLayerDrawingPriority(Layer2D.TestGridCenter),
          null,
          ResourceManager.GetPolygonResource(Framework.Database2D, Color.White, Color.DarkMagenta, @"0.001"),
          mGdiControl.Device,
          Framework.Database2D.Factory,
          testPointCenter,
          Matrix3x3.Identity);

      Framework.Database2D.AddElement(testGridCenter);

      // Every grid rebuild reinstalls the selection tool and updates the page size shown in the
      // status bar.
      SetGridSelectionTool();
      RefreshStatusLabel();
    }

    public void FitGrid()
    {
      // Does nothing until mGdiControl has been assigned.
      if (mGdiControl != null)
      {
        mGdiControl.FitInWindow();
      }
    }

    /// <summary>
    /// Runs the steps for the action stored by the ActionType setter.
    /// </summary>
    private void ChangeDrawings()
    {
      switch (mActionType)
      {
        // Keeps the user's row and column counts: the multiplier is derived from them before the
        // SVG is redrawn, and the grid is drawn afterwards.
        case ActionTypes.GridRowColumn:
          ResetGridShift();
          CalculateMultiplier();
          DrawSvg();
          DrawGrid();
          FitGrid();
          break;
        // Landscape, PageLayout, PageSetting, DrawingScale and SymbolScaleFactor all reset the
        // shift, fit the page counts to the SVG's bounding box, and redraw the grid and then the
        // SVG. DrawingScale alone skips the closing FitGrid.
        case ActionTypes.Landscape:
          ResetGridShift();
          CalculateGrid();
          DrawGrid();
          DrawSvg();
          FitGrid();
          break;
        case ActionTypes.PageLayout:
          ResetGridShift();
          CalculateGrid();
          DrawGrid();
          DrawSvg();
          FitGrid();
          break;
        case ActionTypes.PageSetting:
          ResetGridShift();
          CalculateGrid();
          DrawGrid();
          DrawSvg();
          FitGrid();
          break;
        case ActionTypes.DrawingScale:
          ResetGridShift();
          CalculateGrid();
          DrawGrid();
          DrawSvg();
          break;
        // Keeps the current shift, derives the counts and the start corner from the extent of the
        // Drawing layer, and redraws only the grid; the SVG stays in place.
        case ActionTypes.GridShift:
          CalculateExtendedGrid();
          CalculateCanvasBeginPos();
          DrawGrid();
          break;
        case ActionTypes.SymbolScaleFactor:
          ResetGridShift();
          CalculateGrid();
          DrawGrid();
          DrawSvg();
          FitGrid();
          break;
        case ActionTypes.Nothing:
          break;
      }
    }

    /// <summary>
    /// Each count is the number of whole pages needed to cover the bounding box: a width of 0.5 on
    /// pages 0.2 wide gives ceil(2.5) = 3 columns.
    /// </summary>
    private void CalculateGrid()
    {
      mCanvasManager.ColumnCount = Convert.ToInt32(Math.Ceiling(mSvgManager.BoundingBox.Width / mPageManager.XDrawingSize));
      mCanvasManager.RowCount = Convert.ToInt32(Math.Ceiling(mSvgManager.BoundingBox.Height / mPageManager.YDrawingSize));
    }

    private void CalculateMultiplier()
    {
      // The result is the smallest integer at least as large as the greater of OriginalWidth /
      // (page width × columns) and OriginalHeight / (page height × rows). For example, 2.0 / (0.2
      // × 2) = 5 and 1.0 / (0.28 × 1) ≈ 3.6 give 5.
      mSvgManager.Multiplier = (int)Math.Ceiling(1 / Math.Min(mPageManager.XDrawingSize * mCanvasManager.ColumnCount / mSvgManager.OriginalWidth,
          mPageManager.YDrawingSize * mCanvasManager.RowCount / mSvgManager.OriginalHeight));
    }

    /// <summary>
    /// Turns each shift into an offset within one page, since % keeps the sign of the shift. It
    /// then measures the span the pages must cover up to the drawing's maximum and rounds it up to
    /// whole pages. The four cases match those in CalculateCanvasBeginPos. When a positive offset
    /// is not below the drawing's minimum, or a negative one is within a page of it, one more page
    /// width is added to the span.
    /// </summary>
    private void CalculateExtendedGrid()
    {
      // Horizontaler Grid Shift
      double HorizontalShift = mCanvasManager.HorizontalGridShift / 1000 % mPageManager.XDrawingSize;
      // Vertikaler Grid Shift
      double VerticalShift = mCanvasManager.VerticalGridShift / 1000 % mPageManager.YDrawingSize;

      // Horizontale Grid-Anzahl
      double surplus_XGap = (HorizontalShift > 0)
              ?
              (HorizontalShift < Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.x)
                ? (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.x - HorizontalShift)
                : (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.x - HorizontalShift + PageManager.XDrawingSize)
              :
              ((Math.Abs(HorizontalShift) + Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.x) > PageManager.XDrawingSize)
                ? (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.x)
                : (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.x + Math.Abs(HorizontalShift));

      // Example with an offset of 0.05, a drawing extent of 0.1 to 0.5 on x, and pages 0.2 wide:
      // 0.05 < 0.1, so the span is 0.5 - 0.05 = 0.45 and ceil(2.25) gives 3 columns.
      mCanvasManager.ColumnCount = Convert.ToInt32(Math.Ceiling(surplus_XGap / mPageManager.XDrawingSize));

      // Vetikale Grid-Anzahl
      double surplus_YGap = (VerticalShift > 0)
              ?
              (VerticalShift < Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.y)
                ? (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.y - VerticalShift)
                : (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.y - VerticalShift + mPageManager.YDrawingSize)
              :
              ((Math.Abs(VerticalShift) + Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.y) > PageManager.YDrawingSize)
                ? (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.y)
                : (Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Max.y + Math.Abs(VerticalShift));

      mCanvasManager.RowCount = Convert.ToInt32(Math.Ceiling(surplus_YGap / mPageManager.YDrawingSize));
    }

    /// <summary>
    /// Places the grid's starting corner from the same offsets and extent tests as
    /// CalculateExtendedGrid. A positive offset below the drawing's minimum is used as is; a larger
    /// positive offset moves one page back. A negative offset whose size plus the minimum exceeds a
    /// page becomes page size minus that size; otherwise it is used as is. For example, -0.05 with
    /// a minimum of 0.18 and pages 0.2 wide gives 0.23 &gt; 0.2, so the start is 0.15.
    /// </summary>
    private void CalculateCanvasBeginPos()
    {
      // Horizontaler Grid Shift
      double HorizontalShift = mCanvasManager.HorizontalGridShift / 1000 % mPageManager.XDrawingSize;
      // Vertikaler Grid Shift
      double VerticalShift = mCanvasManager.VerticalGridShift / 1000 % mPageManager.YDrawingSize;

      double XBeginPos = (HorizontalShift > 0)
              ? (HorizontalShift < Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.x)
                ? HorizontalShift
                : (HorizontalShift - mPageManager.XDrawingSize)
              : ((Math.Abs(HorizontalShift) + Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.x) > PageManager.XDrawingSize)
                ? (mPageManager.XDrawingSize - Math.Abs(HorizontalShift))
                : HorizontalShift;

      double YBeginPos = (VerticalShift > 0)
              ? (VerticalShift < Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.y)
                ? VerticalShift
                : (VerticalShift - mPageManager.YDrawingSize)
              : ((Math.Abs(VerticalShift) + Framework.Database2D.GetExtent(Framework.Get2DLayer(Layer2D.Drawing)).Min.y) > PageManager.YDrawingSize)
                ? (mPageManager.YDrawingSize - Math.Abs(VerticalShift))
                : VerticalShift;

      // DrawGrid and CanvasCenter both treat BeginPos as the corner of the first page and add half
      // a page to reach its centre.
      mCanvasManager.BeginPos = new Vect2(XBeginPos, YBeginPos);
    }

    /// <summary>
    /// Setting the spin boxes to 0 runs their handlers, which clear the shift in mCanvasManager,
    /// when a value actually changes. With a zero offset the start corner becomes 0, or one page
    /// size on an axis where the drawn extent's minimum exceeds the page size.
    /// </summary>
    private void ResetGridShift()
    {
      numUDHorizontal.Value = 0;
      numUDVertical.Value = 0;

      CalculateCanvasBeginPos();
    }


    /// <summary>
    /// Clears the Drawing layer and redraws the SVG shifted by the offset from its centre to the
    /// grid's centre. For example, a grid centre of (0.3, 0.14) and an SVG centre of (0.1, 0.1)
    /// give an offset of (0.2, 0.04).
    /// </summary>
    private void DrawSvg()
    {
      Framework.Database2D.RemoveAllElements(mFramework.Get2DLayer(Layer2D.Drawing));

      Vect2 move = CanvasCenter();
      move.Add(-mSvgManager.Center);
      mSvgManager.DrawSvg(move);

      mGdiControl.FitInWindow();
    }

    /// <summary>
    /// Replaces every tool on the control with a single GridSelectionTool, then repaints.
    /// </summary>
    private void SetGridSelectionTool()
    {
      mGdiControl.ClearTools();
      mGdiControl.AddTool(new PrintControl.DrawingTools.GridSelectionTool(new VisualDrawingTool.ApplicationExecute(ExecuteAction)));

      mGdiControl.Refresh();
    }

    private void ExecuteAction(Welnevan.Commands.BatchCommand p_action)
    {
    }


    private void RefreshStatusLabel()
    {
      // The text looks like "PageSize: 190.00 x 277.00 mm", with the label localized and the sizes
      // taken from PageManager.
      string localize = TryLocalize(@"PageSize");
      tsStatusLabel.Text = localize + @": " + PageManager.XDrawingSizeInMM.ToString(@"0.00") + @" x " + PageManager.YDrawingSizeInMM.ToString(@"0.00") + @" mm";
    }
    #endregion

    #region Events
    // #################################################
    // Events
    // #################################################
    private void MainForm_Shown(object sender, EventArgs e)
    {
      // Lays out the first view once the form is visible: page counts from the SVG, then grid,
      // drawing and status label.
      CalculateGrid();
      DrawGrid();
      DrawSvg();
      RefreshStatusLabel();
    }

    #endregion
    /// <summary>
    /// Reduces to BeginPos plus half the grid's total size: 3 columns of 0.2 from 0 give 0.1 + 2 ×
    /// 0.2 / 2 = 0.3.
    /// </summary>
    private Vect2 CanvasCenter()
    {
      int rowCount = mCanvasManager.RowCount;
      int columnCount = mCanvasManager.ColumnCount;
      double XDrawingSize = mPageManager.XDrawingSize;
      double YDrawingSize = mPageManager.YDrawingSize;


      double xPosStart = mCanvasManager.BeginPos.x + (XDrawingSize * columnCount) / (2 * columnCount);
      double yPosStart = mCanvasManager.BeginPos.y + (YDrawingSize * rowCount) / (2 * rowCount);

      return new Vect2(xPosStart + (columnCount - 1) * XDrawingSize / 2, 
          yPosStart + (rowCount - 1) * YDrawingSize / 2);
    }
    #region Control initialisation
    /// <summary>
    /// Each key looks up a localized text; a control whose key yields nothing keeps its designer
    /// text.
    /// </summary>
    private void LocalizeStrings()
    {
      // Set control names.
      Localize(this, "PrinterSpooler");
      Localize(lbPrinter, "Printer");
      Localize(btnPrintPreferences, "PrintingPreferences");
      Localize(gbShift, "ShiftPaperGrid");
      Localize(btnCenter, "Center");
      Localize(gbOrientation, "PageOrientation");
      Localize(rbPortrait, "Portrait");
      Localize(rbLandscape, "Landscape");
      Localize(btnPageLayout, "PageLayout");
      Localize(lbHorizontalShift, "HorizontalShift");
      Localize(lbVerticalShift, "VerticalShift");
      Localize(gbDrawingSettings, "DrawingSettings");
      Localize(lbDrawingScale, "DrawingScale");
      Localize(lbPages, "Pages");
      Localize(lbSymbolAndTextScale, "Textscale");
      Localize(lbColours, "Colours"); 
      Localize(btnBack, "btnBack");
      Localize(btnNext, "btnNext");
      Localize(btnPrint, "btnPrint");
      Localize(btnCancel, "btnClose");
    }

    public void Localize(Control pControl, string pName)
    {
      string existingLocalization = pControl.Text;
      string newLocalization = TryLocalize(pName);
      // An empty result keeps the control's current text.
      pControl.Text = newLocalization.Equals(string.Empty) ? existingLocalization : newLocalization;
    }

    /// <summary>
    /// The localization XML is tried first, then the resource string for the current culture, and
    /// the empty string last. A missing data node raises NullReferenceException on the null result,
    /// as do a missing value attribute or a null document. A name that breaks the XPath, such as
    /// one with an apostrophe, makes it throw as well. Every such case is caught and the fallback
    /// is used.
    /// </summary>
    public string TryLocalize(string pName)
    {
      string ret = string.Empty;
      string backUpLoc = string.Empty;

      // Read default value.
      try
      {
        backUpLoc = CultureData.ResourceManager.GetString(pName, System.Globalization.CultureInfo.CurrentCulture);
      }
      catch
      {
        // No translation available.
      }

      // Try to localize string.
      try
      {
        ret = mLocDocument.SelectSingleNode(string.Format(
            @"Localization/data[@name='{0}']",
            pName)).Attributes[@"value"].Value;
      }
      catch
      {
        // No localization available, set default values.
        ret = (backUpLoc != null) ? backUpLoc : ret;
      }

      return ret;
    }

    /// <summary>
    /// Copies client info, project name and designer from the customer node into printControl. If
    /// an attribute is missing, the exception stops the copying, so only the fields assigned before
    /// it keep their new values.
    /// </summary>
    public void ReadCustomerInfo()
    {
      try
      {
        XmlNode node_Customer = mLocDocument.SelectSingleNode(@"Localization/customer");
        if (node_Customer != null)
        {
          printControl.ClientInfo = node_Customer.Attributes[@"clientinfo"].Value;
          printControl.ProjectName = node_Customer.Attributes[@"projectname"].Value;
          printControl.Designer = node_Customer.Attributes[@"designer"].Value;
        }
      }
      catch
      {
        // No customer node present, do nothing.
      }
    }

    /// <summary>
    /// Drawing and text scale are rounded to whole numbers, and Settings.Save persists all values
    /// for the next LoadSettings.
    /// </summary>
    private void SaveSettings()
    {
      Settings.Default.PrinterName = Convert.ToString(cbPrinter.SelectedItem);
      Settings.Default.Maximized = (WindowState == FormWindowState.Maximized);
      Settings.Default.Landscape = rbLandscape.Checked;
      Settings.Default.DrawingScale = Convert.ToInt32(dltbDrawingScale.DoubleValue);
      Settings.Default.TextScale = Convert.ToInt32(dltbSymbolScalePercent.DoubleValue);
      Settings.Default.PrinterSetting = new PrinterSettings();
      Settings.Default.PrinterSetting = PageManager.PrinterSetting;
      Settings.Default.WindowSize = this.Size;
      Settings.Default.Save();
    }

    private void LoadSettings()
    {
      if (Settings.Default == null)
      {
        return;
      }

      // Selecting the printer fires cbPrinter_SelectedIndexChanged, which replaces
      // PageManager.PrinterSetting with fresh A4 settings. The saved PrinterSetting is therefore
      // applied after this line, so that it wins.
      // A name that is no printer here (none saved yet) keeps the default printer, as .NET's
      // ComboBox does; Mono's would select no printer.
      if (cbPrinter.Items.Contains(Settings.Default.PrinterName))
        cbPrinter.SelectedItem = Settings.Default.PrinterName;
      // Each scale is written to the text box and copied into mSvgManager directly, so mSvgManager
      // must exist here.
      dltbDrawingScale.DoubleValue = Settings.Default.DrawingScale;
      mSvgManager.Multiplier = dltbDrawingScale.DoubleValue;
      dltbSymbolScalePercent.DoubleValue = Settings.Default.TextScale;
      mSvgManager.SymbolScaleFactor = dltbSymbolScalePercent.DoubleValue;

      if (PageManager != null)
      {
        if (Settings.Default.PrinterSetting != null)
        {
          PageManager.PrinterSetting = Settings.Default.PrinterSetting;
        }
        // Checking rbLandscape raises the CheckedChanged handlers of both radio buttons when the
        // state changes, and they write PageManager.Landscape again and refresh the label.
        PageManager.Landscape = Settings.Default.Landscape;
        rbLandscape.Checked = PageManager.Landscape;
      }

      try
      {
        // If reading the saved size throws NullReferenceException, the form keeps its designer
        // size.
        this.Size = Settings.Default.WindowSize;
      }
      catch (NullReferenceException)
      {
      }
      this.WindowState = (Settings.Default.Maximized)
          ? FormWindowState.Maximized
          : FormWindowState.Normal;
    } 
    #endregion 

    #region Windows Form Designer generated code
    // #################################################
    // Windows Form Designer generated code
    // #################################################
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer's components together with the form.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Designer
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.Panel pnlSettings;
    private System.Windows.Forms.Label lbPrinter;
    private System.Windows.Forms.GroupBox gbShift;
    private System.Windows.Forms.Button btnPrintPreferences;
    private System.Windows.Forms.ComboBox cbPrinter;
    private System.Windows.Forms.Label lbVerticalShift;
    private System.Windows.Forms.Label lbHorizontalShift;
    private System.Windows.Forms.Button btnPageLayout;
    private System.Windows.Forms.RadioButton rbLandscape;
    private System.Windows.Forms.RadioButton rbPortrait;
    private System.Windows.Forms.GroupBox gbDrawingSettings;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label lbDrawingScale;
    private System.Windows.Forms.Label lbPages;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.NumericUpDown numUDColumn;
    private System.Windows.Forms.NumericUpDown numUDRow;
    private System.Windows.Forms.Label lbSymbolAndTextScale;
    private System.Windows.Forms.Label lbColours;
    private System.Windows.Forms.ComboBox cbColours;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnPrint;
    private System.Windows.Forms.Panel pnlControl;
    private System.Windows.Forms.Panel panelButtons;
    private DelayedLimitedTextBox dltbDrawingScale;
    private DelayedLimitedTextBox dltbSymbolScalePercent;
    private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
    private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel2;
    private System.Windows.Forms.Button btnCenter;
    private System.Windows.Forms.NumericUpDown numUDVertical;
    private System.Windows.Forms.NumericUpDown numUDHorizontal;
    private System.Windows.Forms.GroupBox gbOrientation;
    /// <summary>
    /// Read-only and disabled, holding "1", it sits left of label4 ":" and dltbDrawingScale, so the
    /// row reads as a ratio such as 1 : 30.
    /// </summary>
    private TextBox textBox1;
    private Button btnNext;
    private Button btnBack;
    
    /// <summary>
    /// Fixes limits the code relies on: rows and columns from 1 to 1000, shifts from -10000 to
    /// 10000 in steps of 10, Next initially disabled, Back and Next returning OK, Cancel returning
    /// Cancel. The scale text boxes start at "30" and "100".
    /// </summary>
    private void InitializeComponent()
    {
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.tsStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
      this.pnlSettings = new System.Windows.Forms.Panel();
      this.gbOrientation = new System.Windows.Forms.GroupBox();
      this.rbLandscape = new System.Windows.Forms.RadioButton();
      this.rbPortrait = new System.Windows.Forms.RadioButton();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.btnBack = new System.Windows.Forms.Button();
      this.btnNext = new System.Windows.Forms.Button();
      this.btnPrint = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbDrawingSettings = new System.Windows.Forms.GroupBox();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.dltbSymbolScalePercent = new DelayedLimitedTextBox();
      this.dltbDrawingScale = new DelayedLimitedTextBox();
      this.lbColours = new System.Windows.Forms.Label();
      this.cbColours = new System.Windows.Forms.ComboBox();
      this.label10 = new System.Windows.Forms.Label();
      this.lbSymbolAndTextScale = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.numUDColumn = new System.Windows.Forms.NumericUpDown();
      this.numUDRow = new System.Windows.Forms.NumericUpDown();
      this.lbPages = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.lbDrawingScale = new System.Windows.Forms.Label();
      this.btnPageLayout = new System.Windows.Forms.Button();
      this.gbShift = new System.Windows.Forms.GroupBox();
      this.btnCenter = new System.Windows.Forms.Button();
      this.numUDVertical = new System.Windows.Forms.NumericUpDown();
      this.numUDHorizontal = new System.Windows.Forms.NumericUpDown();
      this.lbVerticalShift = new System.Windows.Forms.Label();
      this.lbHorizontalShift = new System.Windows.Forms.Label();
      this.btnPrintPreferences = new System.Windows.Forms.Button();
      this.cbPrinter = new System.Windows.Forms.ComboBox();
      this.lbPrinter = new System.Windows.Forms.Label();
      this.pnlControl = new System.Windows.Forms.Panel();
      this.statusStrip1.SuspendLayout();
      this.pnlSettings.SuspendLayout();
      this.gbOrientation.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.gbDrawingSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUDColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUDRow)).BeginInit();
      this.gbShift.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUDVertical)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUDHorizontal)).BeginInit();
      this.SuspendLayout();
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabel,
            this.tsStatusLabel2});
      this.statusStrip1.Location = new System.Drawing.Point(0, 549);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(792, 22);
      this.statusStrip1.TabIndex = 0;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // tsStatusLabel
      // 
      this.tsStatusLabel.Name = "tsStatusLabel";
      this.tsStatusLabel.Size = new System.Drawing.Size(0, 17);
      // 
      // tsStatusLabel2
      // 
      this.tsStatusLabel2.Name = "tsStatusLabel2";
      this.tsStatusLabel2.Size = new System.Drawing.Size(0, 17);
      // 
      // pnlSettings
      // 
      this.pnlSettings.Controls.Add(this.gbOrientation);
      this.pnlSettings.Controls.Add(this.panelButtons);
      this.pnlSettings.Controls.Add(this.gbDrawingSettings);
      this.pnlSettings.Controls.Add(this.btnPageLayout);
      this.pnlSettings.Controls.Add(this.gbShift);
      this.pnlSettings.Controls.Add(this.btnPrintPreferences);
      this.pnlSettings.Controls.Add(this.cbPrinter);
      this.pnlSettings.Controls.Add(this.lbPrinter);
      this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Right;
      this.pnlSettings.Location = new System.Drawing.Point(592, 0);
      this.pnlSettings.Name = "pnlSettings";
      this.pnlSettings.Size = new System.Drawing.Size(200, 549);
      this.pnlSettings.TabIndex = 1;
      // 
      // gbOrientation
      // 
      this.gbOrientation.Controls.Add(this.rbLandscape);
      this.gbOrientation.Controls.Add(this.rbPortrait);
      this.gbOrientation.Location = new System.Drawing.Point(12, 87);
      this.gbOrientation.Name = "gbOrientation";
      this.gbOrientation.Size = new System.Drawing.Size(176, 68);
      this.gbOrientation.TabIndex = 11;
      this.gbOrientation.TabStop = false;
      this.gbOrientation.Text = "Orientation";
      // 
      // rbLandscape
      // 
      this.rbLandscape.AutoSize = true;
      this.rbLandscape.Location = new System.Drawing.Point(12, 43);
      this.rbLandscape.Name = "rbLandscape";
      this.rbLandscape.Size = new System.Drawing.Size(78, 17);
      this.rbLandscape.TabIndex = 5;
      this.rbLandscape.Text = "Landscape";
      this.rbLandscape.UseVisualStyleBackColor = true;
      this.rbLandscape.CheckedChanged += new System.EventHandler(this.rbLandscape_CheckedChanged);
      // 
      // rbPortrait
      // 
      this.rbPortrait.AutoSize = true;
      this.rbPortrait.Checked = true;
      this.rbPortrait.Location = new System.Drawing.Point(12, 20);
      this.rbPortrait.Name = "rbPortrait";
      this.rbPortrait.Size = new System.Drawing.Size(58, 17);
      this.rbPortrait.TabIndex = 4;
      this.rbPortrait.TabStop = true;
      this.rbPortrait.Text = "Portrait";
      this.rbPortrait.UseVisualStyleBackColor = true;
      this.rbPortrait.CheckedChanged += new System.EventHandler(this.rbPortrait_CheckedChanged);
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.btnBack);
      this.panelButtons.Controls.Add(this.btnNext);
      this.panelButtons.Controls.Add(this.btnPrint);
      this.panelButtons.Controls.Add(this.btnCancel);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(0, 426);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(200, 123);
      this.panelButtons.TabIndex = 10;
      // 
      // btnBack
      // 
      this.btnBack.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnBack.Location = new System.Drawing.Point(103, 9);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(85, 23);
      this.btnBack.TabIndex = 11;
      this.btnBack.Text = "Back";
      this.btnBack.UseVisualStyleBackColor = true;
      this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      // 
      // btnNext
      // 
      this.btnNext.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnNext.Enabled = false;
      this.btnNext.Location = new System.Drawing.Point(103, 36);
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new System.Drawing.Size(85, 23);
      this.btnNext.TabIndex = 10;
      this.btnNext.Text = "Next";
      this.btnNext.UseVisualStyleBackColor = true;
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.Location = new System.Drawing.Point(103, 63);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.Size = new System.Drawing.Size(85, 23);
      this.btnPrint.TabIndex = 8;
      this.btnPrint.Text = "Print";
      this.btnPrint.UseVisualStyleBackColor = true;
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(103, 90);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(85, 23);
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // gbDrawingSettings
      // 
      this.gbDrawingSettings.Controls.Add(this.textBox1);
      this.gbDrawingSettings.Controls.Add(this.dltbSymbolScalePercent);
      this.gbDrawingSettings.Controls.Add(this.dltbDrawingScale);
      this.gbDrawingSettings.Controls.Add(this.lbColours);
      this.gbDrawingSettings.Controls.Add(this.cbColours);
      this.gbDrawingSettings.Controls.Add(this.label10);
      this.gbDrawingSettings.Controls.Add(this.lbSymbolAndTextScale);
      this.gbDrawingSettings.Controls.Add(this.label8);
      this.gbDrawingSettings.Controls.Add(this.numUDColumn);
      this.gbDrawingSettings.Controls.Add(this.numUDRow);
      this.gbDrawingSettings.Controls.Add(this.lbPages);
      this.gbDrawingSettings.Controls.Add(this.label4);
      this.gbDrawingSettings.Controls.Add(this.lbDrawingScale);
      this.gbDrawingSettings.ForeColor = System.Drawing.Color.Black;
      this.gbDrawingSettings.Location = new System.Drawing.Point(12, 300);
      this.gbDrawingSettings.Name = "gbDrawingSettings";
      this.gbDrawingSettings.Padding = new System.Windows.Forms.Padding(0);
      this.gbDrawingSettings.Size = new System.Drawing.Size(176, 120);
      this.gbDrawingSettings.TabIndex = 7;
      this.gbDrawingSettings.TabStop = false;
      this.gbDrawingSettings.Text = "Drawing Settings";
      // 
      // textBox1
      // 
      this.textBox1.Enabled = false;
      this.textBox1.Location = new System.Drawing.Point(87, 26);
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      this.textBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.textBox1.Size = new System.Drawing.Size(33, 20);
      this.textBox1.TabIndex = 0;
      this.textBox1.TabStop = false;
      this.textBox1.Text = "1";
      // 
      // dltbSymbolScalePercent
      // 
      this.dltbSymbolScalePercent.DefaultValue = 0D;
      this.dltbSymbolScalePercent.DoubleValue = 0D;
      this.dltbSymbolScalePercent.IntValue = 0;
      this.dltbSymbolScalePercent.Location = new System.Drawing.Point(87, 86);
      this.dltbSymbolScalePercent.MaxValue = 1.7976931348623157E+308D;
      this.dltbSymbolScalePercent.MinValue = 0D;
      this.dltbSymbolScalePercent.Name = "dltbSymbolScalePercent";
      this.dltbSymbolScalePercent.OnlyInteger = false;
      this.dltbSymbolScalePercent.Size = new System.Drawing.Size(33, 20);
      this.dltbSymbolScalePercent.TabIndex = 15;
      this.dltbSymbolScalePercent.Text = "100";
      this.dltbSymbolScalePercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.dltbSymbolScalePercent.Timeout = 1000;
      // 
      // dltbDrawingScale
      // 
      this.dltbDrawingScale.DefaultValue = 0D;
      this.dltbDrawingScale.DoubleValue = 0D;
      this.dltbDrawingScale.IntValue = 0;
      this.dltbDrawingScale.Location = new System.Drawing.Point(135, 26);
      this.dltbDrawingScale.MaxValue = 1.7976931348623157E+308D;
      this.dltbDrawingScale.MinValue = 0D;
      this.dltbDrawingScale.Name = "dltbDrawingScale";
      this.dltbDrawingScale.OnlyInteger = false;
      this.dltbDrawingScale.Size = new System.Drawing.Size(33, 20);
      this.dltbDrawingScale.TabIndex = 14;
      this.dltbDrawingScale.Text = "30";
      this.dltbDrawingScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.dltbDrawingScale.Timeout = 1000;
      // 
      // lbColours
      // 
      this.lbColours.AutoSize = true;
      this.lbColours.Location = new System.Drawing.Point(3, 162);
      this.lbColours.Name = "lbColours";
      this.lbColours.Size = new System.Drawing.Size(45, 13);
      this.lbColours.TabIndex = 13;
      this.lbColours.Text = "Colours:";
      this.lbColours.Visible = false;
      // 
      // cbColours
      // 
      this.cbColours.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbColours.FormattingEnabled = true;
      this.cbColours.Location = new System.Drawing.Point(17, 184);
      this.cbColours.Name = "cbColours";
      this.cbColours.Size = new System.Drawing.Size(147, 21);
      this.cbColours.TabIndex = 12;
      this.cbColours.Visible = false;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(122, 89);
      this.label10.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(15, 13);
      this.label10.TabIndex = 11;
      this.label10.Text = "%";
      // 
      // lbSymbolAndTextScale
      // 
      this.lbSymbolAndTextScale.AutoSize = true;
      this.lbSymbolAndTextScale.Location = new System.Drawing.Point(8, 89);
      this.lbSymbolAndTextScale.Name = "lbSymbolAndTextScale";
      this.lbSymbolAndTextScale.Size = new System.Drawing.Size(59, 13);
      this.lbSymbolAndTextScale.TabIndex = 10;
      this.lbSymbolAndTextScale.Text = "Text scale:";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(122, 58);
      this.label8.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(12, 13);
      this.label8.TabIndex = 8;
      this.label8.Text = "x";
      // 
      // numUDColumn
      // 
      this.numUDColumn.Location = new System.Drawing.Point(135, 56);
      this.numUDColumn.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.numUDColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numUDColumn.Name = "numUDColumn";
      this.numUDColumn.Size = new System.Drawing.Size(33, 20);
      this.numUDColumn.TabIndex = 6;
      this.numUDColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numUDColumn.ValueChanged += new System.EventHandler(this.numUDColumn_ValueChanged);
      // 
      // numUDRow
      // 
      this.numUDRow.Location = new System.Drawing.Point(87, 56);
      this.numUDRow.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.numUDRow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numUDRow.Name = "numUDRow";
      this.numUDRow.Size = new System.Drawing.Size(33, 20);
      this.numUDRow.TabIndex = 5;
      this.numUDRow.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numUDRow.ValueChanged += new System.EventHandler(this.numUDRow_ValueChanged);
      // 
      // lbPages
      // 
      this.lbPages.AutoSize = true;
      this.lbPages.Location = new System.Drawing.Point(8, 59);
      this.lbPages.Name = "lbPages";
      this.lbPages.Size = new System.Drawing.Size(37, 13);
      this.lbPages.TabIndex = 4;
      this.lbPages.Text = "Pages";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(122, 29);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(10, 13);
      this.label4.TabIndex = 3;
      this.label4.Text = ":";
      // 
      // lbDrawingScale
      // 
      this.lbDrawingScale.AutoSize = true;
      this.lbDrawingScale.Location = new System.Drawing.Point(8, 29);
      this.lbDrawingScale.Name = "lbDrawingScale";
      this.lbDrawingScale.Size = new System.Drawing.Size(74, 13);
      this.lbDrawingScale.TabIndex = 2;
      this.lbDrawingScale.Text = "Drawing scale";
      // 
      // btnPageLayout
      // 
      this.btnPageLayout.Location = new System.Drawing.Point(12, 271);
      this.btnPageLayout.Name = "btnPageLayout";
      this.btnPageLayout.Size = new System.Drawing.Size(176, 23);
      this.btnPageLayout.TabIndex = 6;
      this.btnPageLayout.Text = "Page Layout...";
      this.btnPageLayout.UseVisualStyleBackColor = true;
      this.btnPageLayout.Click += new System.EventHandler(this.btnPageLayout_Click);
      // 
      // gbShift
      // 
      this.gbShift.Controls.Add(this.btnCenter);
      this.gbShift.Controls.Add(this.numUDVertical);
      this.gbShift.Controls.Add(this.numUDHorizontal);
      this.gbShift.Controls.Add(this.lbVerticalShift);
      this.gbShift.Controls.Add(this.lbHorizontalShift);
      this.gbShift.ForeColor = System.Drawing.Color.Black;
      this.gbShift.Location = new System.Drawing.Point(12, 161);
      this.gbShift.Name = "gbShift";
      this.gbShift.Padding = new System.Windows.Forms.Padding(0);
      this.gbShift.Size = new System.Drawing.Size(176, 104);
      this.gbShift.TabIndex = 3;
      this.gbShift.TabStop = false;
      this.gbShift.Text = "Shift Paper Grid";
      // 
      // btnCenter
      // 
      this.btnCenter.Enabled = false;
      this.btnCenter.Location = new System.Drawing.Point(104, 68);
      this.btnCenter.Name = "btnCenter";
      this.btnCenter.Size = new System.Drawing.Size(64, 23);
      this.btnCenter.TabIndex = 19;
      this.btnCenter.Text = "Center";
      this.btnCenter.UseVisualStyleBackColor = true;
      this.btnCenter.Click += new System.EventHandler(this.btnCenter_Click);
      // 
      // numUDVertical
      // 
      this.numUDVertical.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numUDVertical.Location = new System.Drawing.Point(104, 42);
      this.numUDVertical.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.numUDVertical.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
      this.numUDVertical.Name = "numUDVertical";
      this.numUDVertical.Size = new System.Drawing.Size(64, 20);
      this.numUDVertical.TabIndex = 18;
      this.numUDVertical.ValueChanged += new System.EventHandler(this.numUDVertical_ValueChanged);
      // 
      // numUDHorizontal
      // 
      this.numUDHorizontal.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numUDHorizontal.Location = new System.Drawing.Point(104, 19);
      this.numUDHorizontal.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
      this.numUDHorizontal.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
      this.numUDHorizontal.Name = "numUDHorizontal";
      this.numUDHorizontal.Size = new System.Drawing.Size(64, 20);
      this.numUDHorizontal.TabIndex = 11;
      this.numUDHorizontal.ValueChanged += new System.EventHandler(this.numUDHorizontal_ValueChanged);
      // 
      // lbVerticalShift
      // 
      this.lbVerticalShift.AutoSize = true;
      this.lbVerticalShift.Location = new System.Drawing.Point(9, 44);
      this.lbVerticalShift.Name = "lbVerticalShift";
      this.lbVerticalShift.Size = new System.Drawing.Size(45, 13);
      this.lbVerticalShift.TabIndex = 3;
      this.lbVerticalShift.Text = "Vertical:";
      // 
      // lbHorizontalShift
      // 
      this.lbHorizontalShift.AutoSize = true;
      this.lbHorizontalShift.Location = new System.Drawing.Point(9, 21);
      this.lbHorizontalShift.Name = "lbHorizontalShift";
      this.lbHorizontalShift.Size = new System.Drawing.Size(57, 13);
      this.lbHorizontalShift.TabIndex = 2;
      this.lbHorizontalShift.Text = "Horizontal:";
      // 
      // btnPrintPreferences
      // 
      this.btnPrintPreferences.Location = new System.Drawing.Point(12, 57);
      this.btnPrintPreferences.Name = "btnPrintPreferences";
      this.btnPrintPreferences.Size = new System.Drawing.Size(176, 23);
      this.btnPrintPreferences.TabIndex = 2;
      this.btnPrintPreferences.Text = "Printing Preferences...";
      this.btnPrintPreferences.UseVisualStyleBackColor = true;
      this.btnPrintPreferences.Click += new System.EventHandler(this.btnPrintPreferences_Click);
      // 
      // cbPrinter
      // 
      this.cbPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPrinter.FormattingEnabled = true;
      this.cbPrinter.Location = new System.Drawing.Point(12, 28);
      this.cbPrinter.Name = "cbPrinter";
      this.cbPrinter.Size = new System.Drawing.Size(176, 21);
      this.cbPrinter.TabIndex = 1;
      this.cbPrinter.SelectedIndexChanged += new System.EventHandler(this.cbPrinter_SelectedIndexChanged);
      // 
      // lbPrinter
      // 
      this.lbPrinter.AutoSize = true;
      this.lbPrinter.Location = new System.Drawing.Point(9, 10);
      this.lbPrinter.Name = "lbPrinter";
      this.lbPrinter.Size = new System.Drawing.Size(37, 13);
      this.lbPrinter.TabIndex = 0;
      this.lbPrinter.Text = "Printer";
      // 
      // pnlControl
      // 
      this.pnlControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pnlControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlControl.Location = new System.Drawing.Point(0, 0);
      this.pnlControl.Name = "pnlControl";
      this.pnlControl.Size = new System.Drawing.Size(592, 549);
      this.pnlControl.TabIndex = 2;
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(792, 571);
      this.Controls.Add(this.pnlControl);
      this.Controls.Add(this.pnlSettings);
      this.Controls.Add(this.statusStrip1);
      this.MinimumSize = new System.Drawing.Size(800, 600);
      this.Name = "MainForm";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Printer Spooler";
      this.Shown += new System.EventHandler(this.MainForm_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
      this.Resize += new System.EventHandler(this.MainForm_Resize);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.pnlSettings.ResumeLayout(false);
      this.pnlSettings.PerformLayout();
      this.gbOrientation.ResumeLayout(false);
      this.gbOrientation.PerformLayout();
      this.panelButtons.ResumeLayout(false);
      this.gbDrawingSettings.ResumeLayout(false);
      this.gbDrawingSettings.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUDColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUDRow)).EndInit();
      this.gbShift.ResumeLayout(false);
      this.gbShift.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUDVertical)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUDHorizontal)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    } 
    #endregion
    #endregion
  }
}
