using System;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	/// The code of a new (or renamed) object of the permanent data: its library prefix and its
	/// code, and, for a job item, the object it is completed from. The kernel's parameter says
	/// which of these the dialog shows and takes the result.
	/// </summary>
	public partial class Dlg_WF_InputDataCode
	{
		public unsafe Dlg_WF_InputDataCode(HN_Manager manager, VELRANEX_pt_type objectType, H_WinFormInputDataCode* dataCodeParameter)
		{
			InitializeComponent();
			m_pManager = manager;
			m_CurrentObjectType = objectType;
			m_aDataCodeParameter = dataCodeParameter;
			m_pCompletionData = new HN_SelectItemList();
		}

		private unsafe void Dlg_WF_InputDataCode_Load(object sender, EventArgs e)
		{
			HN_Translation translation = new HN_Translation("DBCOND");
			translation.InitEventOnTranslationControls(Controls);
			translation.Dispose();
			Module1.PopulateComboBoxWithSelectList(CB_Library, LibrairieList);
			CB_Library.DropDownWidth = Math.Max(CB_Library.Width, comboBoxWidth());
			string prefix = global::Module1.InputDataCode_Text(m_aDataCodeParameter, "Prefix");
			int library = CB_Library.FindStringExact(prefix);
			if (CB_Library.Items.Count != 0)
			{
				CB_Library.SelectedIndex = library < 0 ? 0 : library;
			}
			TXT_DataCode.Text = global::Module1.InputDataCode_Text(m_aDataCodeParameter, "Code");
			RBTN_PieceArticle.Checked = true;
			FillCompletionData();
			pContentFrom.Visible = false;
			pContentFromType.Visible = false;
			UpdateControlsOnTheUserInterface();
			TXT_DataCode.Focus();
		}

		/// <summary>The objects a new object may be completed from: piece articles or their templates.</summary>
		private unsafe void FillCompletionData()
		{
			CBX_CompletionData.AutoCompleteListSource.Clear();
			CBX_CompletionData.AutoCompleteListSource.AddRange(global::Module1.InputDataCode_CompletionCodes(m_aDataCodeParameter, RBTN_PieceArticleTemplate.Checked));
		}

		private void RBTN_PieceArticle_CheckedChanged(object sender, EventArgs e)
		{
			CBX_CompletionData.Text = "";
			FillCompletionData();
		}

		private void BTN_SelectPicker_DoClick()
		{
			string code = HN_CodePicker.Pick(this, LBL_Code.Text, global::Module1.PermanentData_Codes((int)m_CurrentObjectType));
			if (code != null)
			{
				TXT_DataCode.Text = code;
			}
		}

		private void BTN_SelectPickerCompletion_DoClick()
		{
			string code = HN_CodePicker.Pick(this, LBL_From.Text, CBX_CompletionData.AutoCompleteListSource.ConvertAll(Convert.ToString).ToArray());
			if (code != null)
			{
				CBX_CompletionData.Text = code;
			}
		}

		/// <summary>A code is needed; the prefix, the code and the object completed from go to the kernel's parameter.</summary>
		private unsafe bool ValidateResult()
		{
			string code = TXT_DataCode.Text.Trim();
			if (code.Length == 0)
			{
				HN_Translation translation = new HN_Translation("DBCOND");
				MessageBox.Show(this, translation.TransStatic(9, "__Enter a code."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				translation.Dispose();
				TXT_DataCode.Focus();
				return false;
			}
			global::Module1.InputDataCode_SetText(m_aDataCodeParameter, "Prefix", CB_Library.Text);
			global::Module1.InputDataCode_SetText(m_aDataCodeParameter, "Code", code);
			global::Module1.InputDataCode_SetText(m_aDataCodeParameter, "CompletedFrom", m_JobItemExpanded ? CBX_CompletionData.Text : "");
			global::Module1.InputDataCode_SetText(m_aDataCodeParameter, "FromTemplate", RBTN_PieceArticleTemplate.Checked ? "1" : "0");
			return true;
		}
	}
}
