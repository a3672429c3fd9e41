/*
 * Runs a dialog that collects a width, a height and a row and column count, and draws a matching
 * grid of lines into a 3D scene as a live preview. The constructor attaches a feedback group to
 * the scene root. Hovering a cell of the 5 by 5 button grid bolds the block up to that cell,
 * writes the counts into the text boxes and redraws the preview through DrawPreview, and clicking
 * a cell presses OK. On an OK close the four parsed text box values are copied into the public
 * fields, and any close that is not cancelled detaches and empties the feedback group.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Kernel.dotnet.SceneGraph;
using GlmSharp;
using FwkEditor3D;
using Presentation.Winforms.Translation;
using Presentation.Winforms.GraphicPanel;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace FwkEditor3D.Forms
{
    public class CreateInfill : Form
    {   
        /// <summary>
        /// Added to a zero-based grid cell index to turn it into a division count, and used as the
        /// count when the hovered cell is at or before the first row and column.
        /// </summary>
        private const int defaultDivision = 1;
        private Scene mScene;
        /// <summary>
        /// Owned by this dialog: added to the scene root in the constructor, rebuilt by DrawPreview
        /// and removed in CreateInfill_FormClosing.
        /// </summary>
        private GraphElement feedbackGroup;
        
        /// <summary>
        /// Public results read after the dialog closes; FormClosing overwrites them from the text
        /// boxes only when the result is OK and all four values parse.
        /// </summary>
        public int Row;
        public int Column;
        public int DimensionHeight;
        public int DimensionWidth;
        /// <summary>
        /// Set only by the two-argument constructor; DrawPreview invalidates it, so preview drawing
        /// depends on it being set.
        /// </summary>
        private Panel_3D Panel;

        public CreateInfill(Scene scene)
        {
            this.Column = defaultDivision;
            this.Row = defaultDivision;
            this.DimensionWidth = 4000;
            this.DimensionHeight =4000;
            // The text boxes filled below are created here, so this call must come first.
            this.InitializeComponent();
            this.textBoxWidth.Text = DimensionWidth.ToString();
            this.textBoxHeight.Text = DimensionHeight.ToString();
            this.textBoxColumn.Text = Column.ToString();
            this.textBoxRow.Text = Row.ToString();
            H_Translate translation = new H_Translate("FRMW3D");
            this.Translate(translation);
            mScene = scene;
            feedbackGroup = new GraphElement();
            
            // Attaching the group now lets DrawPreview's lines show in the scene while the dialog
            // is open.
            mScene.Root.Children.Add(feedbackGroup);
        }
        
        public CreateInfill(Scene scene, Panel_3D panel)  : this(scene)
        {
            this.Panel = panel;
        }
        
        
        
        void DrawPreview()
        {
        	// The old preview is dropped before rebuilding, with the same Postrender-then-Clear
        	// pair used on closing.
        	feedbackGroup.Postrender();
        	feedbackGroup.Children.Clear();

            for(int i = 0 ; i <= Row ; i++)
            {
                // The step is DimensionHeight/Row in integer division, taken before multiplying:
                // height 4000 with 3 rows gives step 1333 and lines at 0, 1333, 2666 and 3999, so
                // Row+1 lines bound Row strips.
                vec3 p1 = new vec3(0, 0, DimensionHeight/Row*i );
                vec3 p2 = new vec3(DimensionWidth, 0, DimensionHeight/Row*i );
                feedbackGroup.Children.Add(new Line(p1,p2,new vec4(0,0,1,1)));
            }
            for(int i = 0 ; i <= Column ; i++)
            {
                // Same spacing rule along x with DimensionWidth and Column; each line spans the
                // full height at y = 0.
                vec3 p1 = new vec3(DimensionWidth/Column*i, 0, 0);
                vec3 p2 = new vec3(DimensionWidth/Column*i , 0, DimensionHeight);
                feedbackGroup.Children.Add(new Line(p1,p2,new vec4(0,0,1,1)));
            }
            mScene.Invalidate(feedbackGroup);
            this.Panel.Invalidate();
        }
        
        void btdiv_MouseEnter(object sender ,EventArgs e)
        {
            // The sender is a cell button, or the table itself when this runs for the table's
            // MouseLeave.
            var target = tableLayoutPanel1.GetCellPosition(sender as Control);
            for(int i=0; i<= tableLayoutPanel1.ColumnCount; i++)
            {
                for(int j=0; j<= tableLayoutPanel1.RowCount; j++)
                {
                    var panel = tableLayoutPanel1.GetControlFromPosition(i,j) as Button;
                    if(panel!=null)
                    {
                            // Bolds every button at or above and left of the hovered cell; the
                            // font change fires btdiv_FontChanged, which recolours the border.
                            // Hovering btdiv13 at cell (2,2) bolds a 3 by 3 block.
                            if(i<=target.Column && j<=target.Row)
                            {
                                panel.Font = new Font(panel.Font,FontStyle.Bold);
                            }
                            else
                            {
                                panel.Font = new Font(panel.Font,FontStyle.Regular);
                                
                            }
                    }
                }
            }
            
            // Both indices at or below zero give one division each; otherwise each count is the
            // index plus one, so cell column 0, row 2 gives 1 column and 3 rows.
            if(target.Column <= 0 && target.Row <= 0)
            {
                    this.textBoxColumn.Text = defaultDivision.ToString();
                    this.textBoxRow.Text = defaultDivision.ToString();
            }
            else
            {
                this.textBoxColumn.Text = (defaultDivision + target.Column).ToString();
                this.textBoxRow.Text = (defaultDivision + target.Row).ToString();
               
            }
                    
                    
            int value;
            // Width and height keep their previous values when the text does not parse; the counts
            // were just written from integers above, so Convert.ToInt32 reads them back.
            if(int.TryParse(textBoxWidth.Text, out value))
                DimensionWidth = value;
            if(int.TryParse(textBoxHeight.Text, out value))
                DimensionHeight = value;
            Column = System.Convert.ToInt32(textBoxColumn.Text) ;
            Row = System.Convert.ToInt32(textBoxRow.Text) ;

            DrawPreview();
        }
        
        void CreateInfill_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close validates; if any text box fails to parse, the close is cancelled
            // and the method returns before the feedback group is removed, so the preview stays in
            // the scene.
            if(this.DialogResult == DialogResult.OK)
            {
                int width, height, column, row;
                if(!int.TryParse(textBoxWidth.Text, out width) || !int.TryParse(textBoxHeight.Text, out height)
                   || !int.TryParse(textBoxColumn.Text, out column) || !int.TryParse(textBoxRow.Text, out row))
                {
                    e.Cancel = true;
                    return;
                }
                DimensionWidth = width;
                DimensionHeight = height;
                Column = column;
                Row = row;
            }
        	
            // Reached on Cancel, on any other result, or on a valid OK; detaches the preview from
            // the scene.
            feedbackGroup.Postrender();
        	feedbackGroup.Children.Clear();
        	
            mScene.Root.Children.Remove(feedbackGroup);
        }

        void btdiv_FontChanged(object sender, EventArgs e)
        {
            var btButton = sender as Button;
            // Bold marks a selected cell: its flat border turns OrangeRed, otherwise back to the
            // designer's Gray.
            if(btButton.Font.Bold)
            {
                btButton.FlatAppearance.BorderColor = Color.OrangeRed;
            }
            else
            {
                 btButton.FlatAppearance.BorderColor = Color.Gray;
            }
        }
        
        void btdiv_Click(object sender, EventArgs e)
        {
            // buttonOK carries DialogResult.OK, so this closes the form through the OK path of
            // CreateInfill_FormClosing, using the counts the last hover wrote.
            this.buttonOK.PerformClick();
        }
        
        /// <summary>
        /// Handles translation of GUI members
        /// </summary>
        /// <param name="aTranslation"></param>
        public void Translate(H_Translate aTranslation)
        {
            // Begin and End bracket the lookups; each control's designer placeholder text is
            // replaced by the entry for its number.
            aTranslation.Begin();
            Text = aTranslation.TranslateComponent(this, 313);
            this.groupBoxDimensions.Text = aTranslation.TranslateComponent(this.groupBoxDimensions, 314);
            this.labelHeight.Text = aTranslation.TranslateComponent(this.labelHeight, 315);
            this.labelWidth.Text = aTranslation.TranslateComponent(this.labelWidth, 316);
            this.groupBoxDivision.Text = aTranslation.TranslateComponent(this.groupBoxDivision, 317);
            this.labelRow.Text = aTranslation.TranslateComponent(this.labelRow, 318);
            this.labelColumn.Text = aTranslation.TranslateComponent(this.labelColumn, 319);
            this.buttonOK.Text = aTranslation.TranslateComponent(this.buttonOK, 253);
            this.buttonCancel.Text = aTranslation.TranslateComponent(this.buttonCancel, 254);
            aTranslation.End();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private IContainer components;
        private GroupBox groupBoxDimensions;
        private TextBox textBoxWidth;
        private TextBox textBoxHeight;
        private Label labelWidth;
        private Label labelHeight;
        private GroupBox groupBoxDivision;
        private TextBox textBoxColumn;
        private TextBox textBoxRow;
        private Label labelColumn;
        private Label labelRow;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// A fixed 5 by 5 grid: btdivN sits at column (N-1) mod 5, row (N-1) div 5, so btdiv13 is
        /// at (2,2).
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Button btdiv25;
        private Button btdiv24;
        private Button btdiv23;
        private Button btdiv22;
        private Button btdiv21;
        private Button btdiv20;
        private Button btdiv19;
        private Button btdiv18;
        private Button btdiv17;
        private Button btdiv16;
        private Button btdiv15;
        private Button btdiv14;
        private Button btdiv13;
        private Button btdiv12;
        private Button btdiv11;
        private Button btdiv10;
        private Button btdiv9;
        private Button btdiv8;
        private Button btdiv7;
        private Button btdiv6;
        private Button btdiv5;
        private Button btdiv4;
        private Button btdiv3;
        private Button btdiv2;
        private Button btdiv1;

        /// <summary>
        /// Each btdiv button is wired to btdiv_FontChanged, btdiv_Click and btdiv_MouseEnter, and
        /// the table's MouseLeave is also routed to btdiv_MouseEnter. buttonOK and buttonCancel
        /// carry the OK and Cancel dialog results and serve as the form's accept and cancel
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxDimensions = new System.Windows.Forms.GroupBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.groupBoxDivision = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btdiv25 = new System.Windows.Forms.Button();
            this.btdiv24 = new System.Windows.Forms.Button();
            this.btdiv23 = new System.Windows.Forms.Button();
            this.btdiv22 = new System.Windows.Forms.Button();
            this.btdiv21 = new System.Windows.Forms.Button();
            this.btdiv20 = new System.Windows.Forms.Button();
            this.btdiv19 = new System.Windows.Forms.Button();
            this.btdiv18 = new System.Windows.Forms.Button();
            this.btdiv17 = new System.Windows.Forms.Button();
            this.btdiv16 = new System.Windows.Forms.Button();
            this.btdiv15 = new System.Windows.Forms.Button();
            this.btdiv14 = new System.Windows.Forms.Button();
            this.btdiv13 = new System.Windows.Forms.Button();
            this.btdiv12 = new System.Windows.Forms.Button();
            this.btdiv11 = new System.Windows.Forms.Button();
            this.btdiv10 = new System.Windows.Forms.Button();
            this.btdiv9 = new System.Windows.Forms.Button();
            this.btdiv8 = new System.Windows.Forms.Button();
            this.btdiv7 = new System.Windows.Forms.Button();
            this.btdiv6 = new System.Windows.Forms.Button();
            this.btdiv5 = new System.Windows.Forms.Button();
            this.btdiv4 = new System.Windows.Forms.Button();
            this.btdiv3 = new System.Windows.Forms.Button();
            this.btdiv2 = new System.Windows.Forms.Button();
            this.btdiv1 = new System.Windows.Forms.Button();
            this.textBoxColumn = new System.Windows.Forms.TextBox();
            this.textBoxRow = new System.Windows.Forms.TextBox();
            this.labelColumn = new System.Windows.Forms.Label();
            this.labelRow = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxDimensions.SuspendLayout();
            this.groupBoxDivision.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDimensions
            // 
            this.groupBoxDimensions.Controls.Add(this.textBoxWidth);
            this.groupBoxDimensions.Controls.Add(this.textBoxHeight);
            this.groupBoxDimensions.Controls.Add(this.labelWidth);
            this.groupBoxDimensions.Controls.Add(this.labelHeight);
            this.groupBoxDimensions.Location = new System.Drawing.Point(6, 15);
            this.groupBoxDimensions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxDimensions.Name = "groupBoxDimensions";
            this.groupBoxDimensions.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxDimensions.Size = new System.Drawing.Size(208, 106);
            this.groupBoxDimensions.TabIndex = 0;
            this.groupBoxDimensions.TabStop = false;
            this.groupBoxDimensions.Text = "_Dimensions";
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Location = new System.Drawing.Point(95, 66);
            this.textBoxWidth.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(69, 22);
            this.textBoxWidth.TabIndex = 2;
            this.textBoxWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(95, 27);
            this.textBoxHeight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(69, 22);
            this.textBoxHeight.TabIndex = 1;
            this.textBoxHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(8, 70);
            this.labelWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(52, 17);
            this.labelWidth.TabIndex = 11;
            this.labelWidth.Text = "_Width";
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(8, 31);
            this.labelHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(57, 17);
            this.labelHeight.TabIndex = 10;
            this.labelHeight.Text = "_Height";
            // 
            // groupBoxDivision
            // 
            this.groupBoxDivision.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxDivision.Controls.Add(this.textBoxColumn);
            this.groupBoxDivision.Controls.Add(this.textBoxRow);
            this.groupBoxDivision.Controls.Add(this.labelColumn);
            this.groupBoxDivision.Controls.Add(this.labelRow);
            this.groupBoxDivision.Location = new System.Drawing.Point(6, 128);
            this.groupBoxDivision.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxDivision.Name = "groupBoxDivision";
            this.groupBoxDivision.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBoxDivision.Size = new System.Drawing.Size(208, 241);
            this.groupBoxDivision.TabIndex = 5;
            this.groupBoxDivision.TabStop = false;
            this.groupBoxDivision.Text = "_Division";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Controls.Add(this.btdiv25, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.btdiv24, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.btdiv23, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.btdiv22, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.btdiv21, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btdiv20, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.btdiv19, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.btdiv18, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.btdiv17, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btdiv16, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btdiv15, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.btdiv14, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.btdiv13, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btdiv12, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btdiv11, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btdiv10, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.btdiv9, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btdiv8, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btdiv7, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btdiv6, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btdiv5, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btdiv4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btdiv3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btdiv2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btdiv1, 0, 0);
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(25, 23);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(133, 123);
            this.tableLayoutPanel1.TabIndex = 19;
            this.tableLayoutPanel1.MouseLeave += new System.EventHandler(this.btdiv_MouseEnter);
            // 
            // btdiv25
            // 
            this.btdiv25.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv25.BackColor = System.Drawing.Color.Transparent;
            this.btdiv25.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv25.Location = new System.Drawing.Point(111, 102);
            this.btdiv25.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv25.Name = "btdiv25";
            this.btdiv25.Size = new System.Drawing.Size(21, 21);
            this.btdiv25.TabIndex = 44;
            this.btdiv25.Tag = "";
            this.btdiv25.UseVisualStyleBackColor = false;
            this.btdiv25.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv25.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv25.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv24
            // 
            this.btdiv24.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv24.BackColor = System.Drawing.Color.Transparent;
            this.btdiv24.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv24.Location = new System.Drawing.Point(84, 102);
            this.btdiv24.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv24.Name = "btdiv24";
            this.btdiv24.Size = new System.Drawing.Size(21, 21);
            this.btdiv24.TabIndex = 43;
            this.btdiv24.Tag = "";
            this.btdiv24.UseVisualStyleBackColor = false;
            this.btdiv24.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv24.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv24.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv23
            // 
            this.btdiv23.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv23.BackColor = System.Drawing.Color.Transparent;
            this.btdiv23.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv23.Location = new System.Drawing.Point(57, 102);
            this.btdiv23.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv23.Name = "btdiv23";
            this.btdiv23.Size = new System.Drawing.Size(21, 21);
            this.btdiv23.TabIndex = 42;
            this.btdiv23.Tag = "";
            this.btdiv23.UseVisualStyleBackColor = false;
            this.btdiv23.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv23.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv23.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv22
            // 
            this.btdiv22.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv22.BackColor = System.Drawing.Color.Transparent;
            this.btdiv22.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv22.Location = new System.Drawing.Point(30, 102);
            this.btdiv22.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv22.Name = "btdiv22";
            this.btdiv22.Size = new System.Drawing.Size(21, 21);
            this.btdiv22.TabIndex = 41;
            this.btdiv22.Tag = "";
            this.btdiv22.UseVisualStyleBackColor = false;
            this.btdiv22.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv22.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv22.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv21
            // 
            this.btdiv21.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv21.BackColor = System.Drawing.Color.Transparent;
            this.btdiv21.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv21.Location = new System.Drawing.Point(3, 102);
            this.btdiv21.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv21.Name = "btdiv21";
            this.btdiv21.Size = new System.Drawing.Size(21, 21);
            this.btdiv21.TabIndex = 40;
            this.btdiv21.Tag = "";
            this.btdiv21.UseVisualStyleBackColor = false;
            this.btdiv21.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv21.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv21.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv20
            // 
            this.btdiv20.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv20.BackColor = System.Drawing.Color.Transparent;
            this.btdiv20.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv20.Location = new System.Drawing.Point(111, 77);
            this.btdiv20.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv20.Name = "btdiv20";
            this.btdiv20.Size = new System.Drawing.Size(21, 21);
            this.btdiv20.TabIndex = 39;
            this.btdiv20.Tag = "";
            this.btdiv20.UseVisualStyleBackColor = false;
            this.btdiv20.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv20.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv20.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv19
            // 
            this.btdiv19.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv19.BackColor = System.Drawing.Color.Transparent;
            this.btdiv19.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv19.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv19.Location = new System.Drawing.Point(84, 77);
            this.btdiv19.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv19.Name = "btdiv19";
            this.btdiv19.Size = new System.Drawing.Size(21, 21);
            this.btdiv19.TabIndex = 38;
            this.btdiv19.Tag = "";
            this.btdiv19.UseVisualStyleBackColor = false;
            this.btdiv19.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv19.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv19.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv18
            // 
            this.btdiv18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv18.BackColor = System.Drawing.Color.Transparent;
            this.btdiv18.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv18.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv18.Location = new System.Drawing.Point(57, 77);
            this.btdiv18.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv18.Name = "btdiv18";
            this.btdiv18.Size = new System.Drawing.Size(21, 21);
            this.btdiv18.TabIndex = 27;
            this.btdiv18.Tag = "";
            this.btdiv18.UseVisualStyleBackColor = false;
            this.btdiv18.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv18.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv18.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv17
            // 
            this.btdiv17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv17.BackColor = System.Drawing.Color.Transparent;
            this.btdiv17.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv17.Location = new System.Drawing.Point(30, 77);
            this.btdiv17.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv17.Name = "btdiv17";
            this.btdiv17.Size = new System.Drawing.Size(21, 21);
            this.btdiv17.TabIndex = 36;
            this.btdiv17.Tag = "";
            this.btdiv17.UseVisualStyleBackColor = false;
            this.btdiv17.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv17.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv17.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv16
            // 
            this.btdiv16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv16.BackColor = System.Drawing.Color.Transparent;
            this.btdiv16.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv16.Location = new System.Drawing.Point(3, 77);
            this.btdiv16.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv16.Name = "btdiv16";
            this.btdiv16.Size = new System.Drawing.Size(21, 21);
            this.btdiv16.TabIndex = 35;
            this.btdiv16.Tag = "";
            this.btdiv16.UseVisualStyleBackColor = false;
            this.btdiv16.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv16.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv16.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv15
            // 
            this.btdiv15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv15.BackColor = System.Drawing.Color.Transparent;
            this.btdiv15.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv15.Location = new System.Drawing.Point(111, 52);
            this.btdiv15.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv15.Name = "btdiv15";
            this.btdiv15.Size = new System.Drawing.Size(21, 21);
            this.btdiv15.TabIndex = 34;
            this.btdiv15.Tag = "";
            this.btdiv15.UseVisualStyleBackColor = false;
            this.btdiv15.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv15.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv15.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv14
            // 
            this.btdiv14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv14.BackColor = System.Drawing.Color.Transparent;
            this.btdiv14.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv14.Location = new System.Drawing.Point(84, 52);
            this.btdiv14.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv14.Name = "btdiv14";
            this.btdiv14.Size = new System.Drawing.Size(21, 21);
            this.btdiv14.TabIndex = 33;
            this.btdiv14.Tag = "";
            this.btdiv14.UseVisualStyleBackColor = false;
            this.btdiv14.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv14.Click += new System.EventHandler(this.btdiv_Click);

            this.btdiv14.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv13
            // 
            this.btdiv13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv13.BackColor = System.Drawing.Color.Transparent;
            this.btdiv13.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv13.Location = new System.Drawing.Point(57, 52);
            this.btdiv13.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv13.Name = "btdiv13";
            this.btdiv13.Size = new System.Drawing.Size(21, 21);
            this.btdiv13.TabIndex = 32;
            this.btdiv13.Tag = "";
            this.btdiv13.UseVisualStyleBackColor = false;
            this.btdiv13.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv13.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv13.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv12
            // 
            this.btdiv12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv12.BackColor = System.Drawing.Color.Transparent;
            this.btdiv12.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv12.Location = new System.Drawing.Point(30, 52);
            this.btdiv12.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv12.Name = "btdiv12";
            this.btdiv12.Size = new System.Drawing.Size(21, 21);
            this.btdiv12.TabIndex = 31;
            this.btdiv12.Tag = "";
            this.btdiv12.UseVisualStyleBackColor = false;
            this.btdiv12.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv12.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv12.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv11
            // 
            this.btdiv11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv11.BackColor = System.Drawing.Color.Transparent;
            this.btdiv11.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv11.Location = new System.Drawing.Point(3, 52);
            this.btdiv11.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv11.Name = "btdiv11";
            this.btdiv11.Size = new System.Drawing.Size(21, 21);
            this.btdiv11.TabIndex = 30;
            this.btdiv11.Tag = "";
            this.btdiv11.UseVisualStyleBackColor = false;
            this.btdiv11.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv11.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv11.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv10
            // 
            this.btdiv10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv10.BackColor = System.Drawing.Color.Transparent;
            this.btdiv10.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv10.Location = new System.Drawing.Point(111, 27);
            this.btdiv10.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv10.Name = "btdiv10";
            this.btdiv10.Size = new System.Drawing.Size(21, 21);
            this.btdiv10.TabIndex = 29;
            this.btdiv10.Tag = "";
            this.btdiv10.UseVisualStyleBackColor = false;
            this.btdiv10.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv10.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv10.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);
            // 
            // btdiv9
            // 
            this.btdiv9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv9.BackColor = System.Drawing.Color.Transparent;
            this.btdiv9.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv9.Location = new System.Drawing.Point(84, 27);
            this.btdiv9.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv9.Name = "btdiv9";
            this.btdiv9.Size = new System.Drawing.Size(21, 21);
            this.btdiv9.TabIndex = 28;
            this.btdiv9.Tag = "";
            this.btdiv9.UseVisualStyleBackColor = false;
            this.btdiv9.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv9.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv9.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv8
            // 
            this.btdiv8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv8.BackColor = System.Drawing.Color.Transparent;
            this.btdiv8.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv8.Location = new System.Drawing.Point(57, 27);
            this.btdiv8.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv8.Name = "btdiv8";
            this.btdiv8.Size = new System.Drawing.Size(21, 21);
            this.btdiv8.TabIndex = 27;
            this.btdiv8.Tag = "";
            this.btdiv8.UseVisualStyleBackColor = false;
            this.btdiv8.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv8.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv8.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv7
            // 
            this.btdiv7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv7.BackColor = System.Drawing.Color.Transparent;
            this.btdiv7.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv7.Location = new System.Drawing.Point(30, 27);
            this.btdiv7.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv7.Name = "btdiv7";
            this.btdiv7.Size = new System.Drawing.Size(21, 21);
            this.btdiv7.TabIndex = 6;
            this.btdiv7.Tag = "";
            this.btdiv7.UseVisualStyleBackColor = false;
            this.btdiv7.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv7.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv7.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv6
            // 
            this.btdiv6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv6.BackColor = System.Drawing.Color.Transparent;
            this.btdiv6.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv6.Location = new System.Drawing.Point(3, 27);
            this.btdiv6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv6.Name = "btdiv6";
            this.btdiv6.Size = new System.Drawing.Size(21, 21);
            this.btdiv6.TabIndex = 25;
            this.btdiv6.Tag = "";
            this.btdiv6.UseVisualStyleBackColor = false;
            this.btdiv6.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv6.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv6.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv5
            // 
            this.btdiv5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv5.BackColor = System.Drawing.Color.Transparent;
            this.btdiv5.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv5.Location = new System.Drawing.Point(111, 2);
            this.btdiv5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv5.Name = "btdiv5";
            this.btdiv5.Size = new System.Drawing.Size(21, 21);
            this.btdiv5.TabIndex = 24;
            this.btdiv5.Tag = "";
            this.btdiv5.UseVisualStyleBackColor = false;
            this.btdiv5.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv5.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv5.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv4
            // 
            this.btdiv4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv4.BackColor = System.Drawing.Color.Transparent;
            this.btdiv4.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv4.Location = new System.Drawing.Point(84, 2);
            this.btdiv4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv4.Name = "btdiv4";
            this.btdiv4.Size = new System.Drawing.Size(21, 21);
            this.btdiv4.TabIndex = 23;
            this.btdiv4.Tag = "";
            this.btdiv4.UseVisualStyleBackColor = false;
            this.btdiv4.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv4.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv4.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv3
            // 
            this.btdiv3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv3.BackColor = System.Drawing.Color.Transparent;
            this.btdiv3.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv3.Location = new System.Drawing.Point(57, 2);
            this.btdiv3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv3.Name = "btdiv3";
            this.btdiv3.Size = new System.Drawing.Size(21, 21);
            this.btdiv3.TabIndex = 22;
            this.btdiv3.Tag = "";
            this.btdiv3.UseVisualStyleBackColor = false;
            this.btdiv3.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv3.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv3.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv2
            // 
            this.btdiv2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv2.BackColor = System.Drawing.Color.Transparent;
            this.btdiv2.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv2.Location = new System.Drawing.Point(30, 2);
            this.btdiv2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv2.Name = "btdiv2";
            this.btdiv2.Size = new System.Drawing.Size(21, 21);
            this.btdiv2.TabIndex = 21;
            this.btdiv2.Tag = "";
            this.btdiv2.UseVisualStyleBackColor = false;
            this.btdiv2.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv2.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv2.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // btdiv1
            // 
            this.btdiv1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btdiv1.BackColor = System.Drawing.Color.Transparent;
            this.btdiv1.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.btdiv1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btdiv1.Location = new System.Drawing.Point(3, 2);
            this.btdiv1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btdiv1.Name = "btdiv1";
            this.btdiv1.Size = new System.Drawing.Size(21, 21);
            this.btdiv1.TabIndex = 20;
            this.btdiv1.Tag = "";
            this.btdiv1.UseVisualStyleBackColor = false;
            this.btdiv1.FontChanged += new System.EventHandler(this.btdiv_FontChanged);
            this.btdiv1.Click += new System.EventHandler(this.btdiv_Click);
            this.btdiv1.MouseEnter += new System.EventHandler(this.btdiv_MouseEnter);

            // 
            // textBoxColumn
            // 
            this.textBoxColumn.Location = new System.Drawing.Point(95, 199);
            this.textBoxColumn.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxColumn.Name = "textBoxColumn";
            this.textBoxColumn.Size = new System.Drawing.Size(69, 22);
            this.textBoxColumn.TabIndex = 4;
            this.textBoxColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxRow
            // 
            this.textBoxRow.Location = new System.Drawing.Point(95, 160);
            this.textBoxRow.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBoxRow.Name = "textBoxRow";
            this.textBoxRow.Size = new System.Drawing.Size(69, 22);
            this.textBoxRow.TabIndex = 3;
            this.textBoxRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelColumn
            // 
            this.labelColumn.AutoSize = true;
            this.labelColumn.Location = new System.Drawing.Point(8, 203);
            this.labelColumn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(63, 17);
            this.labelColumn.TabIndex = 13;
            this.labelColumn.Text = "_Column";
            // 
            // labelRow
            // 
            this.labelRow.AutoSize = true;
            this.labelRow.Location = new System.Drawing.Point(8, 164);
            this.labelRow.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRow.Name = "labelRow";
            this.labelRow.Size = new System.Drawing.Size(43, 17);
            this.labelRow.TabIndex = 12;
            this.labelRow.Text = "_Row";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(6, 377);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(97, 32);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "_Ok";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(111, 377);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(103, 32);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "_Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // CreateInfill
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(220, 420);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxDivision);
            this.Controls.Add(this.groupBoxDimensions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "CreateInfill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "_CreateInfill";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateInfill_FormClosing);
            this.groupBoxDimensions.ResumeLayout(false);
            this.groupBoxDimensions.PerformLayout();
            this.groupBoxDivision.ResumeLayout(false);
            this.groupBoxDivision.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
