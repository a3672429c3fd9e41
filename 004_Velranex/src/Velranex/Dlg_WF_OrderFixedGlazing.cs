/*
 * Shows one fixed-glazing order line in a modal dialog where the quantity to order is the only
 * editable value; every other text box is created disabled. The values come from
 * m_pOrderFixedGlazing: UpdCtrls copies its quantity, price and painted-face strings into the
 * boxes, while UpdCtrlsWithGeomShapeType and UpdCtrlsWithType turn values read from its Item
 * through Module1 into translated labels and icons. Editing TXT_QuantToOrder writes the new
 * quantity back through Module1 and then refreshes the displayed figures with UpdCtrls(0).
 * Disposal always ends in DestroyUnmanaged, whether it comes from Dispose or from the finalizer.
 */
namespace Velranex
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.ExceptionServices;
  using System.Windows.Forms;

  public partial class Dlg_WF_OrderFixedGlazing : Form
  {
    /// <summary>
    /// Order line whose string properties fill the text boxes and whose Item is handed to the
    /// Module1 functions.
    /// </summary>
    private HN_OrderFixedGlazing m_pOrderFixedGlazing;
    private HN_OrderArticleList m_pOrderArticleList;
    private int m_bIsOrderAlreadyProcessed;
    private unsafe H_OrderFixedGlazing* m_pOriginalArticleCopy;
    private HN_Manager m_Manager;

    /// <summary>
    /// Components are disposed before DestroyUnmanaged is called.
    /// </summary>
    private void DestroyManaged()
    {
      Container container = this.components;
      if (container != null)
      {
        container.Dispose();
      }
      this.DestroyUnmanaged();
    }

    /// <summary>
    /// Passing 0 leaves TXT_QuantToOrder untouched. The TextChanged handler uses this, because
    /// rewriting that box from inside its own handler would replace the text being typed and could
    /// raise the event again.
    /// </summary>
    private void UpdCtrls(int a_bUpdQuantToOrder)
    {
      this.TXT_QuantCalc.Text = this.m_pOrderFixedGlazing.QuantCalc;
      if (a_bUpdQuantToOrder != 0)
      {
        this.TXT_QuantToOrder.Text = this.m_pOrderFixedGlazing.QuantToOrder;
      }
      // The icon next to the quantity box shows only while the order line reports its quantity to
      // order as modified.
      bool visible = this.m_pOrderFixedGlazing.IsModifiedQuantToOrder != 0;
      this.PB_MODIF_QUANT_TO_ORDER.Visible = visible;
      this.TXT_PricePerUnit.Text = this.m_pOrderFixedGlazing.PricePerUnit;
      this.TXT_PriceTotal.Text = this.m_pOrderFixedGlazing.PriceTotal;
      this.TXT_PriceTotalDiscount.Text = this.m_pOrderFixedGlazing.PriceTotalDiscount;
      this.TXT_PaintedFace.Text = this.m_pOrderFixedGlazing.PaintedFaces;
    }

    /// <summary>
    /// A known shape gets a translated name, and an unknown shape gets an empty name and no icon.
    /// Irregular shapes get a name but no icon. A shape type outside these five cases hides the
    /// icon and keeps whatever name was shown before.
    /// </summary>
    private unsafe void UpdCtrlsWithGeomShapeType()
    {
      HN_Translation translation = new HN_Translation("WF_ORDGLAZ");
      GEOM_SHAPE_TYPE_T shapeType = global::Module1.ozc(this.m_pOrderFixedGlazing.Item);
      if (shapeType != GEOM_SHAPE_TYPE_T.GEOM_SHAPE_TYPE_UNKNOWN)
      {
        if (shapeType != GEOM_SHAPE_TYPE_T.GEOM_SHAPE_TYPE_IRREGULAR)
        {
          if (shapeType != GEOM_SHAPE_TYPE_T.GEOM_SHAPE_TYPE_RECTANGLE)
          {
            if (shapeType != GEOM_SHAPE_TYPE_T.GEOM_SHAPE_TYPE_TRIANGLE)
            {
              if (shapeType == GEOM_SHAPE_TYPE_T.GEOM_SHAPE_TYPE_TRAPEZE)
              {
                this.TXT_GeomShapeType.Text = translation.TransStatic(12, "__Trapeze");
                // For a trapeze, icon 66 is used when ozb is above oza, for example 120 against
                // 80. Icon 67 is used otherwise, and that includes equal values.
                if (global::Module1.ozb(this.m_pOrderFixedGlazing.Item) > global::Module1.oza(this.m_pOrderFixedGlazing.Item))
                {
                  this.PB_GEOM_FORM.Image = this.m_Manager.IconList22x20[66];
                }
                else
                {
                  this.PB_GEOM_FORM.Image = this.m_Manager.IconList22x20[67];
                }
                this.PB_GEOM_FORM.Visible = true;
              }
              else
              {
                this.PB_GEOM_FORM.Visible = false;
              }
            }
            else
            {
              this.TXT_GeomShapeType.Text = translation.TransStatic(11, "__Triangle");
              // The triangle follows the same rule with icons 64 and 65.
              if (global::Module1.ozb(this.m_pOrderFixedGlazing.Item) > global::Module1.oza(this.m_pOrderFixedGlazing.Item))
              {
                this.PB_GEOM_FORM.Image = this.m_Manager.IconList22x20[64];
              }
              else
              {
                this.PB_GEOM_FORM.Image = this.m_Manager.IconList22x20[65];
              }
              this.PB_GEOM_FORM.Visible = true;
            }
          }
          else
          {
            this.TXT_GeomShapeType.Text = translation.TransStatic(10, "__Rectangle");
            this.PB_GEOM_FORM.Image = this.m_Manager.IconList22x20[63];
            this.PB_GEOM_FORM.Visible = true;
          }
        }
        else
        {
          this.TXT_GeomShapeType.Text = translation.TransStatic(13, "__Irregular");
          this.PB_GEOM_FORM.Visible = false;
        }
      }
      else
      {
        this.TXT_GeomShapeType.Text = "";
        this.PB_GEOM_FORM.Visible = false;
      }
      if (translation != null)
      {
        translation.Dispose();
      }
    }

    /// <summary>
    /// Standard glazing uses translation entry 5 and lettering glazing uses entry 4, each with the
    /// label's text as the second argument. Any other type leaves TXT_Type as it was.
    /// </summary>
    private unsafe void UpdCtrlsWithType()
    {
      HN_Translation translation = new HN_Translation("WF_ORDGLAZ");
      FixedGlazingType glazingType = global::Module1.oee(this.m_pOrderFixedGlazing.Item);
      if (glazingType != FixedGlazingType.FixedGlazingStandard)
      {
        if (glazingType == FixedGlazingType.FixedGlazingLettering)
        {
          this.TXT_Type.Text = translation.TransStatic(4, this.LBL_Type.Text);
        }
      }
      else
      {
        this.TXT_Type.Text = translation.TransStatic(5, this.LBL_Type.Text);
      }
      if (translation != null)
      {
        translation.Dispose();
      }
    }

    /// <summary>
    /// If the typed value equals what oyx reports for the item, nothing happens. Otherwise the
    /// modified flag is set only when the value also differs from oyw. For example, with oyw at 10,
    /// typing 12 sets the flag and shows the icon, and typing 10 again clears both.
    /// </summary>
    private unsafe void TXT_QuantToOrder_TextChanged(Object sender, EventArgs e)
    {
      double quantity = this.TXT_QuantToOrder.GetNumericValue();
      if (quantity != global::Module1.oyx(this.m_pOrderFixedGlazing.Item))
      {
        int isModified;
        if (quantity != global::Module1.oyw(this.m_pOrderFixedGlazing.Item))
        {
          isModified = 1;
        }
        else
        {
          isModified = 0;
        }
        this.m_pOrderFixedGlazing.IsModifiedQuantToOrder = isModified;
        // The quantity is stored before UpdCtrls runs, so the price and quantity strings are read
        // back after the change.
        global::Module1.oyv(this.m_pOrderFixedGlazing.Item, quantity, 1);
        this.UpdCtrls(0);
      }
    }

    private EvnoroComponents.VelranexNumericTextBox TXT_QuantToOrder;
    private PictureBox PB_MODIF_QUANT_TO_ORDER;
    private PictureBox PB_GEOM_FORM;
    private GroupBox GRP_General;
    private Panel PNL_Receptor;
    private Label LBL_PriceTotal;
    private Label LBL_PriceTotalDiscount;
    private TextBox TXT_PriceTotalDiscount;
    private TextBox TXT_PriceTotal;
    private TextBox TXT_QuantCalc;
    private Label LBL_QuantCalc;
    private Label LBL_QuantToOrder;
    private Label LBL_Type;
    private TextBox TXT_Type;
    private TextBox TXT_PricePerUnit;
    private Label LBL_PricePerUnit;
    private TextBox TXT_Height2;
    private Label LBL_Height2;
    private TextBox TXT_Height1;
    private Label LBL_Height1;
    private TextBox TXT_Width;
    private Label LBL_Width;
    private TextBox TXT_Lettering;
    private Label LBL_Lettering;
    private TextBox TXT_GeomShapeType;
    private Label LBL_GeomShapeType;
    private TextBox TXT_Description;
    private Label LBL_Description;
    private Label LBL_JobNumber;
    private TextBox TXT_JobNumber;
    private Label LBL_ItemNumber;
    private TextBox TXT_ItemNumber;
    private Button BT_Cancel;
    private Button BT_Ok;
    private Panel panel1;
    private TextBox TXT_PaintedFace;
    private Label LBL_PaintedFaces;
    private Container components;

    /// <summary>
    /// When disposing, managed components are released and then DestroyUnmanaged runs. From the finalizer, only
    /// DestroyUnmanaged runs. Both paths call base.Dispose in finally, so it runs even if cleanup throws.
    /// </summary>
    [HandleProcessCorruptedStateExceptions()]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DestroyManaged();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          this.DestroyUnmanaged();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    /// <summary>
    /// TXT_QuantToOrder is given its initial text "1" before its TextChanged handler is attached,
    /// so building the form does not write a quantity into the order line. The Ok button closes the
    /// dialog with DialogResult.Yes rather than OK, and Cancel closes it with DialogResult.Cancel.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(Velranex.Dlg_WF_OrderFixedGlazing));
      this.PNL_Receptor = new Panel();
      this.panel1 = new Panel();
      this.BT_Cancel = new Button();
      this.BT_Ok = new Button();
      this.GRP_General = new GroupBox();
      this.TXT_PaintedFace = new TextBox();
      this.LBL_PaintedFaces = new Label();
      this.LBL_JobNumber = new Label();
      this.TXT_JobNumber = new TextBox();
      this.LBL_ItemNumber = new Label();
      this.TXT_ItemNumber = new TextBox();
      this.PB_GEOM_FORM = new PictureBox();
      this.PB_MODIF_QUANT_TO_ORDER = new PictureBox();
      this.LBL_Lettering = new Label();
      this.TXT_Lettering = new TextBox();
      this.LBL_Description = new Label();
      this.TXT_Description = new TextBox();
      this.TXT_GeomShapeType = new TextBox();
      this.LBL_GeomShapeType = new Label();
      this.TXT_Height2 = new TextBox();
      this.LBL_Height2 = new Label();
      this.TXT_Height1 = new TextBox();
      this.LBL_Height1 = new Label();
      this.TXT_Width = new TextBox();
      this.LBL_Width = new Label();
      this.TXT_PricePerUnit = new TextBox();
      this.LBL_PricePerUnit = new Label();
      this.LBL_Type = new Label();
      this.TXT_Type = new TextBox();
      this.TXT_QuantToOrder = new EvnoroComponents.VelranexNumericTextBox();
      this.LBL_QuantToOrder = new Label();
      this.TXT_PriceTotalDiscount = new TextBox();
      this.LBL_PriceTotalDiscount = new Label();
      this.TXT_PriceTotal = new TextBox();
      this.LBL_PriceTotal = new Label();
      this.TXT_QuantCalc = new TextBox();
      this.LBL_QuantCalc = new Label();
      this.PNL_Receptor.SuspendLayout();
      this.panel1.SuspendLayout();
      this.GRP_General.SuspendLayout();
      ((ISupportInitialize) this.PB_GEOM_FORM).BeginInit();
      ((ISupportInitialize) this.PB_MODIF_QUANT_TO_ORDER).BeginInit();
      this.SuspendLayout();
      this.PNL_Receptor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.PNL_Receptor.Controls.Add(this.panel1);
      this.PNL_Receptor.Controls.Add(this.GRP_General);
      this.PNL_Receptor.Dock = DockStyle.Fill;
      this.PNL_Receptor.Location = new Point(0, 0);
      this.PNL_Receptor.Name = "PNL_Receptor";
      this.PNL_Receptor.Size = new Size(446, 452);
      this.PNL_Receptor.TabIndex = 0;
      this.panel1.BackColor = SystemColors.Control;
      this.panel1.Controls.Add(this.BT_Cancel);
      this.panel1.Controls.Add(this.BT_Ok);
      this.panel1.Dock = DockStyle.Bottom;
      this.panel1.Location = new Point(0, 417);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(446, 35);
      this.panel1.TabIndex = 1;
      this.BT_Cancel.AccessibleRole = AccessibleRole.PushButton;
      this.BT_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BT_Cancel.BackColor = Color.Transparent;
      this.BT_Cancel.DialogResult = DialogResult.Cancel;
      this.BT_Cancel.Location = new Point(368, 7);
      this.BT_Cancel.Name = "BT_Cancel";
      this.BT_Cancel.Size = new Size(0x4b, 0x17);
      this.BT_Cancel.TabIndex = 1;
      this.BT_Cancel.Text = "Cancel";
      this.BT_Cancel.UseVisualStyleBackColor = false;
      this.BT_Ok.AccessibleRole = AccessibleRole.PushButton;
      this.BT_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.BT_Ok.BackColor = Color.Transparent;
      this.BT_Ok.DialogResult = DialogResult.Yes;
      this.BT_Ok.Location = new Point(0x11f, 7);
      this.BT_Ok.Name = "BT_Ok";
      this.BT_Ok.Size = new Size(0x4b, 0x17);
      this.BT_Ok.TabIndex = 0;
      this.BT_Ok.Text = "Ok";
      this.BT_Ok.UseVisualStyleBackColor = false;
      this.GRP_General.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.GRP_General.Controls.Add(this.TXT_PaintedFace);
      this.GRP_General.Controls.Add(this.LBL_PaintedFaces);
      this.GRP_General.Controls.Add(this.LBL_JobNumber);
      this.GRP_General.Controls.Add(this.TXT_JobNumber);
      this.GRP_General.Controls.Add(this.LBL_ItemNumber);
      this.GRP_General.Controls.Add(this.TXT_ItemNumber);
      this.GRP_General.Controls.Add(this.PB_GEOM_FORM);
      this.GRP_General.Controls.Add(this.PB_MODIF_QUANT_TO_ORDER);
      this.GRP_General.Controls.Add(this.LBL_Lettering);
      this.GRP_General.Controls.Add(this.TXT_Lettering);
      this.GRP_General.Controls.Add(this.LBL_Description);
      this.GRP_General.Controls.Add(this.TXT_Description);
      this.GRP_General.Controls.Add(this.TXT_GeomShapeType);
      this.GRP_General.Controls.Add(this.LBL_GeomShapeType);
      this.GRP_General.Controls.Add(this.TXT_Height2);
      this.GRP_General.Controls.Add(this.LBL_Height2);
      this.GRP_General.Controls.Add(this.TXT_Height1);
      this.GRP_General.Controls.Add(this.LBL_Height1);
      this.GRP_General.Controls.Add(this.TXT_Width);
      this.GRP_General.Controls.Add(this.LBL_Width);
      this.GRP_General.Controls.Add(this.TXT_PricePerUnit);
      this.GRP_General.Controls.Add(this.LBL_PricePerUnit);
      this.GRP_General.Controls.Add(this.LBL_Type);
      this.GRP_General.Controls.Add(this.TXT_Type);
      this.GRP_General.Controls.Add(this.TXT_QuantToOrder);
      this.GRP_General.Controls.Add(this.LBL_QuantToOrder);
      this.GRP_General.Controls.Add(this.TXT_PriceTotalDiscount);
      this.GRP_General.Controls.Add(this.LBL_PriceTotalDiscount);
      this.GRP_General.Controls.Add(this.TXT_PriceTotal);
      this.GRP_General.Controls.Add(this.LBL_PriceTotal);
      this.GRP_General.Controls.Add(this.TXT_QuantCalc);
      this.GRP_General.Controls.Add(this.LBL_QuantCalc);
      this.GRP_General.Location = new Point(12, 7);
      this.GRP_General.Name = "GRP_General";
      this.GRP_General.Size = new Size(0x1a5, 0x194);
      this.GRP_General.TabIndex = 0;
      this.GRP_General.TabStop = false;
      this.GRP_General.Text = "__Fixed Glazing";
      this.TXT_PaintedFace.BackColor = SystemColors.Window;
      this.TXT_PaintedFace.Enabled = false;
      this.TXT_PaintedFace.ForeColor = SystemColors.WindowText;
      this.TXT_PaintedFace.Location = new Point(0xc1, 0x12b);
      this.TXT_PaintedFace.MinimumSize = new Size(4, 20);
      this.TXT_PaintedFace.Name = "TXT_PaintedFace";
      this.TXT_PaintedFace.Size = new Size(180, 20);
      this.TXT_PaintedFace.TabIndex = 0x1a;
      this.TXT_PaintedFace.WordWrap = false;
      this.LBL_PaintedFaces.BackColor = Color.Transparent;
      this.LBL_PaintedFaces.ForeColor = SystemColors.WindowText;
      this.LBL_PaintedFaces.Location = new Point(13, 0x12e);
      this.LBL_PaintedFaces.MinimumSize = new Size(0, 15);
      this.LBL_PaintedFaces.Name = "LBL_PaintedFaces";
      this.LBL_PaintedFaces.Size = new Size(0xb0, 15);
      this.LBL_PaintedFaces.TabIndex = 11;
      this.LBL_PaintedFaces.Text = "__Painted Faces:";
      this.LBL_JobNumber.BackColor = Color.Transparent;
      this.LBL_JobNumber.ForeColor = SystemColors.WindowText;
      this.LBL_JobNumber.Location = new Point(14, 0xe5);
      this.LBL_JobNumber.MinimumSize = new Size(0, 15);
      this.LBL_JobNumber.Name = "LBL_JobNumber";
      this.LBL_JobNumber.Size = new Size(0xaf, 15);
      this.LBL_JobNumber.TabIndex = 8;
      this.LBL_JobNumber.Text = "__Job number";
      this.TXT_JobNumber.BackColor = SystemColors.Window;
      this.TXT_JobNumber.Enabled = false;
      this.TXT_JobNumber.ForeColor = SystemColors.WindowText;
      this.TXT_JobNumber.Location = new Point(0xc1, 0xe2);
      this.TXT_JobNumber.MinimumSize = new Size(4, 20);
      this.TXT_JobNumber.Name = "TXT_JobNumber";
      this.TXT_JobNumber.Size = new Size(180, 20);
      this.TXT_JobNumber.TabIndex = 0x17;
      this.TXT_JobNumber.WordWrap = false;
      this.LBL_ItemNumber.BackColor = Color.Transparent;
      this.LBL_ItemNumber.ForeColor = SystemColors.WindowText;
      this.LBL_ItemNumber.Location = new Point(14, 0xcb);
      this.LBL_ItemNumber.MinimumSize = new Size(0, 15);
      this.LBL_ItemNumber.Name = "LBL_ItemNumber";
      this.LBL_ItemNumber.Size = new Size(0xad, 0x13);
      this.LBL_ItemNumber.TabIndex = 7;
      this.LBL_ItemNumber.Text = "__Item number";
      this.TXT_ItemNumber.BackColor = SystemColors.Window;
      this.TXT_ItemNumber.Enabled = false;
      this.TXT_ItemNumber.ForeColor = SystemColors.WindowText;
      this.TXT_ItemNumber.Location = new Point(0xc1, 200);
      this.TXT_ItemNumber.MinimumSize = new Size(4, 20);
      this.TXT_ItemNumber.Name = "TXT_ItemNumber";
      this.TXT_ItemNumber.Size = new Size(180, 20);
      this.TXT_ItemNumber.TabIndex = 0x16;
      this.TXT_ItemNumber.WordWrap = false;
      this.TXT_ItemNumber.TextChanged += new EventHandler(this.TXT_ItemNumber_TextChanged);
      this.PB_GEOM_FORM.BackColor = Color.Transparent;
      this.PB_GEOM_FORM.Image = (Image) resources.GetObject("PB_GEOM_FORM.Image");
      this.PB_GEOM_FORM.Location = new Point(380, 150);
      this.PB_GEOM_FORM.Name = "PB_GEOM_FORM";
      this.PB_GEOM_FORM.Size = new Size(0x16, 20);
      this.PB_GEOM_FORM.SizeMode = PictureBoxSizeMode.AutoSize;
      this.PB_GEOM_FORM.TabIndex = 0x87;
      this.PB_GEOM_FORM.TabStop = false;
      this.PB_GEOM_FORM.Visible = false;
      this.PB_MODIF_QUANT_TO_ORDER.BackColor = Color.Transparent;
      this.PB_MODIF_QUANT_TO_ORDER.Image = (Image) resources.GetObject("PB_MODIF_QUANT_TO_ORDER.Image");
      this.PB_MODIF_QUANT_TO_ORDER.Location = new Point(380, 0x114);
      this.PB_MODIF_QUANT_TO_ORDER.Name = "PB_MODIF_QUANT_TO_ORDER";
      this.PB_MODIF_QUANT_TO_ORDER.Size = new Size(0x16, 20);
      this.PB_MODIF_QUANT_TO_ORDER.SizeMode = PictureBoxSizeMode.AutoSize;
      this.PB_MODIF_QUANT_TO_ORDER.TabIndex = 0x86;
      this.PB_MODIF_QUANT_TO_ORDER.TabStop = false;
      this.PB_MODIF_QUANT_TO_ORDER.Visible = false;
      this.LBL_Lettering.BackColor = Color.Transparent;
      this.LBL_Lettering.ForeColor = SystemColors.WindowText;
      this.LBL_Lettering.Location = new Point(13, 0xb1);
      this.LBL_Lettering.MinimumSize = new Size(0, 15);
      this.LBL_Lettering.Name = "LBL_Lettering";
      this.LBL_Lettering.Size = new Size(0xac, 15);
      this.LBL_Lettering.TabIndex = 6;
      this.LBL_Lettering.Text = "__Lettering";
      this.TXT_Lettering.BackColor = SystemColors.Window;
      this.TXT_Lettering.Enabled = false;
      this.TXT_Lettering.ForeColor = SystemColors.WindowText;
      this.TXT_Lettering.Location = new Point(0xc1, 0xae);
      this.TXT_Lettering.MinimumSize = new Size(4, 20);
      this.TXT_Lettering.Name = "TXT_Lettering";
      this.TXT_Lettering.Size = new Size(180, 20);
      this.TXT_Lettering.TabIndex = 0x15;
      this.TXT_Lettering.WordWrap = false;
      this.LBL_Description.BackColor = Color.Transparent;
      this.LBL_Description.ForeColor = SystemColors.WindowText;
      this.LBL_Description.Location = new Point(14, 0x18);
      this.LBL_Description.MinimumSize = new Size(0, 15);
      this.LBL_Description.Name = "LBL_Description";
      this.LBL_Description.Size = new Size(0xac, 15);
      this.LBL_Description.TabIndex = 0;
      this.LBL_Description.Text = "__Description";
      this.TXT_Description.BackColor = SystemColors.Window;
      this.TXT_Description.Enabled = false;
      this.TXT_Description.ForeColor = SystemColors.WindowText;
      this.TXT_Description.Location = new Point(0xc1, 0x15);
      this.TXT_Description.MinimumSize = new Size(4, 20);
      this.TXT_Description.Name = "TXT_Description";
      this.TXT_Description.Size = new Size(0xd1, 20);
      this.TXT_Description.TabIndex = 15;
      this.TXT_Description.WordWrap = false;
      this.TXT_GeomShapeType.BackColor = SystemColors.Window;
      this.TXT_GeomShapeType.Enabled = false;
      this.TXT_GeomShapeType.ForeColor = SystemColors.WindowText;
      this.TXT_GeomShapeType.Location = new Point(0xc1, 150);
      this.TXT_GeomShapeType.MinimumSize = new Size(4, 20);
      this.TXT_GeomShapeType.Name = "TXT_GeomShapeType";
      this.TXT_GeomShapeType.Size = new Size(180, 20);
      this.TXT_GeomShapeType.TabIndex = 0x14;
      this.TXT_GeomShapeType.WordWrap = false;
      this.LBL_GeomShapeType.BackColor = Color.Transparent;
      this.LBL_GeomShapeType.ForeColor = SystemColors.WindowText;
      this.LBL_GeomShapeType.Location = new Point(14, 0x99);
      this.LBL_GeomShapeType.MinimumSize = new Size(0, 15);
      this.LBL_GeomShapeType.Name = "LBL_GeomShapeType";
      this.LBL_GeomShapeType.Size = new Size(170, 15);
      this.LBL_GeomShapeType.TabIndex = 5;
      this.LBL_GeomShapeType.Text = "__Shape Type";
      this.TXT_Height2.BackColor = SystemColors.Window;
      this.TXT_Height2.Enabled = false;
      this.TXT_Height2.ForeColor = SystemColors.WindowText;
      this.TXT_Height2.Location = new Point(0xc1, 0x7e);
      this.TXT_Height2.MinimumSize = new Size(4, 20);
      this.TXT_Height2.Name = "TXT_Height2";
      this.TXT_Height2.Size = new Size(180, 20);
      this.TXT_Height2.TabIndex = 0x13;
      this.TXT_Height2.WordWrap = false;
      this.LBL_Height2.BackColor = Color.Transparent;
      this.LBL_Height2.ForeColor = SystemColors.WindowText;
      this.LBL_Height2.Location = new Point(14, 0x81);
      this.LBL_Height2.MinimumSize = new Size(0, 15);
      this.LBL_Height2.Name = "LBL_Height2";
      this.LBL_Height2.Size = new Size(0xab, 15);
      this.LBL_Height2.TabIndex = 4;
      this.LBL_Height2.Text = "__Height2";
      this.TXT_Height1.BackColor = SystemColors.Window;
      this.TXT_Height1.Enabled = false;
      this.TXT_Height1.ForeColor = SystemColors.WindowText;
      this.TXT_Height1.Location = new Point(0xc1, 0x66);
      this.TXT_Height1.MinimumSize = new Size(4, 20);
      this.TXT_Height1.Name = "TXT_Height1";
      this.TXT_Height1.Size = new Size(180, 20);
      this.TXT_Height1.TabIndex = 0x12;
      this.TXT_Height1.WordWrap = false;
      this.LBL_Height1.BackColor = Color.Transparent;
      this.LBL_Height1.ForeColor = SystemColors.WindowText;
      this.LBL_Height1.Location = new Point(14, 0x69);
      this.LBL_Height1.MinimumSize = new Size(0, 15);
      this.LBL_Height1.Name = "LBL_Height1";
      this.LBL_Height1.Size = new Size(0xad, 15);
      this.LBL_Height1.TabIndex = 3;
      this.LBL_Height1.Text = "__Height1";
      this.TXT_Width.BackColor = SystemColors.Window;
      this.TXT_Width.Enabled = false;
      this.TXT_Width.ForeColor = SystemColors.WindowText;
      this.TXT_Width.Location = new Point(0xc1, 0x4e);
      this.TXT_Width.MinimumSize = new Size(4, 20);
      this.TXT_Width.Name = "TXT_Width";
      this.TXT_Width.Size = new Size(180, 20);
      this.TXT_Width.TabIndex = 0x11;
      this.TXT_Width.WordWrap = false;
      this.LBL_Width.BackColor = Color.Transparent;
      this.LBL_Width.ForeColor = SystemColors.WindowText;
      this.LBL_Width.Location = new Point(14, 0x51);
      this.LBL_Width.MinimumSize = new Size(0, 15);
      this.LBL_Width.Name = "LBL_Width";
      this.LBL_Width.Size = new Size(0xad, 15);
      this.LBL_Width.TabIndex = 2;
      this.LBL_Width.Text = "__Width";
      this.TXT_PricePerUnit.BackColor = SystemColors.Window;
      this.TXT_PricePerUnit.Enabled = false;
      this.TXT_PricePerUnit.ForeColor = SystemColors.WindowText;
      this.TXT_PricePerUnit.Location = new Point(0xc2, 0x145);
      this.TXT_PricePerUnit.MinimumSize = new Size(4, 20);
      this.TXT_PricePerUnit.Name = "TXT_PricePerUnit";
      this.TXT_PricePerUnit.Size = new Size(180, 20);
      this.TXT_PricePerUnit.TabIndex = 0x1b;
      this.TXT_PricePerUnit.WordWrap = false;
      this.LBL_PricePerUnit.BackColor = Color.Transparent;
      this.LBL_PricePerUnit.ForeColor = SystemColors.WindowText;
      this.LBL_PricePerUnit.Location = new Point(15, 0x148);
      this.LBL_PricePerUnit.MinimumSize = new Size(0, 15);
      this.LBL_PricePerUnit.Name = "LBL_PricePerUnit";
      this.LBL_PricePerUnit.Size = new Size(0xab, 15);
      this.LBL_PricePerUnit.TabIndex = 12;
      this.LBL_PricePerUnit.Text = "__Per Unit Price";
      this.LBL_Type.BackColor = Color.Transparent;
      this.LBL_Type.ForeColor = SystemColors.WindowText;
      this.LBL_Type.Location = new Point(14, 0x39);
      this.LBL_Type.MinimumSize = new Size(0, 15);
      this.LBL_Type.Name = "LBL_Type";
      this.LBL_Type.Size = new Size(0xab, 15);
      this.LBL_Type.TabIndex = 1;
      this.LBL_Type.Text = "__Type:";
      this.TXT_Type.BackColor = SystemColors.Window;
      this.TXT_Type.Enabled = false;
      this.TXT_Type.ForeColor = SystemColors.WindowText;
      this.TXT_Type.Location = new Point(0xc1, 0x36);
      this.TXT_Type.MinimumSize = new Size(4, 20);
      this.TXT_Type.Name = "TXT_Type";
      this.TXT_Type.Size = new Size(180, 20);
      this.TXT_Type.TabIndex = 0x10;
      this.TXT_Type.WordWrap = false;
      this.TXT_QuantToOrder.BackColor = SystemColors.Window;
      this.TXT_QuantToOrder.Border.BackColor = SystemColors.Window;
      this.TXT_QuantToOrder.Border.BorderColor = SystemColors.ButtonShadow;
      this.TXT_QuantToOrder.Border.Class = "TextBoxBorder";
      this.TXT_QuantToOrder.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TXT_QuantToOrder.ForeColor = SystemColors.WindowText;
      this.TXT_QuantToOrder.Location = new Point(0xc1, 0x114);
      this.TXT_QuantToOrder.Maximum = 0.0;
      this.TXT_QuantToOrder.Minimum = 0.0;
      this.TXT_QuantToOrder.MinimumSize = new Size(0, 20);
      this.TXT_QuantToOrder.Multiple = 0.0;
      this.TXT_QuantToOrder.Name = "TXT_QuantToOrder";
      this.TXT_QuantToOrder.Size = new Size(180, 20);
      this.TXT_QuantToOrder.TabIndex = 0x19;
      this.TXT_QuantToOrder.Text = "1";
      this.TXT_QuantToOrder.WordWrap = false;
      this.TXT_QuantToOrder.TextChanged += new EventHandler(this.TXT_QuantToOrder_TextChanged);
      this.LBL_QuantToOrder.BackColor = Color.Transparent;
      this.LBL_QuantToOrder.ForeColor = SystemColors.WindowText;
      this.LBL_QuantToOrder.Location = new Point(13, 0x116);
      this.LBL_QuantToOrder.MinimumSize = new Size(0, 15);
      this.LBL_QuantToOrder.Name = "LBL_QuantToOrder";
      this.LBL_QuantToOrder.Size = new Size(0xb0, 15);
      this.LBL_QuantToOrder.TabIndex = 10;
      this.LBL_QuantToOrder.Text = "__Quantity To Order:";
      this.TXT_PriceTotalDiscount.BackColor = SystemColors.Window;
      this.TXT_PriceTotalDiscount.Enabled = false;
      this.TXT_PriceTotalDiscount.ForeColor = SystemColors.WindowText;
      this.TXT_PriceTotalDiscount.Location = new Point(0xc2, 0x175);
      this.TXT_PriceTotalDiscount.MinimumSize = new Size(4, 20);
      this.TXT_PriceTotalDiscount.Name = "TXT_PriceTotalDiscount";
      this.TXT_PriceTotalDiscount.Size = new Size(180, 20);
      this.TXT_PriceTotalDiscount.TabIndex = 0x1d;
      this.TXT_PriceTotalDiscount.WordWrap = false;
      this.LBL_PriceTotalDiscount.BackColor = Color.Transparent;
      this.LBL_PriceTotalDiscount.ForeColor = SystemColors.WindowText;
      this.LBL_PriceTotalDiscount.Location = new Point(15, 0x178);
      this.LBL_PriceTotalDiscount.MinimumSize = new Size(0, 15);
      this.LBL_PriceTotalDiscount.Name = "LBL_PriceTotalDiscount";
      this.LBL_PriceTotalDiscount.Size = new Size(0xab, 15);
      this.LBL_PriceTotalDiscount.TabIndex = 14;
      this.LBL_PriceTotalDiscount.Text = "__Total Discounted Price";
      this.TXT_PriceTotal.BackColor = SystemColors.Window;
      this.TXT_PriceTotal.Enabled = false;
      this.TXT_PriceTotal.ForeColor = SystemColors.WindowText;
      this.TXT_PriceTotal.Location = new Point(0xc2, 0x15d);
      this.TXT_PriceTotal.MinimumSize = new Size(4, 20);
      this.TXT_PriceTotal.Name = "TXT_PriceTotal";
      this.TXT_PriceTotal.Size = new Size(180, 20);
      this.TXT_PriceTotal.TabIndex = 0x1c;
      this.TXT_PriceTotal.WordWrap = false;
      this.LBL_PriceTotal.BackColor = Color.Transparent;
      this.LBL_PriceTotal.ForeColor = SystemColors.WindowText;
      this.LBL_PriceTotal.Location = new Point(15, 0x160);
      this.LBL_PriceTotal.MinimumSize = new Size(0, 15);
      this.LBL_PriceTotal.Name = "LBL_PriceTotal";
      this.LBL_PriceTotal.Size = new Size(0xac, 15);
      this.LBL_PriceTotal.TabIndex = 13;
      this.LBL_PriceTotal.Text = "__Total Price";
      this.TXT_QuantCalc.BackColor = SystemColors.Window;
      this.TXT_QuantCalc.Enabled = false;
      this.TXT_QuantCalc.ForeColor = SystemColors.WindowText;
      this.TXT_QuantCalc.Location = new Point(0xc1, 0xfc);
      this.TXT_QuantCalc.MinimumSize = new Size(4, 20);
      this.TXT_QuantCalc.Name = "TXT_QuantCalc";
      this.TXT_QuantCalc.Size = new Size(180, 20);
      this.TXT_QuantCalc.TabIndex = 0x18;
      this.TXT_QuantCalc.WordWrap = false;
      this.LBL_QuantCalc.BackColor = Color.Transparent;
      this.LBL_QuantCalc.ForeColor = SystemColors.WindowText;
      this.LBL_QuantCalc.Location = new Point(13, 0xff);
      this.LBL_QuantCalc.MinimumSize = new Size(0, 15);
      this.LBL_QuantCalc.Name = "LBL_QuantCalc";
      this.LBL_QuantCalc.Size = new Size(170, 15);
      this.LBL_QuantCalc.TabIndex = 9;
      this.LBL_QuantCalc.Text = "__Calculated Quantity:";
      base.AutoScaleDimensions = new SizeF(6f, 13f);
      base.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Window;
      base.ClientSize = new Size(446, 452);
      base.Controls.Add(this.PNL_Receptor);
      this.ForeColor = SystemColors.WindowText;
      base.FormBorderStyle = FormBorderStyle.FixedSingle;
      base.MaximizeBox = false;
      base.MinimizeBox = false;
      base.Name = "Dlg_WF_OrderFixedGlazing";
      base.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "__Order Fixed Glazing";
      base.FormClosing += new FormClosingEventHandler(this.Dlg_WF_OrderFixedGlazing_FormClosing);
      base.Load += new EventHandler(this.Dlg_WF_OrderFixedGlazing_Load);
      this.PNL_Receptor.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.GRP_General.ResumeLayout(false);
      this.GRP_General.PerformLayout();
      ((ISupportInitialize) this.PB_GEOM_FORM).EndInit();
      ((ISupportInitialize) this.PB_MODIF_QUANT_TO_ORDER).EndInit();
      base.ResumeLayout(false);
    }
  }
}
