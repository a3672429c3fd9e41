/*
 * Wraps a vulcanized-frame order record: EditArticle opens its dialog and returns 1 on OK, and the
 * string properties read fields of the record behind Item, cast to H_OrderVulcanizedFrame.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion


public class HN_OrderVulcanizedFrame : HN_OrderArticle
{
	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		Dlg_WF_OrderVulcanizedFrame oDlg = new Dlg_WF_OrderVulcanizedFrame(m_pManager, this, aCurrentList, false);

		if(oDlg != null)
		{
			if(oDlg.ShowDialog() == DialogResult.OK)
			{
				result = 1;
			}
			
			oDlg.Dispose();
		}

		return result	;
	}

	#region Properties

	public override unsafe String Code
	{
		get
		{
			// Code is taken from the form-sheet field, so it always equals FormSheet.
			return HN_Manager.Char_To_String(this.GetChars(this.GetFormSheet((H_OrderVulcanizedFrame *)this.Item)));
		}
	}

	public unsafe String FormSheet
	{
		get
		{
			return HN_Manager.Char_To_String(this.GetChars(this.GetFormSheet((H_OrderVulcanizedFrame *)this.Item)));
		}
	}

	public override unsafe String Lettering
	{
		get
		{
			// Each read converts afresh via GetChars and HN_Manager.Char_To_String; nothing is
			// cached.
			return HN_Manager.Char_To_String(this.GetChars(this.GetLettering((H_OrderVulcanizedFrame *)this.Item)));
		}
	}

				
	#endregion Properties
}
