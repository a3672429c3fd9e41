/*
 * Records what the text control currently has under the input position, and which report field
 * goes with it, so other code can read it from public properties. UpdateFieldsSelected rebuilds
 * this snapshot, so the properties only reflect the document as it was at the last call. Each text
 * control object is turned into its report field by looking up its ID and field type in the
 * control's Structure. The last table and text frame seen are kept between calls so a table or
 * frame being newly entered can be detected. When a table and a text frame are both found, only
 * one of them is kept.
 */
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace Presentation.Winforms.ReportGenerator
{
    public class FieldManager
    {
        /// <summary>
        /// The control every lookup in UpdateFieldsSelected reads from; it is set once by the
        /// constructor.
        /// </summary>
        private MyTextControl _textControl;
        /// <summary>
        /// The raw table from the previous update, kept even when TableSelected is cleared later in
        /// the same update, so that entering a table is judged from the control and not from the
        /// result after tables and frames are settled.
        /// </summary>
        private Table _reportedTable;
        /// <summary>
        /// The raw text frame from the previous update, kept for the same reason as _reportedTable.
        /// </summary>
        private TextFrame _reportedTextFrame;

        public TextField TextFieldSelected { get; private set; }
        public Image ImageFieldSelected { get; private set; }
        public BarcodeFrame BarcodeFrameSelected { get; private set; }
        public Table TableSelected { get; private set; }
        public TableCell CellSelected { get; private set; }
        public TableRow RowSelected { get; private set; }
        public TableColumn ColumnSelected { get; private set; }
        public IFormattedText TextPartSelected { get; private set; }
        public HeaderFooter HeaderFooterSelected { get; private set; }
        public HypertextLink HyperlinkSelected { get; private set; }
        public FrameBase FrameBaseSelected { get; private set; }
        public TextFrame TextFrameSelected { get; private set; }
        public TableField TableFieldSelected { get; private set; }
        public TextFrameField TextFrameFieldSelected { get; private set; }
        public ParameterField ParameterFieldSelected { get; private set; }
        /// <summary>
        /// True only on the update where a table or a text frame is found after the previous update
        /// found none of that kind; it stays true until the next update.
        /// </summary>
        public bool EnterInLoopables { get; private set; }
        public ScriptField ScriptFieldSelected { get; private set; }
        public TranslationField TranslationFieldSelected { get; private set; }


        public FieldManager(MyTextControl textcontrol)
        {
            _textControl = textcontrol;
        }

        /// <summary>
        /// Rebuilds every selection property in a fixed order: table, text frame, text part, text
        /// field, image, barcode, header/footer, hyperlink, frame, and finally settles a table and
        /// frame found together.
        /// </summary>
        public void UpdateFieldsSelected()
        {
            // These five are only set under some conditions below, so they are cleared first to
            // keep values from the previous update from surviving.
            TableFieldSelected = null;
            TextFrameFieldSelected = null;
            ParameterFieldSelected = null;
            ScriptFieldSelected = null;
            TranslationFieldSelected = null;
            
            Table table = _textControl.Tables.GetItem();
            // Must be computed before _reportedTable is overwritten. It is true only on the update
            // where a table becomes selected after none was.
            EnterInLoopables = _reportedTable == null && table !=null;
            _reportedTable = table;
            TableSelected = table;
            if(TableSelected != null)
            {
                CellSelected = TableSelected.Cells.GetItem();
                RowSelected = TableSelected.Rows.GetItem();
                ColumnSelected = TableSelected.Columns.GetItem();
                // Cell, row and column are read from the selected table and the table's report
                // field is found by the table ID; without a table they are set to null.
                TableFieldSelected = _textControl.Structure.GetFieldByID(TableSelected.ID, ReportField.eFieldType.TABLE) as TableField;
            }
            else
            {
                CellSelected = null;
                RowSelected = null;
                ColumnSelected = null;
            }

            TextFrame textFrame = _textControl.TextFrames.GetItem();
            // Keeps a true value from the table check. Example: the last update had a frame but no
            // table and this one finds a table, so the result is true even though the frame did
            // not change.
            if(!EnterInLoopables)
                EnterInLoopables = _reportedTextFrame == null && textFrame !=null;
            _reportedTextFrame = textFrame;
            TextFrameSelected = textFrame;
            TextPartSelected = _textControl.TextParts.GetItem();

            // A frame found directly wins; otherwise a text part that is a frame is used, but only
            // when no table is selected.
            if (TextFrameSelected != null)
                TextFrameFieldSelected = _textControl.Structure.GetFieldByID(TextFrameSelected.ID, ReportField.eFieldType.TEXT_FRAME) as TextFrameField;
            else if(TableSelected == null && TextPartSelected is TextFrame) // if the table and the text are both selected, the table has the selection, on the backend site only the table will be copied
                TextFrameFieldSelected = _textControl.Structure.GetFieldByID(((TextFrame)TextPartSelected).ID, ReportField.eFieldType.TEXT_FRAME) as TextFrameField;
            
            TextField textField = _textControl.TextFields.GetItem();
            TextFieldSelected = textField;
            if (TextFieldSelected != null)
            {
                // At most one of parameter, script or translation is set from the text field,
                // tested in that order. An image or barcode found later overwrites
                // ParameterFieldSelected or ScriptFieldSelected, so the later checks take
                // priority.
                if (ParameterField.IsParameter(TextFieldSelected.Name) != null)
                    ParameterFieldSelected = _textControl.Structure.GetFieldByID(TextFieldSelected.ID, ReportField.eFieldType.PARAMETER) as ParameterField;
                else if (ScriptField.IsScript(TextFieldSelected.Name) != null)
                    ScriptFieldSelected = _textControl.Structure.GetFieldByID(TextFieldSelected.ID, ReportField.eFieldType.SCRIPT) as ScriptField;
                else if (TranslationField.IsTranslation(TextFieldSelected.Name))
                    TranslationFieldSelected = _textControl.Structure.GetFieldByID(TextFieldSelected.ID, ReportField.eFieldType.TRANSLATION) as TranslationField;
            }

            Image image = _textControl.Images.GetItem();
            ImageFieldSelected = image;
            if (ImageFieldSelected != null)
            {
                // Images are only tested for parameter and script fields, not translations.
                if (ParameterField.IsParameter(ImageFieldSelected.Name) != null)
                    ParameterFieldSelected = _textControl.Structure.GetFieldByID(ImageFieldSelected.ID, ReportField.eFieldType.PARAMETER) as ParameterField;
                else if (ScriptField.IsScript(ImageFieldSelected.Name) != null)
                    ScriptFieldSelected = _textControl.Structure.GetFieldByID(ImageFieldSelected.ID, ReportField.eFieldType.SCRIPT) as ScriptField;
            }
            
            BarcodeFrame barcodeFrame = _textControl.Barcodes.GetItem();
            BarcodeFrameSelected = barcodeFrame;
            // A barcode is only mapped to a script field; any other name leaves
            // ScriptFieldSelected as it is.
            if (BarcodeFrameSelected != null && ScriptField.IsScript(BarcodeFrameSelected.Name) != null)
                ScriptFieldSelected = _textControl.Structure.GetFieldByID(BarcodeFrameSelected.ID, ReportField.eFieldType.SCRIPT) as ScriptField;

            // Null unless the text part at the input position is a header or footer.
            HeaderFooterSelected = TextPartSelected as HeaderFooter;

            HyperlinkSelected = _textControl.HypertextLinks.GetItem();
            FrameBaseSelected = _textControl.Frames.GetItem();

            // A table inside the selected frame keeps the table and drops the frame. A table
            // outside the frame drops the table with its cell, row, column and table field, and
            // keeps the frame.
            if (TableSelected != null && TextFrameSelected != null)
            {
                if (tableIsInTextFrame())
                    TextFrameSelected = null;
                else
                {
                    TableSelected = null;
                    CellSelected = null;
                    RowSelected = null;
                    ColumnSelected = null;
                    TableFieldSelected = null;
                }
            }
        }

        /// <summary>
        /// Compares table IDs against the frame's own tables. It needs both TextFrameSelected and
        /// TableSelected to be non-null, which the one caller ensures.
        /// </summary>
        private bool tableIsInTextFrame()
        {
            foreach (Table table in TextFrameSelected.Tables)
                if (table.ID == TableSelected.ID)
                    return true;

            return false;
        }
    }
}
