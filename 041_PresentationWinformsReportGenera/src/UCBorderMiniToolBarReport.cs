/*
 * Provides a toolbar row of border buttons for a TX Text Control editor and keeps it in step with
 * the editor's frame-line state in both directions. Button clicks are forwarded to the shared
 * event manager. The InputFormat change events flow back into handlers that set each matching
 * button's Checked flag. Init must run after construction and before use, because it stores the
 * text control and event manager that every handler dereferences, sets Index, translates the
 * tooltips and subscribes to the events.
 */
using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;
using Kernel.dotnet;
using TXTextControl;
using static Presentation.Winforms.ReportGenerator.UCMainMiniToolBarReport;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class UCBorderMiniToolBarReport : UserControl, IMiniToolBarRow
    {
        #region Variable
        /// <summary>
        /// Set only by Init; the InputFormat handlers read the current frame state from it.
        /// </summary>
        private MyTextControl _textControl = null;
        private ContextMenuReport _contextMenuReport = null;
        /// <summary>
        /// Receives every button click; stays null until Init runs.
        /// </summary>
        private MainForm.EventManager _eventManager;
        private FieldManager _fieldManager;
        #endregion
        #region Constructor
        /// <summary>
        /// WidthUC and HeightUC are get-only, so they keep the size the control has right after
        /// InitializeComponent and ignore any later resizing.
        /// </summary>
        public UCBorderMiniToolBarReport()
        {
            InitializeComponent();
            this.WidthUC = this.Width;
            this.HeightUC = this.Height;
        }
        #endregion
        #region Properties
        public int WidthUC { get; }
        public int HeightUC { get; }

        /// <summary>
        /// Init sets this to IndexRowRibbonBar.Border.
        /// </summary>
        public IndexRowRibbonBar Index { get; set; }
        public bool IsVisible { get; set; } = true;
        #endregion

        #region Method
        /// <summary>
        /// The parameterManager argument is stored as _fieldManager. Each call adds the eight
        /// handlers again, so after two calls each handler runs twice per event and writes the same
        /// value both times.
        /// </summary>
        public void Init(MyTextControl textControl, ContextMenuReport contextMenuReport, MainForm.EventManager eventManager, FieldManager parameterManager)
        {
            _textControl = textControl;
            _contextMenuReport = contextMenuReport;
            _eventManager = eventManager;
            _fieldManager = parameterManager;
            Index = IndexRowRibbonBar.Border;
            // Translate runs before the subscriptions, so tooltips are localized before any event
            // can reach the buttons.
            Translate();
            // Eight InputFormat events map one-to-one onto eight buttons. The No borders and
            // Inside borders buttons are not subscribed to any event, so this class never changes
            // their Checked state.
            _textControl.InputFormat.AllFrameLinesChanged += OnInputFormatAllFrameLinesChanged;
            _textControl.InputFormat.BottomFrameLineChanged += OnInputFormatBottomFrameLineChanged;
            _textControl.InputFormat.BoxFrameChanged += OnInputFormatBoxFrameChanged;
            _textControl.InputFormat.InnerHorizontalFrameLinesChanged += OnInputFormatInnerHorizontalFrameLinesChanged;
            _textControl.InputFormat.InnerVerticalFrameLinesChanged += OnInputFormatInnerVerticalFrameLinesChanged;
            _textControl.InputFormat.LeftFrameLineChanged += OnInputFormatLeftFrameLineChanged;
            _textControl.InputFormat.RightFrameLineChanged += OnInputFormatRightFrameLineChanged;
            _textControl.InputFormat.TopFrameLineChanged += OnInputFormatTopFrameLineChanged;
        }

        /// <summary>
        /// Does nothing for this row; both arguments are ignored.
        /// </summary>
        public void UpdateMinitoolBar(TextContextMenuEventArgs e, eDisplayMode currentView)
        { }
        #endregion

        #region Event
        /// <summary>
        /// Reads the value from InputFormat rather than from the event args, so the button reflects
        /// the editor's state at the moment the event fires.
        /// </summary>
        private void OnInputFormatTopFrameLineChanged(object sender, EventArgs e)
        {
            _BorderTopBorderButton.Checked = _textControl.InputFormat.TopFrameLine;
        }

        private void OnInputFormatRightFrameLineChanged(object sender, EventArgs e)
        {
            _BorderRightBorderButton.Checked = _textControl.InputFormat.RightFrameLine;

        }

        private void OnInputFormatLeftFrameLineChanged(object sender, EventArgs e)
        {
            _BorderLeftBorderButton.Checked = _textControl.InputFormat.LeftFrameLine;
        }

        private void OnInputFormatInnerVerticalFrameLinesChanged(object sender, EventArgs e)
        {
            _BorderInnerVerBorderButton.Checked = _textControl.InputFormat.InnerVerticalFrameLines;
        }

        private void OnInputFormatInnerHorizontalFrameLinesChanged(object sender, EventArgs e)
        {
            _BorderInnerHorBorderButton.Checked = _textControl.InputFormat.InnerHorizontalFrameLines;
        }

        /// <summary>
        /// BoxFrame drives the Outside borders button.
        /// </summary>
        private void OnInputFormatBoxFrameChanged(object sender, EventArgs e)
        {
            _BorderOutsideBorderButton.Checked = _textControl.InputFormat.BoxFrame;
        }

        private void OnInputFormatBottomFrameLineChanged(object sender, EventArgs e)
        {
            _BorderBottomBorderButton.Checked = _textControl.InputFormat.BottomFrameLine;
        }

        private void OnInputFormatAllFrameLinesChanged(object sender, EventArgs e)
        {
            _BorderAllBorderButton.Checked = _textControl.InputFormat.AllFrameLines;
        }

        /// <summary>
        /// Click handlers only forward to the event manager; in this class Checked changes only
        /// through the InputFormat handlers. If sender is not a ButtonItem, the `as` cast passes
        /// null.
        /// </summary>
        private void OnLeftBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnLeftBorderButtonClick(sender as ButtonItem);
        }

        private void OnTopBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnTopBorderButtonClick(sender as ButtonItem);
        }

        private void OnRightBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnRightBorderButtonClick(sender as ButtonItem);
        }

        private void OnBottomBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBottomBorderButtonClick(sender as ButtonItem);
        }

        /// <summary>
        /// Unlike the other click handlers, this one passes no button to the event manager.
        /// </summary>
        private void OnNoBordersButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnNoBordersButtonClick();
        }

        private void OnOutsideBordersButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnOutsideBordersButtonClick(sender as ButtonItem);
        }

        private void OnAllBordersButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnAllBordersButtonClick(sender as ButtonItem);
        }

        private void OnInsideBordersButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnInsideBordersButtonClick(sender as ButtonItem);
        }

        private void OnInsideHorizontalBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnInsideHorizontalBorderButtonClick(sender as ButtonItem);
        }

        private void OnInsideVerticalBorderButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnInsideVerticalBorderButtonClick(sender as ButtonItem);
        }
        #endregion

        #region Update language
        /// <summary>
        /// Each tooltip is replaced by the result of a numeric-key lookup in the REPORT_GEN
        /// section, with the designer text passed as the second argument. The keys do not follow
        /// button order; for example, Outside uses 152 and Inside uses 657.
        /// </summary>
        private void Translate()
        {
            var h = new HN_Localization("REPORT_GEN");
            _BorderLeftBorderButton.Tooltip = h.Translate(148, _BorderLeftBorderButton.Tooltip);
            _BorderTopBorderButton.Tooltip = h.Translate(149, _BorderTopBorderButton.Tooltip);
            _BorderRightBorderButton.Tooltip = h.Translate(150, _BorderRightBorderButton.Tooltip);
            _BorderBottomBorderButton.Tooltip = h.Translate(151, _BorderBottomBorderButton.Tooltip);
            _BorderAllBorderButton.Tooltip = h.Translate(153, _BorderAllBorderButton.Tooltip);
            _BorderNoBorderButton.Tooltip = h.Translate(156, _BorderNoBorderButton.Tooltip);
            _BorderInnerHorBorderButton.Tooltip = h.Translate(154, _BorderInnerHorBorderButton.Tooltip);
            _BorderInnerVerBorderButton.Tooltip = h.Translate(155, _BorderInnerVerBorderButton.Tooltip);
            _BorderInsideBorderButton.Tooltip = h.Translate(657, _BorderInsideBorderButton.Tooltip);
            _BorderOutsideBorderButton.Tooltip = h.Translate(152, _BorderOutsideBorderButton.Tooltip);

        }
        #endregion
    }
}
