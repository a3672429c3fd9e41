/*
 * A WinForms panel that shows and edits a fixed-glazing variable expression reached through an
 * unmanaged pointer. The constructor translates static labels and disables the descriptive boxes,
 * and Load fills the type combo. InitControlsFromObject loads the expression into the controls and
 * sets which U-value rows are visible for the chosen glazing type. It runs between
 * Before/AfterInitControlsFromObject, which toggle a flag so that text changes made while loading
 * do not refresh the job's variables node. Picking a type or pressing the edit button writes to
 * the expression through Module1 helpers, reloads the controls and then refreshes the node.
 */
using Deltawall_Packages;
using HDialogs.CommonControls;
using HDialogsDataModels;
using Presentation.Winforms.UserControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Velranex
{

  public partial class Dlg_WU_FixedGlazingVariable : UserControl, IDlg_WU_VariableExpr
  {
    /// <summary>
    /// When true, cbType_SelectedIndexChanged returns at once, so setting the combo in code does
    /// not write a type into the expression.
    /// </summary>
    private bool m_bDeactivateSelIndexChanged;

    private IHN_DbIdExpressionModel _dbIdExpressionModel;

    /// <summary>
    /// Unmanaged expression this panel edits. GetVarExpr returns it and ClearVarExpression sets it
    /// to null; the cast in GetVarFixedGlazingExpr assumes it points at a fixed-glazing expression.
    /// </summary>
    private unsafe H_VariableExpression* m_pVariableExpression;

    /// <summary>
    /// False while InitControlsFromObject runs and true afterwards. RefreshNode only acts when it
    /// is true, so a control filled from the expression does not refresh the tree.
    /// </summary>
    private bool m_bCallRefreshNode;

    private IContainer components;

    private TextBox tbDescription;

    private Label lblDescr;

    private Label lblName;

    private Label lblType;

    private EvnoroComponents.VelranexComboBox cbType;

    private Label lblTotalThick;

    private Label lblComp;

    private Label lblInFillThick;

    private Label lblPrice;

    private TextBox tbTotalThick;

    private TextBox tbComp;

    private TextBox tbInfillThick;

    private TextBox tbPrice;

    private Button btnEditType;

    private Label lblCurrency;

    private GroupBox gbFixedGlazing;

    private TextBox tbName;

    private TextBox tbVarName;

    private Label lblUgUnity;

    private Label lblUg;

    private TextBox tbUg;

    private Label lblTlUnity;

    private Label lblTl;

    private TextBox tbTl;

    private TextBox tbAlphaPS;

    private Label lblAlphaPSUnity;

    private Label lblAlphaPS;

    private Label lblgUnity;

    private Label lblg;

    private TextBox tbg;

    private GroupBox GBX_Uvalues;

    private TextBox TXT_Psi;

    private Label LB_PsiUnit;

    private Label LB_Psi;

    private ToolTip toolTip1;

    private GroupBox GBX_SurfaceFinish;

    private Dlg_WU_VariableOrSurfacePicker VOSF_SurfaceFinishPicker;

    private DualColorPanel dpColorPreview;

    public unsafe Dlg_WU_FixedGlazingVariable()
    {
      // Text indices 0 to 8 of the "WU_FIGLVAR" set go to the static labels and group boxes; the
      // translation object is disposed when the block ends.
      using (HN_Translation hN_Translation = new HN_Translation("WU_FIGLVAR"))
      {
        InitializeComponent();
        m_bDeactivateSelIndexChanged = false;
        lblDescr.Text = hN_Translation.InitTranslateTransStatic(lblDescr, 0, lblDescr.Text);
        lblName.Text = hN_Translation.InitTranslateTransStatic(lblName, 1, lblName.Text);
        lblType.Text = hN_Translation.InitTranslateTransStatic(lblType, 2, lblType.Text);
        lblTotalThick.Text = hN_Translation.InitTranslateTransStatic(lblTotalThick, 3, lblTotalThick.Text);
        lblComp.Text = hN_Translation.InitTranslateTransStatic(lblComp, 4, lblComp.Text);
        lblInFillThick.Text = hN_Translation.InitTranslateTransStatic(lblInFillThick, 5, lblInFillThick.Text);
        lblPrice.Text = hN_Translation.InitTranslateTransStatic(lblPrice, 6, lblPrice.Text);
        gbFixedGlazing.Text = hN_Translation.InitTranslateTransStatic(gbFixedGlazing, 7, gbFixedGlazing.Text);
        GBX_SurfaceFinish.Text = hN_Translation.InitTranslateTransStatic(GBX_SurfaceFinish, 8, GBX_SurfaceFinish.Text);
        hN_Translation.InitEventOnTranslationControlsWU(Controls);
        btnEditType.Image = Dlg_WF_Main.Manager.IconList22x20[22];
        using (HN_Translation jobTranslation = new HN_Translation("WU_JOB"))
        {
          if (jobTranslation != null)
          {
            toolTip1.SetToolTip(btnEditType, jobTranslation.TransMess(1024, "__Edit"));
          }
        }
        // Price, composition, total thickness and description are shown but cannot be edited here;
        // infill thickness and name stay enabled.
        tbPrice.Enabled = false;
        tbComp.Enabled = false;
        tbTotalThick.Enabled = false;
        tbDescription.Enabled = false;
      }

      _dbIdExpressionModel = null;
      // Matches the 50-character limit the designer already sets.
      tbVarName.MaxLength = 50;
    }

    /// <summary>
    /// Casts the base expression pointer without a check; a null pointer stays null.
    /// </summary>
    public unsafe H_VariableFixedGlazingExpression* GetVarFixedGlazingExpr()
    {
      return (H_VariableFixedGlazingExpression*)GetVarExpr();
    }

    public virtual void EnableData(bool enable)
    {
      Enabled = enable;
    }

    /// <summary>
    /// Only the name box follows this flag, unlike EnableData, which enables or disables the whole
    /// panel.
    /// </summary>
    public virtual void EnableDefaultData(bool enable)
    {
      tbName.Enabled = enable;
    }

    public virtual unsafe void InitControlsFromObject()
    {
      BeforeInitControlsFromObject();
      // Must run before the type is read from cbType below, so visibility follows the type just
      // loaded rather than the previous one.
      InitVarFixedGlazingExpr();

      HN_Translation hN_Translation;
      hN_Translation = new HN_Translation("SOLARFACT");
      GBX_Uvalues.Text = hN_Translation.InitTranslateTransStatic(GBX_Uvalues, 5, GBX_Uvalues.Text);
      lblUgUnity.Text = hN_Translation.InitTranslateTransStatic(lblUgUnity, 4, lblUgUnity.Text);
      lblAlphaPSUnity.Text = hN_Translation.InitTranslateTransStatic(lblAlphaPSUnity, 4, lblAlphaPSUnity.Text);
      lblTl.Text = hN_Translation.InitTranslateTransStatic(lblTl, 8, lblTl.Text);
      lblg.Text = hN_Translation.InitTranslateTransStatic(lblg, 9, lblg.Text);
      lblTlUnity.Text = hN_Translation.InitTranslateTransStatic(lblTlUnity, 6, lblTlUnity.Text);
      lblgUnity.Text = hN_Translation.InitTranslateTransStatic(lblgUnity, 7, lblgUnity.Text);
      lblAlphaPS.Text = hN_Translation.InitTranslateTransStatic(lblAlphaPS, 11, lblAlphaPS.Text);
      FixedGlazingType iDFromComboBox = (FixedGlazingType)Module1.GetIDFromComboBox(cbType);
      LB_Psi.Text = hN_Translation.InitTranslateTransStatic(LB_Psi, 1, LB_Psi.Text);
      LB_PsiUnit.Text = hN_Translation.InitTranslateTransStatic(LB_PsiUnit, 3, LB_PsiUnit.Text);
      int ugLabelIndex;
      // The Ug caption uses text index 2 for KUIENSEL_SINGLE_GLAZING and 12 for every other type.
      if (iDFromComboBox != FixedGlazingType.KUIENSEL_SINGLE_GLAZING)
      {
        ugLabelIndex = 12;
      }
      else
      {
        ugLabelIndex = 2;
      }

      int index = ugLabelIndex;
      lblUg.Text = hN_Translation.InitTranslateTransStatic(lblUg, index, lblUg.Text);
      // The Ug label and its unit show only for GENERAL, KUIENSEL_SINGLE_GLAZING and DREIFACH.
      // tbUg, Tl, g and the price row are not touched here; only the combo handler sets them.
      switch (iDFromComboBox)
      {
        case FixedGlazingType.GENERAL:
        case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
        case FixedGlazingType.DREIFACH:
          lblUg.Visible = true;
          break;
        default:
          lblUg.Visible = false;
          break;
      }

      switch (iDFromComboBox)
      {
        case FixedGlazingType.GENERAL:
        case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
        case FixedGlazingType.DREIFACH:
          lblUgUnity.Visible = true;
          break;
        default:
          lblUgUnity.Visible = false;
          break;
      }

      // Psi is hidden whenever global::Module1.pjf returns true for the U-value configuration, whatever
      // the type.
      TXT_Psi.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
      // The Psi label and unit need one of the three U-value types and also a false result from
      // pjf. For AIR both stay hidden whatever pjf returns.
      switch (iDFromComboBox)
      {
        case FixedGlazingType.GENERAL:
        case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
        case FixedGlazingType.DREIFACH:
          LB_Psi.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
          break;
        default:
          LB_Psi.Visible = false;
          break;
      }

      switch (iDFromComboBox)
      {
        case FixedGlazingType.GENERAL:
        case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
        case FixedGlazingType.DREIFACH:
          LB_PsiUnit.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
          break;
        default:
          LB_PsiUnit.Visible = false;
          break;
      }

      // Alpha PS, its unit and its box appear only for GENERAL.
      lblAlphaPS.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
      lblAlphaPSUnity.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
      tbAlphaPS.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
      // Hiding the group box hides every child in it, whatever each child's own Visible flag says.
      switch (iDFromComboBox)
      {
        case FixedGlazingType.GENERAL:
        case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
        case FixedGlazingType.DREIFACH:
          GBX_Uvalues.Visible = true;
          break;
        default:
          GBX_Uvalues.Visible = false;
          break;
      }

      // The translation object is released only after all SOLARFACT captions have been read.
      hN_Translation?.Dispose();
      Refresh();
      // Runs last, so node refresh is switched back on only after all loading and the repaint are
      // done.
      AfterInitControlsFromObject();
    }

    public virtual void RefreshNode()
    {
      // Only acts after a finished load. It casts Manager.EmbededForm to Dlg_WU_Job, so it throws
      // if another form is embedded.
      if (m_bCallRefreshNode)
      {
        ((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
      }
    }

    public virtual void BeforeInitControlsFromObject()
    {
      m_bCallRefreshNode = false;
    }

    public virtual void AfterInitControlsFromObject()
    {
      m_bCallRefreshNode = true;
    }

    public virtual bool DoValidation()
    {
      // Accepts every state; nothing on this panel blocks a save.
      return true;
    }

    public virtual unsafe H_VariableExpression* GetVarExpr()
    {
      return m_pVariableExpression;
    }

    public unsafe void ClearVarExpression()
    {
      m_pVariableExpression = null;
    }

    /// <summary>
    /// Disposes the designer container, which owns toolTip1, then runs the empty user hook.
    /// </summary>
    private void Dispose_FINAL()
    {
      IContainer container = components;
      container?.Dispose();
      Dispose_UserCode();
    }

    private void Dispose_UserCode()
    {
    }

    /// <summary>
    /// Designer layout. Name, variable name, description, thickness, composition and price all
    /// share tbPrice_TextChanged, so any text change refreshes the node. The btnEditType image set
    /// here is replaced in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Velranex.Dlg_WU_FixedGlazingVariable));
      tbDescription = new TextBox();
      lblDescr = new Label();
      lblName = new Label();
      lblType = new Label();
      cbType = new EvnoroComponents.VelranexComboBox();
      lblTotalThick = new Label();
      lblComp = new Label();
      lblInFillThick = new Label();
      lblPrice = new Label();
      tbTotalThick = new TextBox();
      tbComp = new TextBox();
      tbInfillThick = new TextBox();
      tbPrice = new TextBox();
      btnEditType = new Button();
      lblCurrency = new Label();
      gbFixedGlazing = new GroupBox();
      dpColorPreview = new DualColorPanel();
      GBX_SurfaceFinish = new GroupBox();
      VOSF_SurfaceFinishPicker = new Dlg_WU_VariableOrSurfacePicker();
      GBX_Uvalues = new GroupBox();
      TXT_Psi = new TextBox();
      LB_PsiUnit = new Label();
      LB_Psi = new Label();
      tbg = new TextBox();
      tbTl = new TextBox();
      lblTlUnity = new Label();
      tbAlphaPS = new TextBox();
      lblg = new Label();
      lblTl = new Label();
      tbUg = new TextBox();
      lblgUnity = new Label();
      lblAlphaPSUnity = new Label();
      lblUgUnity = new Label();
      lblAlphaPS = new Label();
      lblUg = new Label();
      tbVarName = new TextBox();
      tbName = new TextBox();
      toolTip1 = new ToolTip(components);
      gbFixedGlazing.SuspendLayout();
      GBX_SurfaceFinish.SuspendLayout();
      GBX_Uvalues.SuspendLayout();
      SuspendLayout();
      tbDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbDescription.BackColor = SystemColors.Window;
      tbDescription.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      tbDescription.ForeColor = SystemColors.WindowText;
      tbDescription.Location = new Point(116, 65);
      tbDescription.MinimumSize = new Size(4, 20);
      tbDescription.Name = "tbDescription";
      tbDescription.ReadOnly = true;
      tbDescription.Size = new Size(262, 20);
      tbDescription.TabIndex = 3;
      tbDescription.WordWrap = false;
      tbDescription.TextChanged += new EventHandler(tbPrice_TextChanged);
      lblDescr.ForeColor = SystemColors.WindowText;
      lblDescr.Location = new Point(8, 67);
      lblDescr.Name = "lblDescr";
      lblDescr.Size = new Size(105, 15);
      lblDescr.TabIndex = 24;
      lblDescr.Text = "Description:";
      lblName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      lblName.ForeColor = SystemColors.WindowText;
      lblName.Location = new Point(8, 20);
      lblName.Name = "lblName";
      lblName.Size = new Size(105, 15);
      lblName.TabIndex = 23;
      lblName.Text = "Name :";
      lblType.ForeColor = SystemColors.WindowText;
      lblType.Location = new Point(8, 43);
      lblType.Name = "lblType";
      lblType.Size = new Size(105, 15);
      lblType.TabIndex = 27;
      lblType.Text = "Type:";
      cbType.AutoSizeDropDown = true;
      cbType.DisabledBackColor = SystemColors.Window;
      cbType.DisabledForeColor = SystemColors.WindowText;
      cbType.DisplayMember = "Text";
      cbType.DrawMode = DrawMode.OwnerDrawFixed;
      cbType.DropDownHeight = 200;
      cbType.DropDownStyle = ComboBoxStyle.DropDownList;
      cbType.FlatStyle = FlatStyle.Popup;
      cbType.FocusHighlightColor = SystemColors.Window;
      cbType.ForeColor = SystemColors.WindowText;
      cbType.FormattingEnabled = true;
      cbType.IntegralHeight = false;
      cbType.IsStandalone = false;
      cbType.ItemHeight = 15;
      cbType.Location = new Point(116, 41);
      cbType.MaxDropDownItems = 60;
      cbType.Name = "cbType";
      cbType.Size = new Size(96, 21);
      cbType.TabIndex = 2;
      cbType.SelectedIndexChanged += new EventHandler(cbType_SelectedIndexChanged);
      lblTotalThick.ForeColor = SystemColors.WindowText;
      lblTotalThick.Location = new Point(8, 91);
      lblTotalThick.Name = "lblTotalThick";
      lblTotalThick.Size = new Size(105, 15);
      lblTotalThick.TabIndex = 29;
      lblTotalThick.Text = "Total thickness:";
      lblComp.ForeColor = SystemColors.WindowText;
      lblComp.Location = new Point(8, 115);
      lblComp.Name = "lblComp";
      lblComp.Size = new Size(105, 15);
      lblComp.TabIndex = 30;
      lblComp.Text = "Glass composition:";
      lblInFillThick.ForeColor = SystemColors.WindowText;
      lblInFillThick.Location = new Point(8, 139);
      lblInFillThick.Name = "lblInFillThick";
      lblInFillThick.Size = new Size(105, 15);
      lblInFillThick.TabIndex = 31;
      lblInFillThick.Text = "Infill_Thickness: ";
      lblPrice.ForeColor = SystemColors.WindowText;
      lblPrice.Location = new Point(8, 163);
      lblPrice.Name = "lblPrice";
      lblPrice.Size = new Size(105, 15);
      lblPrice.TabIndex = 32;
      lblPrice.Text = "Price:";
      tbTotalThick.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbTotalThick.BackColor = SystemColors.Window;
      tbTotalThick.ForeColor = SystemColors.WindowText;
      tbTotalThick.Location = new Point(116, 89);
      tbTotalThick.MinimumSize = new Size(4, 20);
      tbTotalThick.Name = "tbTotalThick";
      tbTotalThick.ReadOnly = true;
      tbTotalThick.Size = new Size(262, 20);
      tbTotalThick.TabIndex = 4;
      tbTotalThick.WordWrap = false;
      tbTotalThick.TextChanged += new EventHandler(tbPrice_TextChanged);
      tbComp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbComp.BackColor = SystemColors.Window;
      tbComp.ForeColor = SystemColors.WindowText;
      tbComp.Location = new Point(116, 113);
      tbComp.MinimumSize = new Size(4, 20);
      tbComp.Name = "tbComp";
      tbComp.ReadOnly = true;
      tbComp.Size = new Size(262, 20);
      tbComp.TabIndex = 5;
      tbComp.WordWrap = false;
      tbComp.TextChanged += new EventHandler(tbPrice_TextChanged);
      tbInfillThick.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbInfillThick.BackColor = SystemColors.Window;
      tbInfillThick.ForeColor = SystemColors.WindowText;
      tbInfillThick.Location = new Point(116, 137);
      tbInfillThick.MinimumSize = new Size(4, 20);
      tbInfillThick.Name = "tbInfillThick";
      tbInfillThick.Size = new Size(262, 20);
      tbInfillThick.TabIndex = 6;
      tbInfillThick.WordWrap = false;
      tbInfillThick.TextChanged += new EventHandler(tbPrice_TextChanged);
      tbPrice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbPrice.BackColor = SystemColors.Window;
      tbPrice.ForeColor = SystemColors.WindowText;
      tbPrice.Location = new Point(116, 161);
      tbPrice.MinimumSize = new Size(4, 20);
      tbPrice.Name = "tbPrice";
      tbPrice.ReadOnly = true;
      tbPrice.Size = new Size(222, 20);
      tbPrice.TabIndex = 7;
      tbPrice.WordWrap = false;
      tbPrice.TextChanged += new EventHandler(tbPrice_TextChanged);
      btnEditType.AccessibleRole = AccessibleRole.PushButton;
      btnEditType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnEditType.BackColor = Color.Transparent;
      btnEditType.Image = (Image)resources.GetObject("btnEditType.Image");
      btnEditType.Location = new Point(358, 41);
      btnEditType.Name = "btnEditType";
      btnEditType.Size = new Size(20, 20);
      btnEditType.TabIndex = 2;
      btnEditType.TabStop = false;
      btnEditType.UseVisualStyleBackColor = false;
      btnEditType.Click += new EventHandler(btnEditType_Click);
      lblCurrency.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblCurrency.ForeColor = SystemColors.WindowText;
      lblCurrency.Location = new Point(344, 166);
      lblCurrency.Name = "lblCurrency";
      lblCurrency.Size = new Size(26, 15);
      lblCurrency.TabIndex = 8;
      lblCurrency.Text = "€";
      gbFixedGlazing.BackColor = SystemColors.Window;
      gbFixedGlazing.Controls.Add(dpColorPreview);
      gbFixedGlazing.Controls.Add(GBX_SurfaceFinish);
      gbFixedGlazing.Controls.Add(GBX_Uvalues);
      gbFixedGlazing.Controls.Add(tbVarName);
      gbFixedGlazing.Controls.Add(tbName);
      gbFixedGlazing.Controls.Add(lblType);
      gbFixedGlazing.Controls.Add(tbComp);
      gbFixedGlazing.Controls.Add(lblCurrency);
      gbFixedGlazing.Controls.Add(lblName);
      gbFixedGlazing.Controls.Add(btnEditType);
      gbFixedGlazing.Controls.Add(lblDescr);
      gbFixedGlazing.Controls.Add(tbPrice);
      gbFixedGlazing.Controls.Add(tbDescription);
      gbFixedGlazing.Controls.Add(tbInfillThick);
      gbFixedGlazing.Controls.Add(cbType);
      gbFixedGlazing.Controls.Add(tbTotalThick);
      gbFixedGlazing.Controls.Add(lblTotalThick);
      gbFixedGlazing.Controls.Add(lblPrice);
      gbFixedGlazing.Controls.Add(lblComp);
      gbFixedGlazing.Controls.Add(lblInFillThick);
      gbFixedGlazing.Dock = DockStyle.Fill;
      gbFixedGlazing.ForeColor = SystemColors.WindowText;
      gbFixedGlazing.Location = new Point(0, 0);
      gbFixedGlazing.Name = "gbFixedGlazing";
      gbFixedGlazing.Size = new Size(389, 376);
      gbFixedGlazing.TabIndex = 40;
      gbFixedGlazing.TabStop = false;
      gbFixedGlazing.Text = "Fixed glazing";
      dpColorPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      dpColorPreview.Location = new Point(323, 41);
      dpColorPreview.Name = "dpColorPreview";
      dpColorPreview.Size = new Size(30, 19);
      dpColorPreview.TabIndex = 64;
      GBX_SurfaceFinish.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      GBX_SurfaceFinish.Controls.Add(VOSF_SurfaceFinishPicker);
      GBX_SurfaceFinish.Location = new Point(8, 279);
      GBX_SurfaceFinish.Name = "GBX_SurfaceFinish";
      GBX_SurfaceFinish.Size = new Size(374, 79);
      GBX_SurfaceFinish.TabIndex = 63;
      GBX_SurfaceFinish.TabStop = false;
      GBX_SurfaceFinish.Text = "Surface Finish";
      GBX_SurfaceFinish.Visible = false;
      VOSF_SurfaceFinishPicker.DbPickerActive = false;
      VOSF_SurfaceFinishPicker.Dock = DockStyle.Fill;
      VOSF_SurfaceFinishPicker.ExpressionsListMode = false;
      VOSF_SurfaceFinishPicker.Location = new Point(3, 16);
      VOSF_SurfaceFinishPicker.Name = "VOSF_SurfaceFinishPicker";
      VOSF_SurfaceFinishPicker.OrderCodeMode = false;
      VOSF_SurfaceFinishPicker.Size = new Size(368, 60);
      VOSF_SurfaceFinishPicker.TabIndex = 0;
      GBX_Uvalues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      GBX_Uvalues.Controls.Add(TXT_Psi);
      GBX_Uvalues.Controls.Add(LB_PsiUnit);
      GBX_Uvalues.Controls.Add(LB_Psi);
      GBX_Uvalues.Controls.Add(tbg);
      GBX_Uvalues.Controls.Add(tbTl);
      GBX_Uvalues.Controls.Add(lblTlUnity);
      GBX_Uvalues.Controls.Add(tbAlphaPS);
      GBX_Uvalues.Controls.Add(lblg);
      GBX_Uvalues.Controls.Add(lblTl);
      GBX_Uvalues.Controls.Add(tbUg);
      GBX_Uvalues.Controls.Add(lblgUnity);
      GBX_Uvalues.Controls.Add(lblAlphaPSUnity);
      GBX_Uvalues.Controls.Add(lblUgUnity);
      GBX_Uvalues.Controls.Add(lblAlphaPS);
      GBX_Uvalues.Controls.Add(lblUg);
      GBX_Uvalues.Location = new Point(8, 186);
      GBX_Uvalues.Name = "GBX_Uvalues";
      GBX_Uvalues.Size = new Size(374, 87);
      GBX_Uvalues.TabIndex = 60;
      GBX_Uvalues.TabStop = false;
      GBX_Uvalues.Text = "U Values";
      TXT_Psi.BackColor = SystemColors.Window;
      TXT_Psi.Enabled = false;
      TXT_Psi.ForeColor = SystemColors.WindowText;
      TXT_Psi.Location = new Point(61, 16);
      TXT_Psi.MinimumSize = new Size(4, 20);
      TXT_Psi.Name = "TXT_Psi";
      TXT_Psi.ReadOnly = true;
      TXT_Psi.Size = new Size(50, 20);
      TXT_Psi.TabIndex = 60;
      TXT_Psi.WordWrap = false;
      LB_PsiUnit.BackColor = Color.Transparent;
      LB_PsiUnit.ForeColor = SystemColors.WindowText;
      LB_PsiUnit.Location = new Point(115, 19);
      LB_PsiUnit.MinimumSize = new Size(0, 15);
      LB_PsiUnit.Name = "LB_PsiUnit";
      LB_PsiUnit.Size = new Size(36, 15);
      LB_PsiUnit.TabIndex = 62;
      LB_PsiUnit.Text = "W/mK";
      LB_Psi.BackColor = Color.Transparent;
      LB_Psi.ForeColor = SystemColors.WindowText;
      LB_Psi.Location = new Point(7, 19);
      LB_Psi.MinimumSize = new Size(0, 15);
      LB_Psi.Name = "LB_Psi";
      LB_Psi.Size = new Size(51, 15);
      LB_Psi.TabIndex = 61;
      LB_Psi.Text = "__Psi:";
      tbg.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      tbg.BackColor = SystemColors.Window;
      tbg.Enabled = false;
      tbg.ForeColor = SystemColors.WindowText;
      tbg.Location = new Point(299, 39);
      tbg.MinimumSize = new Size(4, 20);
      tbg.Name = "tbg";
      tbg.ReadOnly = true;
      tbg.Size = new Size(50, 20);
      tbg.TabIndex = 54;
      tbg.WordWrap = false;
      tbTl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      tbTl.BackColor = SystemColors.Window;
      tbTl.Enabled = false;
      tbTl.ForeColor = SystemColors.WindowText;
      tbTl.Location = new Point(299, 16);
      tbTl.MinimumSize = new Size(4, 20);
      tbTl.Name = "tbTl";
      tbTl.ReadOnly = true;
      tbTl.Size = new Size(50, 20);
      tbTl.TabIndex = 53;
      tbTl.WordWrap = false;
      lblTlUnity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblTlUnity.BackColor = Color.Transparent;
      lblTlUnity.ForeColor = SystemColors.WindowText;
      lblTlUnity.Location = new Point(354, 19);
      lblTlUnity.MinimumSize = new Size(0, 15);
      lblTlUnity.Name = "lblTlUnity";
      lblTlUnity.Size = new Size(12, 15);
      lblTlUnity.TabIndex = 42;
      lblTlUnity.Text = "%";
      tbAlphaPS.BackColor = SystemColors.Window;
      tbAlphaPS.Enabled = false;
      tbAlphaPS.ForeColor = SystemColors.WindowText;
      tbAlphaPS.Location = new Point(61, 62);
      tbAlphaPS.MinimumSize = new Size(4, 20);
      tbAlphaPS.Name = "tbAlphaPS";
      tbAlphaPS.ReadOnly = true;
      tbAlphaPS.Size = new Size(50, 20);
      tbAlphaPS.TabIndex = 59;
      tbAlphaPS.Visible = false;
      tbAlphaPS.WordWrap = false;
      lblg.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblg.BackColor = Color.Transparent;
      lblg.ForeColor = SystemColors.WindowText;
      lblg.Location = new Point(260, 42);
      lblg.MinimumSize = new Size(0, 15);
      lblg.Name = "lblg";
      lblg.Size = new Size(36, 15);
      lblg.TabIndex = 55;
      lblg.Text = "g:";
      lblTl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblTl.BackColor = Color.Transparent;
      lblTl.ForeColor = SystemColors.WindowText;
      lblTl.Location = new Point(260, 19);
      lblTl.MinimumSize = new Size(0, 15);
      lblTl.Name = "lblTl";
      lblTl.Size = new Size(36, 15);
      lblTl.TabIndex = 41;
      lblTl.Text = "Tl";
      tbUg.BackColor = SystemColors.Window;
      tbUg.Enabled = false;
      tbUg.ForeColor = SystemColors.WindowText;
      tbUg.Location = new Point(61, 39);
      tbUg.MinimumSize = new Size(4, 20);
      tbUg.Name = "tbUg";
      tbUg.ReadOnly = true;
      tbUg.Size = new Size(50, 20);
      tbUg.TabIndex = 37;
      tbUg.WordWrap = false;
      lblgUnity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblgUnity.BackColor = Color.Transparent;
      lblgUnity.ForeColor = SystemColors.WindowText;
      lblgUnity.Location = new Point(354, 42);
      lblgUnity.MinimumSize = new Size(0, 15);
      lblgUnity.Name = "lblgUnity";
      lblgUnity.Size = new Size(12, 15);
      lblgUnity.TabIndex = 56;
      lblgUnity.Text = "%";
      lblAlphaPSUnity.BackColor = Color.Transparent;
      lblAlphaPSUnity.ForeColor = SystemColors.WindowText;
      lblAlphaPSUnity.Location = new Point(115, 65);
      lblAlphaPSUnity.MinimumSize = new Size(0, 15);
      lblAlphaPSUnity.Name = "lblAlphaPSUnity";
      lblAlphaPSUnity.Size = new Size(36, 15);
      lblAlphaPSUnity.TabIndex = 58;
      lblAlphaPSUnity.Text = "W/m²K";
      lblAlphaPSUnity.Visible = false;
      lblUgUnity.BackColor = Color.Transparent;
      lblUgUnity.ForeColor = SystemColors.WindowText;
      lblUgUnity.Location = new Point(115, 42);
      lblUgUnity.MinimumSize = new Size(0, 15);
      lblUgUnity.Name = "lblUgUnity";
      lblUgUnity.Size = new Size(36, 15);
      lblUgUnity.TabIndex = 39;
      lblUgUnity.Text = "W/m²K";
      lblAlphaPS.BackColor = Color.Transparent;
      lblAlphaPS.ForeColor = SystemColors.WindowText;
      lblAlphaPS.Location = new Point(7, 65);
      lblAlphaPS.MinimumSize = new Size(0, 15);
      lblAlphaPS.Name = "lblAlphaPS";
      lblAlphaPS.Size = new Size(51, 15);
      lblAlphaPS.TabIndex = 57;
      lblAlphaPS.Text = "Alpha PS:";
      lblAlphaPS.Visible = false;
      lblUg.BackColor = Color.Transparent;
      lblUg.ForeColor = SystemColors.WindowText;
      lblUg.Location = new Point(7, 42);
      lblUg.MinimumSize = new Size(0, 15);
      lblUg.Name = "lblUg";
      lblUg.Size = new Size(51, 15);
      lblUg.TabIndex = 38;
      lblUg.Text = "Ug";
      tbVarName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbVarName.BackColor = SystemColors.Window;
      tbVarName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      tbVarName.ForeColor = SystemColors.WindowText;
      tbVarName.Location = new Point(218, 41);
      tbVarName.MaxLength = 50;
      tbVarName.MinimumSize = new Size(4, 20);
      tbVarName.Name = "tbVarName";
      tbVarName.ReadOnly = true;
      tbVarName.Size = new Size(135, 20);
      tbVarName.TabIndex = 33;
      tbVarName.WordWrap = false;
      tbVarName.TextChanged += new EventHandler(tbPrice_TextChanged);
      tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbName.BackColor = SystemColors.Window;
      tbName.ForeColor = SystemColors.WindowText;
      tbName.Location = new Point(116, 17);
      tbName.MinimumSize = new Size(4, 20);
      tbName.Name = "tbName";
      tbName.Size = new Size(262, 20);
      tbName.TabIndex = 1;
      tbName.WordWrap = false;
      tbName.TextChanged += new EventHandler(tbPrice_TextChanged);
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = SystemColors.Window;
      Controls.Add(gbFixedGlazing);
      ForeColor = SystemColors.WindowText;
      MinimumSize = new Size(50, 50);
      Name = "Dlg_WU_FixedGlazingVariable";
      Size = new Size(389, 376);
      Tag = "Fixed glazing";
      Load += new EventHandler(Dlg_WU_FixedGlazingVariable_Load);
      gbFixedGlazing.ResumeLayout(false);
      gbFixedGlazing.PerformLayout();
      GBX_SurfaceFinish.ResumeLayout(false);
      GBX_Uvalues.ResumeLayout(false);
      GBX_Uvalues.PerformLayout();
      ResumeLayout(false);
    }

    private void OpenSurfaceFinishPicker(IHN_DbIdModel dbIdModel)
    {
      // Reading Handle creates the window if it does not exist yet, so the picker always gets an
      // owner window.
      IntPtr hWnd = this.Handle;
      HN_GlassTable.OpenDbSurfaceFinishPicker(dbIdModel, hWnd, false);
    }

    private void Dlg_WU_FixedGlazingVariable_Load(object sender, EventArgs e)
    {
      // Fills the type combo on first load; before that the combo has no items to select.
      Module1.PopulateComboBoxWithFixedGlazingTypes(cbType);
    }

    private unsafe void cbType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!m_bDeactivateSelIndexChanged)
      {
        FixedGlazingType iDFromComboBox = (FixedGlazingType)Module1.GetIDFromComboBox(cbType);
        H_VariableFixedGlazingExpression* varFixedGlazingExpr = GetVarFixedGlazingExpr();
        // GENERAL, DREIFACH, KUIENSEL_SINGLE_GLAZING and AIR show the price row; every other type
        // hides the price row and every U-value control.
        switch (iDFromComboBox)
        {
          case FixedGlazingType.GENERAL:
          case FixedGlazingType.DREIFACH:
          case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
          // AIR enters this branch and gets price, Ug, Tl and g marked visible. The inner switches
          // then fall to their defaults and hide GBX_Uvalues, so only the price row actually shows
          // for AIR.
          case FixedGlazingType.AIR:
            {
              lblPrice.Visible = true;
              tbPrice.Visible = true;
              lblCurrency.Visible = true;
              HN_Translation hN_Translation = new HN_Translation("SOLARFACT");
              int ugLabelIndex;
              // Same caption rule as in InitControlsFromObject: index 2 for single glazing, 12 for
              // the others.
              if (iDFromComboBox != FixedGlazingType.KUIENSEL_SINGLE_GLAZING)
              {
                ugLabelIndex = 12;
              }
              else
              {
                ugLabelIndex = 2;
              }

              int index = ugLabelIndex;
              lblUg.Text = hN_Translation.InitTranslateTransStatic(lblUg, index, lblUg.Text);
              hN_Translation?.Dispose();
              // This is set even for AIR, but it has no visible effect there because the group box
              // is hidden further down.
              TXT_Psi.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
              tbUg.Visible = true;
              lblTl.Visible = true;
              lblTlUnity.Visible = true;
              tbTl.Visible = true;
              lblg.Visible = true;
              lblgUnity.Visible = true;
              tbg.Visible = true;
              switch (iDFromComboBox)
              {
                case FixedGlazingType.GENERAL:
                case FixedGlazingType.DREIFACH:
                case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
                  lblUg.Visible = true;
                  break;
                default:
                  lblUg.Visible = false;
                  break;
              }

              switch (iDFromComboBox)
              {
                case FixedGlazingType.GENERAL:
                case FixedGlazingType.DREIFACH:
                case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
                  lblUgUnity.Visible = true;
                  break;
                default:
                  lblUgUnity.Visible = false;
                  break;
              }

              switch (iDFromComboBox)
              {
                case FixedGlazingType.GENERAL:
                case FixedGlazingType.DREIFACH:
                case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
                  LB_Psi.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
                  break;
                default:
                  LB_Psi.Visible = false;
                  break;
              }

              switch (iDFromComboBox)
              {
                case FixedGlazingType.GENERAL:
                case FixedGlazingType.DREIFACH:
                case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
                  LB_PsiUnit.Visible = !global::Module1.pjf(global::Module1.UValueConfig());
                  break;
                default:
                  LB_PsiUnit.Visible = false;
                  break;
              }

              lblAlphaPS.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
              lblAlphaPSUnity.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
              tbAlphaPS.Visible = iDFromComboBox == FixedGlazingType.GENERAL;
              switch (iDFromComboBox)
              {
                case FixedGlazingType.GENERAL:
                case FixedGlazingType.DREIFACH:
                case FixedGlazingType.KUIENSEL_SINGLE_GLAZING:
                  GBX_Uvalues.Visible = true;
                  break;
                default:
                  GBX_Uvalues.Visible = false;
                  break;
              }

              break;
            }
          default:
            lblPrice.Visible = false;
            tbPrice.Visible = false;
            lblCurrency.Visible = false;
            lblUg.Visible = false;
            lblUgUnity.Visible = false;
            TXT_Psi.Visible = false;
            LB_Psi.Visible = false;
            LB_PsiUnit.Visible = false;
            tbUg.Visible = false;
            lblTl.Visible = false;
            lblTlUnity.Visible = false;
            tbTl.Visible = false;
            lblg.Visible = false;
            lblgUnity.Visible = false;
            tbg.Visible = false;
            lblAlphaPS.Visible = false;
            lblAlphaPSUnity.Visible = false;
            tbAlphaPS.Visible = false;
            GBX_Uvalues.Visible = false;
            break;
        }

        // Writes the chosen type into the expression first. InitControlsFromObject then reloads
        // from it and recomputes visibility, and it sets the refresh flag so RefreshNode below
        // acts.
        global::Module1.nqq(varFixedGlazingExpr, iDFromComboBox);
        InitControlsFromObject();
        RefreshNode();
      }
    }

    /// <summary>
    /// Controls are written back before global::Module1.nqr works on the expression, and reloaded from it
    /// afterwards; reversing this loses unsaved edits or shows stale values.
    /// </summary>
    private unsafe void btnEditType_DoClick()
    {
      H_VariableFixedGlazingExpression* varFixedGlazingExpr = GetVarFixedGlazingExpr();
      SaveControlsToObjects();
      global::Module1.nqr(varFixedGlazingExpr);
      InitControlsFromObject();
      RefreshNode();
    }

    private void btnEditType_Click(object sender, EventArgs e)
    {
      // BeginInvoke queues the work on the message loop, so saving, editing and reloading run
      // after this click handler has returned.
      MFCallBack method = btnEditType_DoClick;
      BeginInvoke(method);
    }

    /// <summary>
    /// Shared TextChanged handler. During a load the flag is false, so it does nothing then.
    /// </summary>
    private void tbPrice_TextChanged(object sender, EventArgs e)
    {
      RefreshNode();
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      // Disposing releases the designer components and then the user hook. The finalizer path only
      // runs the hook, because managed components may already be collected. Either way,
      // base.Dispose runs through finally even if the cleanup throws.
      if (disposing)
      {
        try
        {
          Dispose_FINAL();
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
      else
      {
        try
        {
          Dispose_UserCode();
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
    }
  }

}
