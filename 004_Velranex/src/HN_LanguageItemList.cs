using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms.Translation;

/// <summary>
/// A text kept in several languages (the name of a role, for example). The text of the program's
/// current language is read and written; brand data (code "K") and the user's own data keep their
/// texts apart.
/// </summary>
public class HN_LanguageItemList : LanguageItemListWrapper
{
	private readonly Dictionary<eLanguageCode, string> m_BrandTexts = new Dictionary<eLanguageCode, string>();
	private readonly Dictionary<eLanguageCode, string> m_UserTexts = new Dictionary<eLanguageCode, string>();

	private static eLanguageCode CurrentLanguage()
	{
		return HN_UserConfiguration.GetInstance().GetProgramLanguage();
	}

	private Dictionary<eLanguageCode, string> Texts(bool aIsCodeK)
	{
		return aIsCodeK ? m_BrandTexts : m_UserTexts;
	}

	public override void SetTextInCurrentLanguage(string text, bool aIsCodeK)
	{
		Texts(aIsCodeK)[CurrentLanguage()] = text;
	}

	public override string GetTextInCurrentLanguage(bool aIsCodeK)
	{
		return Texts(aIsCodeK).TryGetValue(CurrentLanguage(), out string text) ? text : "";
	}

	public override LanguageItemListWrapper CreateNewLanguageItemList()
	{
		return new HN_LanguageItemList();
	}

	public override void CopyFrom(LanguageItemListWrapper languageItemList)
	{
		if (languageItemList is HN_LanguageItemList other)
		{
			m_BrandTexts.Clear();
			m_UserTexts.Clear();
			foreach (KeyValuePair<eLanguageCode, string> text in other.m_BrandTexts)
			{
				m_BrandTexts[text.Key] = text.Value;
			}
			foreach (KeyValuePair<eLanguageCode, string> text in other.m_UserTexts)
			{
				m_UserTexts[text.Key] = text.Value;
			}
		}
	}

	/// <summary>Lets the user edit the user's texts, one row per language; true when confirmed.</summary>
	public override bool EditLanguageItemList()
	{
		using (Form form = new Form())
		using (DataGridView grid = new DataGridView())
		using (Button ok = new Button())
		using (Button cancel = new Button())
		{
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.Columns.Add("Language", "Language");
			grid.Columns.Add("Text", "Text");
			grid.Columns[0].ReadOnly = true;
			eLanguageCode current = CurrentLanguage();
			if (!m_UserTexts.ContainsKey(current))
			{
				m_UserTexts[current] = "";
			}
			foreach (KeyValuePair<eLanguageCode, string> text in m_UserTexts)
			{
				grid.Rows.Add(text.Key, text.Value);
			}
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Dock = DockStyle.Bottom;
			form.Controls.Add(grid);
			form.Controls.Add(ok);
			form.Controls.Add(cancel);
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.StartPosition = FormStartPosition.CenterParent;
			if (form.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			foreach (DataGridViewRow row in grid.Rows)
			{
				m_UserTexts[(eLanguageCode)row.Cells[0].Value] = (string)row.Cells[1].Value ?? "";
			}
			return true;
		}
	}
}
