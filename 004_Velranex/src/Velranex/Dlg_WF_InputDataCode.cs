/*
 * Dialog for entering a data code of up to 50 characters, with a library combo box, picker buttons
 * and an expandable "From" row holding an auto-complete combo box and, for article data codes, a
 * piece-article or template choice. InitializeComponent builds the layout, and
 * UpdateControlsOnTheUserInterface then hides, relabels or disables rows according to the UI type
 * read through the native parameter pointer. Enter or Escape sets the dialog result, and an OK
 * close runs ValidateResult and is cancelled if it fails. Lists are created on first access and
 * disposed on Dispose(true).
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.ExceptionServices;
using EvnoroComponents;
using Presentation.Winforms.CustomControls;
using DevComponents.DotNetBar.Controls;

namespace Velranex
{
	public partial class Dlg_WF_InputDataCode : Form
	{
		private HN_Manager m_pManager;

		private HN_PermanentDataListItem m_pPermanentDataList;

		private HN_SelectItemList m_pLibrairieList;

		private VELRANEX_pt_type m_CurrentObjectType;

		private HN_SelectItemList m_pCompletionData;

		/// <summary>
		/// Native parameter block; UpdateControlsOnTheUserInterface passes it to
		/// Module1.GetInputDataCodeUiType to choose which rows are shown.
		/// </summary>
		private unsafe H_WinFormInputDataCode* m_aDataCodeParameter;

		private string m_sCurrentLibSeparator;

		/// <summary>
		/// Starts false and flips on each expand/collapse click; JobItemExpended exposes it
		/// read-only.
		/// </summary>
		private bool m_JobItemExpanded;

		private Panel PNL_ToolBarTop;

		private Panel panelEx6;

		private Button BT_Cancel;

		private Button BT_Ok;

		private ToolTip toolTip1;

		private ImageList imageList1;

		private FlowLayoutPanel flpContent;

		private Panel pContentCode;

		private Panel pSeparator0;

		private TextBox TXT_DataCode;

		private VelranexComboBox CB_Library;

		private Label LBL_Code;

		private Panel pSeparator2;

		private Button BTN_SelectPicker;

		private Panel pSeparator3;

		private Button BTN_ExpandCollapse;

		private Panel pContentFrom;

		private Panel pSeparator5;

		private Panel pSeparator4;

		private VelranexAutoCompleteCombobox CBX_CompletionData;

		private Label LBL_From;

		private Button BTN_SelectPickerCompletion;

		private Panel pContentSeparatorBottom;

		private Panel pSeparator1;

		private GroupBox GBOX_FromType;

		private RadioButton RBTN_PieceArticle;

		private RadioButton RBTN_PieceArticleTemplate;

		private Panel pContentFromType;

		private IContainer components;

		public HN_SelectItemList LibrairieList
		{
			get
			{
				if (m_pLibrairieList == null)
				{
					m_pLibrairieList = new HN_SelectItemList();
					// The property is re-entered here, but the field is already set, so it returns
					// the same new list, which is then filled with prefixes for the current object
					// type.
					Module1.PopulatePrefixForPermanentData(m_CurrentObjectType, LibrairieList, false);
				}
				return m_pLibrairieList;
			}
		}

		public HN_PermanentDataListItem PermanentData
		{
			get
			{
				if (m_pPermanentDataList == null)
				{
					m_pPermanentDataList = new HN_PermanentDataListItem(true, true);
				}
				return m_pPermanentDataList;
			}
		}

		public bool JobItemExpended => m_JobItemExpanded;

		private void BTN_SelectPickerCompletion_Click(object sender, EventArgs e)
		{
			// BeginInvoke queues the picker work so it runs after this click handler has returned.
			MFCallBack method = BTN_SelectPickerCompletion_DoClick;
            this.BeginInvoke(method);
		}

		private void BTN_SelectPicker_Click(object sender, EventArgs e)
		{
			MFCallBack method = BTN_SelectPicker_DoClick;
            this.BeginInvoke(method);
		}

		private void Dlg_WF_InputDataCode_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// Only an OK close is validated; a failed validation cancels the close so the
				// dialog stays open, while Cancel or Escape close without it.
				int validationFailed = ((!ValidateResult()) ? 1 : 0);
				((CancelEventArgs)(object)e).Cancel = validationFailed != 0;
			}
		}

		private void TXT_DataCode_KeyDown(object sender, KeyEventArgs e)
		{
			// Key 13 is Enter and 27 is Escape; suppressing the key stops the character reaching
			// the control, and setting DialogResult closes the modal dialog. This handler also
			// serves CBX_CompletionData.
			if (e.KeyValue == 13)
			{
				e.SuppressKeyPress = true;
				DialogResult = DialogResult.OK;
			}
			else if (e.KeyValue == 27)
			{
				e.SuppressKeyPress = true;
				DialogResult = DialogResult.Cancel;
			}
		}

		private void BTN_ExpandCollapse_Click(object sender, EventArgs e)
		{
			m_JobItemExpanded = !m_JobItemExpanded;
			// Index 1 is the "CollapsePhase" image shown while expanded, 0 the "ExpandPhase" image
			// shown while collapsed.
			int imageIndex = (m_JobItemExpanded ? 1 : 0);
			int index = imageIndex;
            BTN_ExpandCollapse.Image = imageList1.Images[index];
            pContentFrom.Visible = m_JobItemExpanded;
			int visible;
			// The from-type group appears only when expanded and the object type is
			// TYPE_PC_ARTICLE_DATACODE; collapsing hides it whatever the type.
			if (m_JobItemExpanded)
			{
				int isDataCodeType = ((m_CurrentObjectType == VELRANEX_pt_type.TYPE_PC_ARTICLE_DATACODE) ? 1 : 0);
				visible = isDataCodeType;
			}
			else
			{
				visible = 0;
			}
            pContentFromType.Visible = (byte)visible != 0;
		}

		private void TXT_DataCode_OnTextChanged(object sender, EventArgs e)
		{
			// MaxLength (50) does not limit text assigned in code, so longer text is cut here; a
			// 60-character value keeps its first 50, and the resulting TextChanged finds the
			// length within range and stops.
			if (TXT_DataCode.Text.Length > TXT_DataCode.MaxLength)
			{
                TXT_DataCode.Text = TXT_DataCode.Text.Substring(0, TXT_DataCode.MaxLength);
			}
		}

		private int comboBoxWidth()
		{
			int maxWidth = 0;
			foreach (object item in CB_Library.Items)
			{
				int widest;
				// Width in pixels of the item's text in the combo box font.
				int width = TextRenderer.MeasureText(item.ToString(), CB_Library.Font).Width;
				int widerWidth;
				if (width <= maxWidth)
				{
					widest = maxWidth;
				}
				else
				{
					widerWidth = width;
					widest = widerWidth;
				}
				maxWidth = widest;
			}
			// Widest item plus 20 pixels, e.g. items measuring 40 and 65 give 85; an empty list
			// gives 20.
			return maxWidth + 20;
		}

		private unsafe void UpdateControlsOnTheUserInterface()
		{
			HN_Translation hN_Translation = new HN_Translation("DBCOND");
			E_INPUT_DATA_CODE_UI_TYPE uiType = global::Module1.GetInputDataCodeUiType(m_aDataCodeParameter);
			// UI types not listed here leave the controls as InitializeComponent set them; the
			// disabled case changes only enablement and the completion controls.
			switch (uiType)
			{
			case E_INPUT_DATA_CODE_UI_TYPE.UITYPE_HIDE:
                    pContentFrom.Visible = false;
                    CBX_CompletionData.Text = "";
                    BTN_ExpandCollapse.Visible = false;
                    LBL_Code.Visible = false;
                    pContentFromType.Visible = false;
				break;
			case E_INPUT_DATA_CODE_UI_TYPE.UITYPE_SHOW_FULL:
                    pContentFrom.Visible = false;
                    CBX_CompletionData.Text = "";
                    BTN_ExpandCollapse.Visible = false;
                    LBL_Code.Visible = true;
                    pContentFromType.Visible = false;
				break;
			case E_INPUT_DATA_CODE_UI_TYPE.UITYPE_SHOW_SELECT_ID:
                    pContentFrom.Visible = false;
                    CBX_CompletionData.Text = "";
                    BTN_ExpandCollapse.Visible = false;
                    LBL_Code.Visible = true;
				LBL_Code.Text = hN_Translation.InitTranslateTransStatic(LBL_Code, 7, "__Select Id:");
                    pContentFromType.Visible = false;
				break;
			case E_INPUT_DATA_CODE_UI_TYPE.UITYPE_SHOW_CHANGE_ID:
                    pContentFrom.Visible = false;
                    CBX_CompletionData.Text = "";
                    BTN_ExpandCollapse.Visible = false;
                    LBL_Code.Visible = true;
				LBL_Code.Text = hN_Translation.InitTranslateTransStatic(LBL_Code, 8, "__Change Id to:");
                    pContentFromType.Visible = false;
				break;
			case E_INPUT_DATA_CODE_UI_TYPE.UITYPE_DISABLED:
                    BTN_ExpandCollapse.Visible = false;
                    BTN_ExpandCollapse.Enabled = false;
                    BTN_SelectPickerCompletion.Visible = false;
                    BTN_SelectPickerCompletion.Enabled = false;
                    CBX_CompletionData.Enabled = false;
				break;
			}
			if (hN_Translation != null)
			{
				((IDisposable)hN_Translation).Dispose();
			}
		}

		private void ReleaseManagedResources()
		{
            // The auto-complete entries are cleared before the lists behind the combo boxes are
            // disposed.
            CBX_CompletionData.AutoCompleteListSource.Clear();
			HN_SelectItemList pCompletionData = m_pCompletionData;
			if (pCompletionData != null)
			{
				((IDisposable)pCompletionData).Dispose();
			}
			HN_SelectItemList pLibrairieList = m_pLibrairieList;
			if (pLibrairieList != null)
			{
				((IDisposable)pLibrairieList).Dispose();
				// Setting the field to null means a later LibrairieList read builds and fills a
				// new list.
				m_pLibrairieList = null;
			}
			HN_PermanentDataListItem pPermanentDataList = m_pPermanentDataList;
			if (pPermanentDataList != null)
			{
				((IDisposable)pPermanentDataList).Dispose();
				m_pPermanentDataList = null;
			}
			IContainer container = components;
			if (container != null)
			{
                container.Dispose();
			}
			// Managed release ends with the unmanaged step, so a disposing call runs both.
			ReleaseUnmanagedResources();
		}

		private void ReleaseUnmanagedResources()
		{
		}

		public void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Velranex.Dlg_WF_InputDataCode));
			PNL_ToolBarTop = new System.Windows.Forms.Panel();
			BT_Cancel = new System.Windows.Forms.Button();
			BT_Ok = new System.Windows.Forms.Button();
			panelEx6 = new System.Windows.Forms.Panel();
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			imageList1 = new System.Windows.Forms.ImageList(components);
			flpContent = new System.Windows.Forms.FlowLayoutPanel();
			pContentCode = new System.Windows.Forms.Panel();
			TXT_DataCode = new System.Windows.Forms.TextBox();
			pSeparator1 = new System.Windows.Forms.Panel();
			CB_Library = new EvnoroComponents.VelranexComboBox();
			pSeparator0 = new System.Windows.Forms.Panel();
			LBL_Code = new System.Windows.Forms.Label();
			pSeparator2 = new System.Windows.Forms.Panel();
			BTN_SelectPicker = new System.Windows.Forms.Button();
			pSeparator3 = new System.Windows.Forms.Panel();
			BTN_ExpandCollapse = new System.Windows.Forms.Button();
			pContentFromType = new System.Windows.Forms.Panel();
			GBOX_FromType = new System.Windows.Forms.GroupBox();
			RBTN_PieceArticle = new System.Windows.Forms.RadioButton();
			RBTN_PieceArticleTemplate = new System.Windows.Forms.RadioButton();
			pContentFrom = new System.Windows.Forms.Panel();
			pSeparator5 = new System.Windows.Forms.Panel();
			pSeparator4 = new System.Windows.Forms.Panel();
			LBL_From = new System.Windows.Forms.Label();
			BTN_SelectPickerCompletion = new System.Windows.Forms.Button();
			pContentSeparatorBottom = new System.Windows.Forms.Panel();
			CBX_CompletionData = new Presentation.Winforms.CustomControls.VelranexAutoCompleteCombobox();
			((System.Windows.Forms.Control)PNL_ToolBarTop).SuspendLayout();
			((System.Windows.Forms.Control)flpContent).SuspendLayout();
			((System.Windows.Forms.Control)pContentCode).SuspendLayout();
			((System.Windows.Forms.Control)pContentFromType).SuspendLayout();
			((System.Windows.Forms.Control)GBOX_FromType).SuspendLayout();
			((System.Windows.Forms.Control)pContentFrom).SuspendLayout();
			((System.Windows.Forms.Control)this).SuspendLayout();
			((System.Windows.Forms.Control)PNL_ToolBarTop).BackColor = System.Drawing.SystemColors.Control;
			((System.Windows.Forms.Control)PNL_ToolBarTop).Controls.Add(BT_Cancel);
			((System.Windows.Forms.Control)PNL_ToolBarTop).Controls.Add(BT_Ok);
			((System.Windows.Forms.Control)PNL_ToolBarTop).Controls.Add(panelEx6);
			((System.Windows.Forms.Control)PNL_ToolBarTop).Dock = System.Windows.Forms.DockStyle.Bottom;
			((System.Windows.Forms.Control)PNL_ToolBarTop).Location = new System.Drawing.Point(0, 169);
			((System.Windows.Forms.Control)PNL_ToolBarTop).Name = "PNL_ToolBarTop";
			((System.Windows.Forms.Control)PNL_ToolBarTop).Size = new System.Drawing.Size(510, 35);
			((System.Windows.Forms.Control)PNL_ToolBarTop).TabIndex = 26;
			((System.Windows.Forms.Control)BT_Cancel).AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			((System.Windows.Forms.Control)BT_Cancel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			((System.Windows.Forms.ButtonBase)BT_Cancel).BackColor = System.Drawing.Color.Transparent;
			BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			((System.Windows.Forms.Control)BT_Cancel).ForeColor = System.Drawing.SystemColors.WindowText;
			((System.Windows.Forms.Control)BT_Cancel).Location = new System.Drawing.Point(432, 6);
			((System.Windows.Forms.Control)BT_Cancel).Name = "BT_Cancel";
			((System.Windows.Forms.Control)BT_Cancel).Size = new System.Drawing.Size(75, 23);
			((System.Windows.Forms.Control)BT_Cancel).TabIndex = 7;
			((System.Windows.Forms.ButtonBase)BT_Cancel).Text = "Cancel";
			((System.Windows.Forms.ButtonBase)BT_Cancel).UseVisualStyleBackColor = false;
			((System.Windows.Forms.Control)BT_Ok).AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			((System.Windows.Forms.Control)BT_Ok).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			((System.Windows.Forms.ButtonBase)BT_Ok).BackColor = System.Drawing.Color.Transparent;
			BT_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            BT_Ok.ForeColor = System.Drawing.SystemColors.WindowText;
            BT_Ok.Location = new System.Drawing.Point(351, 6);
            BT_Ok.Name = "BT_Ok";
            BT_Ok.Size = new System.Drawing.Size(75, 23);
            BT_Ok.TabIndex = 6;
            BT_Ok.Text = "Ok";
            BT_Ok.UseVisualStyleBackColor = false;
            panelEx6.Dock = System.Windows.Forms.DockStyle.Top;
            panelEx6.Location = new System.Drawing.Point(0, 0);
            panelEx6.Name = "panelEx6";
            panelEx6.Size = new System.Drawing.Size(510, 2);
            panelEx6.TabIndex = 29;
			imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = System.Drawing.Color.Transparent;
			imageList1.Images.SetKeyName(0, "ExpandPhase.PNG");
			imageList1.Images.SetKeyName(1, "CollapsePhase.PNG");
            flpContent.AutoSize = true;
            flpContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flpContent.Controls.Add(pContentCode);
            flpContent.Controls.Add(pContentFromType);
            flpContent.Controls.Add(pContentFrom);
            flpContent.Controls.Add(pContentSeparatorBottom);
            flpContent.Dock = System.Windows.Forms.DockStyle.Fill;
			flpContent.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flpContent.Location = new System.Drawing.Point(0, 0);
            flpContent.Name = "flpContent";
            flpContent.Size = new System.Drawing.Size(510, 169);
            flpContent.TabIndex = 0;
            pContentCode.Controls.Add(TXT_DataCode);
            pContentCode.Controls.Add(pSeparator1);
            pContentCode.Controls.Add(CB_Library);
            pContentCode.Controls.Add(pSeparator0);
            pContentCode.Controls.Add(LBL_Code);
            pContentCode.Controls.Add(pSeparator2);
            pContentCode.Controls.Add(BTN_SelectPicker);
            pContentCode.Controls.Add(pSeparator3);
            pContentCode.Controls.Add(BTN_ExpandCollapse);
            pContentCode.Location = new System.Drawing.Point(10, 10);
            pContentCode.Margin = new System.Windows.Forms.Padding(10, 10, 3, 3);
            pContentCode.Name = "pContentCode";
            pContentCode.Size = new System.Drawing.Size(488, 22);
            pContentCode.TabIndex = 0;
            TXT_DataCode.BackColor = System.Drawing.SystemColors.Window;
            TXT_DataCode.Dock = System.Windows.Forms.DockStyle.Fill;
            TXT_DataCode.ForeColor = System.Drawing.SystemColors.WindowText;
            TXT_DataCode.Location = new System.Drawing.Point(180, 0);
            TXT_DataCode.MaxLength = 50;
            TXT_DataCode.MinimumSize = new System.Drawing.Size(4, 20);
            TXT_DataCode.Name = "TXT_DataCode";
            TXT_DataCode.Size = new System.Drawing.Size(254, 20);
            TXT_DataCode.TabIndex = 1;
            TXT_DataCode.TextChanged += TXT_DataCode_OnTextChanged;
            TXT_DataCode.KeyDown += TXT_DataCode_KeyDown;
            pSeparator1.Dock = System.Windows.Forms.DockStyle.Left;
            pSeparator1.Location = new System.Drawing.Point(175, 0);
            pSeparator1.Name = "pSeparator1";
            pSeparator1.Size = new System.Drawing.Size(5, 22);
            pSeparator1.TabIndex = 76;
			CB_Library.AutoSizeDropDown = true;
			((DevComponents.DotNetBar.Controls.ComboBoxEx)CB_Library).DisabledBackColor = System.Drawing.SystemColors.Window;
			((DevComponents.DotNetBar.Controls.ComboBoxEx)CB_Library).DisabledForeColor = System.Drawing.SystemColors.WindowText;
			((System.Windows.Forms.ListControl)CB_Library).DisplayMember = "Text";
			((System.Windows.Forms.Control)CB_Library).Dock = System.Windows.Forms.DockStyle.Left;
			((System.Windows.Forms.ComboBox)CB_Library).DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			((System.Windows.Forms.ComboBox)CB_Library).DropDownHeight = 200;
			((System.Windows.Forms.ComboBox)CB_Library).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			((System.Windows.Forms.ComboBox)CB_Library).FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			((DevComponents.DotNetBar.Controls.ComboBoxEx)CB_Library).FocusHighlightColor = System.Drawing.Color.FromArgb(163, 176, 190);
			((System.Windows.Forms.ComboBox)CB_Library).ForeColor = System.Drawing.Color.Black;
			((System.Windows.Forms.ListControl)CB_Library).FormattingEnabled = true;
			((System.Windows.Forms.ComboBox)CB_Library).IntegralHeight = false;
			((DevComponents.DotNetBar.Controls.ComboBoxEx)CB_Library).IsStandalone = false;
			((System.Windows.Forms.ComboBox)CB_Library).ItemHeight = 15;
			((System.Windows.Forms.Control)CB_Library).Location = new System.Drawing.Point(105, 0);
			((System.Windows.Forms.ComboBox)CB_Library).MaxDropDownItems = 60;
			((System.Windows.Forms.Control)CB_Library).Name = "CB_Library";
			((System.Windows.Forms.Control)CB_Library).Size = new System.Drawing.Size(70, 21);
			((System.Windows.Forms.Control)CB_Library).TabIndex = 0;
			((System.Windows.Forms.Control)pSeparator0).Dock = System.Windows.Forms.DockStyle.Left;
			((System.Windows.Forms.Control)pSeparator0).Location = new System.Drawing.Point(100, 0);
			((System.Windows.Forms.Control)pSeparator0).Name = "pSeparator0";
			((System.Windows.Forms.Control)pSeparator0).Size = new System.Drawing.Size(5, 22);
			((System.Windows.Forms.Control)pSeparator0).TabIndex = 73;
			((System.Windows.Forms.Control)LBL_Code).Dock = System.Windows.Forms.DockStyle.Left;
			((System.Windows.Forms.Control)LBL_Code).Location = new System.Drawing.Point(0, 0);
			((System.Windows.Forms.Control)LBL_Code).Name = "LBL_Code";
			((System.Windows.Forms.Control)LBL_Code).Size = new System.Drawing.Size(100, 22);
			((System.Windows.Forms.Control)LBL_Code).TabIndex = 71;
			((System.Windows.Forms.Control)LBL_Code).Text = "__Code:";
			LBL_Code.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            pSeparator2.Dock = System.Windows.Forms.DockStyle.Right;
            pSeparator2.Location = new System.Drawing.Point(434, 0);
            pSeparator2.Name = "pSeparator2";
            pSeparator2.Size = new System.Drawing.Size(5, 22);
            pSeparator2.TabIndex = 2;
            BTN_SelectPicker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            BTN_SelectPicker.BackColor = System.Drawing.Color.Transparent;
            BTN_SelectPicker.Dock = System.Windows.Forms.DockStyle.Right;
            BTN_SelectPicker.Location = new System.Drawing.Point(439, 0);
            BTN_SelectPicker.Name = "BTN_SelectPicker";
            BTN_SelectPicker.Size = new System.Drawing.Size(22, 22);
            BTN_SelectPicker.TabIndex = 2;
            BTN_SelectPicker.TabStop = false;
            BTN_SelectPicker.UseVisualStyleBackColor = false;
            BTN_SelectPicker.Click += BTN_SelectPicker_Click;
            pSeparator3.Dock = System.Windows.Forms.DockStyle.Right;
            pSeparator3.Location = new System.Drawing.Point(461, 0);
            pSeparator3.Name = "pSeparator3";
            pSeparator3.Size = new System.Drawing.Size(5, 22);
            pSeparator3.TabIndex = 3;
            BTN_ExpandCollapse.Dock = System.Windows.Forms.DockStyle.Right;
            BTN_ExpandCollapse.Location = new System.Drawing.Point(466, 0);
            BTN_ExpandCollapse.Name = "BTN_ExpandCollapse";
            BTN_ExpandCollapse.Size = new System.Drawing.Size(22, 22);
            BTN_ExpandCollapse.TabIndex = 3;
            BTN_ExpandCollapse.UseVisualStyleBackColor = true;
            BTN_ExpandCollapse.Click += BTN_ExpandCollapse_Click;
            pContentFromType.Controls.Add(GBOX_FromType);
            pContentFromType.Location = new System.Drawing.Point(10, 50);
            pContentFromType.Margin = new System.Windows.Forms.Padding(10, 15, 3, 10);
            pContentFromType.Name = "pContentFromType";
            pContentFromType.Size = new System.Drawing.Size(488, 35);
            pContentFromType.TabIndex = 75;
            GBOX_FromType.Controls.Add(RBTN_PieceArticle);
            GBOX_FromType.Controls.Add(RBTN_PieceArticleTemplate);
            GBOX_FromType.Dock = System.Windows.Forms.DockStyle.Fill;
            GBOX_FromType.Location = new System.Drawing.Point(0, 0);
            GBOX_FromType.Name = "GBOX_FromType";
            GBOX_FromType.Size = new System.Drawing.Size(488, 35);
            GBOX_FromType.TabIndex = 73;
			GBOX_FromType.TabStop = false;
            GBOX_FromType.Text = "__From type";
            RBTN_PieceArticle.AutoSize = true;
            RBTN_PieceArticle.Location = new System.Drawing.Point(319, 11);
            RBTN_PieceArticle.Name = "RBTN_PieceArticle";
            RBTN_PieceArticle.Size = new System.Drawing.Size(95, 17);
            RBTN_PieceArticle.TabIndex = 1;
            RBTN_PieceArticle.Text = "__Piece article";
            RBTN_PieceArticle.UseVisualStyleBackColor = true;
			RBTN_PieceArticle.CheckedChanged += RBTN_PieceArticle_CheckedChanged;
            RBTN_PieceArticleTemplate.AutoSize = true;
			RBTN_PieceArticleTemplate.Checked = true;
            RBTN_PieceArticleTemplate.Location = new System.Drawing.Point(107, 11);
            RBTN_PieceArticleTemplate.Name = "RBTN_PieceArticleTemplate";
            RBTN_PieceArticleTemplate.Size = new System.Drawing.Size(138, 17);
            RBTN_PieceArticleTemplate.TabIndex = 0;
			RBTN_PieceArticleTemplate.TabStop = true;
            RBTN_PieceArticleTemplate.Text = "__Piece article template";
            RBTN_PieceArticleTemplate.UseVisualStyleBackColor = true;
            pContentFrom.Controls.Add(CBX_CompletionData);
            pContentFrom.Controls.Add(pSeparator5);
            pContentFrom.Controls.Add(pSeparator4);
            pContentFrom.Controls.Add(LBL_From);
            pContentFrom.Controls.Add(BTN_SelectPickerCompletion);
            pContentFrom.Location = new System.Drawing.Point(10, 110);
            pContentFrom.Margin = new System.Windows.Forms.Padding(10, 15, 3, 10);
            pContentFrom.Name = "pContentFrom";
            pContentFrom.Size = new System.Drawing.Size(488, 22);
            pContentFrom.TabIndex = 1;
            pSeparator5.Dock = System.Windows.Forms.DockStyle.Right;
            pSeparator5.Location = new System.Drawing.Point(461, 0);
            pSeparator5.Name = "pSeparator5";
            pSeparator5.Size = new System.Drawing.Size(5, 22);
            pSeparator5.TabIndex = 1;
            pSeparator4.Dock = System.Windows.Forms.DockStyle.Left;
            pSeparator4.Location = new System.Drawing.Point(100, 0);
            pSeparator4.Name = "pSeparator4";
            pSeparator4.Size = new System.Drawing.Size(5, 22);
            pSeparator4.TabIndex = 74;
            LBL_From.Dock = System.Windows.Forms.DockStyle.Left;
            LBL_From.Location = new System.Drawing.Point(0, 0);
            LBL_From.Name = "LBL_From";
            LBL_From.Size = new System.Drawing.Size(100, 22);
            LBL_From.TabIndex = 70;
            LBL_From.Text = "__From:";
            BTN_SelectPickerCompletion.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            BTN_SelectPickerCompletion.BackColor = System.Drawing.Color.Transparent;
            BTN_SelectPickerCompletion.Dock = System.Windows.Forms.DockStyle.Right;
            BTN_SelectPickerCompletion.Location = new System.Drawing.Point(466, 0);
            BTN_SelectPickerCompletion.Name = "BTN_SelectPickerCompletion";
            BTN_SelectPickerCompletion.Size = new System.Drawing.Size(22, 22);
            BTN_SelectPickerCompletion.TabIndex = 5;
            BTN_SelectPickerCompletion.UseVisualStyleBackColor = false;
            BTN_SelectPickerCompletion.Click += BTN_SelectPickerCompletion_Click;
            pContentSeparatorBottom.Location = new System.Drawing.Point(10, 145);
            pContentSeparatorBottom.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            pContentSeparatorBottom.Name = "pContentSeparatorBottom";
            pContentSeparatorBottom.Size = new System.Drawing.Size(488, 10);
            pContentSeparatorBottom.TabIndex = 72;
			CBX_CompletionData.AlwaysSelectedFirst = false;
            CBX_CompletionData.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            CBX_CompletionData.Dock = System.Windows.Forms.DockStyle.Fill;
            CBX_CompletionData.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            CBX_CompletionData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            CBX_CompletionData.FormattingEnabled = true;
			CBX_CompletionData.ImageCompletion = null;
			CBX_CompletionData.ImageItems = null;
            CBX_CompletionData.ItemHeight = 16;
            CBX_CompletionData.Location = new System.Drawing.Point(105, 0);
			CBX_CompletionData.MaxAutoCompleteListItems = -1;
            CBX_CompletionData.Name = "CBX_CompletionData";
            CBX_CompletionData.Size = new System.Drawing.Size(356, 22);
            CBX_CompletionData.TabIndex = 4;
            CBX_CompletionData.KeyDown += TXT_DataCode_KeyDown;
			((System.Windows.Forms.Form)(object)this).AcceptButton = BT_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
			((System.Windows.Forms.Form)(object)this).CancelButton = BT_Cancel;
			((System.Windows.Forms.Control)this).ClientSize = new System.Drawing.Size(510, 204);
            this.Controls.Add(flpContent);
            this.Controls.Add(PNL_ToolBarTop);
			((System.Windows.Forms.Form)(object)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			((System.Windows.Forms.Form)(object)this).Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			((System.Windows.Forms.Form)(object)this).MaximizeBox = false;
			((System.Windows.Forms.Form)(object)this).MinimizeBox = false;
            this.Name = "Dlg_WF_InputDataCode";
			((System.Windows.Forms.Form)(object)this).ShowInTaskbar = false;
			((System.Windows.Forms.Form)(object)this).StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New permanent data";
			FormClosing += Dlg_WF_InputDataCode_FormClosing;
			Load += Dlg_WF_InputDataCode_Load;
            PNL_ToolBarTop.ResumeLayout(false);
            flpContent.ResumeLayout(false);
            pContentCode.ResumeLayout(false);
            pContentCode.PerformLayout();
            pContentFromType.ResumeLayout(false);
            GBOX_FromType.ResumeLayout(false);
            GBOX_FromType.PerformLayout();
            pContentFrom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		/// <summary>
		/// A disposing call releases managed resources, a finalizer call only unmanaged ones; each
		/// finally runs base.Dispose even if the release step throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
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
					ReleaseUnmanagedResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
