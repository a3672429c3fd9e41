/*
 * Every text lookup goes through TransStatic, which asks the static
 * Translation.syrotecTranslationInterface for text number code in the group stored at
 * construction, and returns the caller's default when no interface is set. The control helpers
 * pass the control's current text as that default and write the result back, so a control keeps
 * its designer text when nothing is available. The string-returning helpers ignore the control
 * argument and only return the text. The editing region hooks mouse and expand handlers from the
 * same interface onto a control collection, tagging each with this group. The interface is read
 * again on every call, so it may be assigned after this object is created.
 */
using System.Windows.Forms;
using Presentation.Winforms.Translation;

/// <summary>
/// The texts of one dialog (its language text group, for example "LIC_DLG") in the program's
/// language. Each text is looked up by its number in the group; a text the group lacks keeps the
/// default the caller gives. The lookup goes through the program's translation interface.
/// </summary>
public class HN_Translation : HN_Object
{
	/// <summary>
	/// The group name passed to every interface call. It is set once in the constructor and never
	/// changed.
	/// </summary>
	private readonly string m_sLanguageText;

	public HN_Translation(string languageText)
	{
		m_sLanguageText = languageText;
	}

	public string LanguageText => m_sLanguageText;

	/// <summary>The texts of the order split criteria (group "WF_SPLITOR").</summary>
	public enum fn_SplitOrderCriteria
	{
		BTN_DELETE_CURRENT_CRITERIA = 1,
		BTN_ADD_NEW_CRITERIA = 2,
	}

	#region Texts

	/// <summary>
	/// With no interface this returns defaultText untouched; for example, group "LIC_DLG", code 3
	/// and default "OK" give "OK". Otherwise whatever TranslateMessage returns is passed through as
	/// is.
	/// </summary>
	public string TransStatic(int code, string defaultText)
	{
		// Copying the static into a local makes the null check and the call use the same instance,
		// even if the static is reassigned in between.
		Translation engine = Translation.syrotecTranslationInterface;
		return engine == null ? defaultText : engine.TranslateMessage(m_sLanguageText, code, defaultText);
	}

	/// <summary>
	/// These three are plain aliases and give exactly TransStatic's result.
	/// </summary>
	public string TransMess(int code, string defaultText) => TransStatic(code, defaultText);

	public string TransDefButton(int code, string defaultText) => TransStatic(code, defaultText);

	public string GetTransText(int code, string defaultText) => TransStatic(code, defaultText);

	#endregion

	#region Texts of controls: the control keeps its own text as the default

	/// <summary>
	/// The control's current Text is both the default and the target. If nothing translates the
	/// code, the text is left as it was. A second call passes the already translated text as the
	/// default.
	/// </summary>
	private void SetText(Control control, int code)
	{
		control.Text = TransStatic(code, control.Text);
	}

	public void Translate(Control control, int code) => SetText(control, code);

	/// <summary>
	/// Only the form's own caption is set here; its child controls are left untouched.
	/// </summary>
	public void TranslateControls(Form form, int code) => SetText(form, code);

	public void Trans(Control control, int code) => SetText(control, code);

	/// <summary>
	/// ToolStripItem and DataGridViewColumn do not derive from Control, so they need their own
	/// overloads, which use Text and HeaderText respectively.
	/// </summary>
	public void Trans(ToolStripItem item, int code)
	{
		item.Text = TransStatic(code, item.Text);
	}

	public void Trans(DataGridViewColumn column, int code)
	{
		column.HeaderText = TransStatic(code, column.HeaderText);
	}

	public void TransFormSM(Form form, int code) => SetText(form, code);

	public void TransLabelSM(Control label, int code) => SetText(label, code);

	public void TransGroupBoxSM(Control groupBox, int code) => SetText(groupBox, code);

	public void TransCheckBoxSM(Control checkBox, int code) => SetText(checkBox, code);

	public void TransRadioButtonSM(Control radioButton, int code) => SetText(radioButton, code);

	public void TransTabPageSM(Control tabPage, int code) => SetText(tabPage, code);

	public void TransTextBoxSM(Control textBox, int code) => SetText(textBox, code);

	public void SafeSetFormText(Form form, int code) => SetText(form, code);

	public void SafeSetLabelText(Control label, int code) => SetText(label, code);

	public void SafeSetTabPageText(Control tabPage, int code) => SetText(tabPage, code);

	public void TranslateLabel(Control label, int code) => SetText(label, code);

	public void TranslateGroupBox(Control groupBox, int code) => SetText(groupBox, code);

	public void TranslateRadioButton(Control radioButton, int code) => SetText(radioButton, code);

	public void TranslateForm(Form form, int code) => SetText(form, code);

	public void TranslateFormTitle(Form form, int code) => SetText(form, code);

	/// <summary>
	/// This is the ListView column header, not a grid column, so its Text is what gets replaced.
	/// </summary>
	public void TranslateColumnHeader(System.Windows.Forms.ColumnHeader column, int code)
	{
		column.Text = TransStatic(code, column.Text);
	}

	#endregion

	#region Texts of controls returned to the caller

	/// <summary>
	/// In this region the control, item or column argument is never used or written to, so the
	/// caller must assign the returned string itself.
	/// </summary>
	public string InitTranslateTransStatic(Control control, int code, string defaultText) => TransStatic(code, defaultText);

	public string InitTranslateTransStatic(ToolStripItem item, int code, string defaultText) => TransStatic(code, defaultText);

	public string InitTranslateTransStatic(DataGridViewColumn column, int code, string defaultText) => TransStatic(code, defaultText);

	public string InitTranslateTransButton(Control control, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransTextBox(Control control, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransColumnHeader(DataGridViewColumn column, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransGridColumn(DataGridViewColumn column, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransImageColumn(DataGridViewColumn column, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransRadioButton(Control radioButton, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransTabPage(Control tabPage, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransForm(Form form, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransTextBoxText(Control textBox, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransGroupBox(Control groupBox, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransPanel(Control panel, int code, string defaultText) => TransStatic(code, defaultText);

	public string TransToolStripItem(ToolStripItem item, int code, string defaultText) => TransStatic(code, defaultText);

	#endregion

	#region Editing the texts in the running program

	/// <summary>
	/// Hooks the controls so that the translation interface can offer to edit their texts with
	/// the mouse.
	/// </summary>
	public void InitEventOnTranslationControls(Control.ControlCollection controls)
	{
		// With no interface set, nothing is hooked and no exception is raised.
		Translation engine = Translation.syrotecTranslationInterface;
		// The lambdas capture this engine instance and the group name, so these handlers keep
		// using this instance even if the static is later replaced. The header-column handler
		// instead reads the static afresh on each click.
		engine?.InitEventOnTranslationControls(controls,
			(s, e) => engine.TranslationAncestor_MouseDown(s, e, m_sLanguageText),
			HN_Translation_MouseDownHeaderColumn,
			(s, e) => engine.TranslationAncestor_ExpandedChanged(s, e, m_sLanguageText),
			m_sLanguageText);
	}

	/// <summary>
	/// This gives exactly the same hooking as InitEventOnTranslationControls.
	/// </summary>
	public void InitEventOnTranslationControlsWU(Control.ControlCollection controls) => InitEventOnTranslationControls(controls);

	public void HN_Translation_MouseDownHeaderColumn(object sender, DataGridViewCellMouseEventArgs e)
	{
		// With no interface set when the click happens, the click is ignored.
		Translation.syrotecTranslationInterface?.TranslationAncestor_MouseDownHeaderColumn(sender, e, m_sLanguageText);
	}

	#endregion
}
