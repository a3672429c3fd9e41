/*
 * Answers every translation request by asking the kernel for a text under a language text name and
 * a code. When nothing comes back, it falls back to a given default or to the component's current
 * text. Begin stores the language text that most overloads use and End clears it, so those
 * overloads need a Begin first. Only the overload that takes its own language text works without
 * one. Init installs a single instance as the shared interface.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EvnoroComponents;
using Presentation.Winforms.Translation;

/// <summary>
/// The program's translation interface: looks each text up in the kernel's language texts of the
/// program's language, by group and number. A text the kernel does not hold keeps its default, or
/// the component's own text.
/// </summary>
public class HN_FlyTranslation : Translation
{
	/// <summary>
	/// Set by Begin and cleared by End; read by every overload that has no language text parameter.
	/// </summary>
	private string m_sLanguageText;

	/// <summary>
	/// Makes this the interface that every dialog translates through, under both names the parts
	/// read it by.
	/// </summary>
	public static void Init()
	{
		syrotecTranslationInterface = new HN_FlyTranslation();
		// Both names hold the same instance, so a Begin made through one is seen through the
		// other.
		amadeusTranslationInterface = syrotecTranslationInterface;
	}

	private static unsafe string Lookup(string languageText, int code, string defaultText)
	{
		string text = global::Module1.LanguageText_Get(languageText, code);
		// A null or empty kernel text counts as missing, so the default wins; for example, a code
		// with no entry returns the component's own text unchanged.
		return string.IsNullOrEmpty(text) ? defaultText : text;
	}

	public override void Begin(string dictionary)
	{
		m_sLanguageText = dictionary;
	}

	public override void End()
	{
		m_sLanguageText = null;
	}

	public override string TranslateMessage(int pcode, string pdefault) => Lookup(m_sLanguageText, pcode, pdefault);

	/// <summary>
	/// Ignores the stored language text, so it works outside a Begin and End pair.
	/// </summary>
	public override string TranslateMessage(string pLanguageText, int pcode, string pdefault) => Lookup(pLanguageText, pcode, pdefault);

	public override string TranslateComponent(ExpandablePanel pcomp, int pcode) => Lookup(m_sLanguageText, pcode, pcomp.Text);

	public override string TranslateComponent(ButtonItem pbutton, int pcode) => Lookup(m_sLanguageText, pcode, pbutton.Text);

	public override string TranslateComponent(CheckBoxItem pcheckbox, int pcode) => Lookup(m_sLanguageText, pcode, pcheckbox.Text);

	public override string TranslateComponent(DevComponents.AdvTree.ColumnHeader columnHeader, int pcode) => Lookup(m_sLanguageText, pcode, columnHeader.Text);

	public override string TranslateComponent(ToolStripButton tsButton, int pcode) => Lookup(m_sLanguageText, pcode, tsButton.Text);

	/// <summary>
	/// A column has no Text to fall back on, so its header text is the default.
	/// </summary>
	public override string TranslateComponent(DataGridViewColumn pdata, int pcode) => Lookup(m_sLanguageText, pcode, pdata.HeaderText);

	public override string TranslateComponent(GroupBox pbox, int pcode) => Lookup(m_sLanguageText, pcode, pbox.Text);

	public override string TranslateComponent(VelranexCheckBox pbox, int pcode) => Lookup(m_sLanguageText, pcode, pbox.Text);

	public override string TranslateComponent(VelranexButton pbutton, int pcode) => Lookup(m_sLanguageText, pcode, pbutton.Text);

	public override string TranslateComponent(Button pbutton, int pcode) => Lookup(m_sLanguageText, pcode, pbutton.Text);

	public override string TranslateComponent(Form pform, int pcode) => Lookup(m_sLanguageText, pcode, pform.Text);

	public override string TranslateComponent(VelranexRadioButton pbutton, int pcode) => Lookup(m_sLanguageText, pcode, pbutton.Text);

	public override string TranslateComponent(VelranexPanelV2 ppanel, int pcode) => Lookup(m_sLanguageText, pcode, ppanel.Text);

	public override string TranslateComponent(TreeNode ptree, int pcode) => Lookup(m_sLanguageText, pcode, ptree.Text);

	public override string TranslateComponent(VelranexLabel plabel, int pcode) => Lookup(m_sLanguageText, pcode, plabel.Text);

	public override string TranslateComponent(GroupPanel pGroupPanel, int pcode) => Lookup(m_sLanguageText, pcode, pGroupPanel.Text);

	public override string TranslateComponent(LabelX plabelX, int pcode) => Lookup(m_sLanguageText, pcode, plabelX.Text);

	public override string TranslateComponent(Label plabelX, int pcode) => Lookup(m_sLanguageText, pcode, plabelX.Text);

	public override string TranslateComponent(ListViewItem pListViewItem, int pcode) => Lookup(m_sLanguageText, pcode, pListViewItem.Text);

	public override string TranslateComponent(ToolStripMenuItem pTsmi, int pcode) => Lookup(m_sLanguageText, pcode, pTsmi.Text);

	/// <summary>
	/// Overloads are picked by compile-time type, so this one only serves controls declared as a
	/// type with no more specific overload above.
	/// </summary>
	public override string TranslateComponent(Control pControl, int pcode) => Lookup(m_sLanguageText, pcode, pControl.Text);
}
