/*
 * Wraps a length-article order record: EditArticle opens Dlg_WF_OrderLengthArticle and returns 1
 * on OK, 0 otherwise, and the two IsModified properties read and write the record behind Item via
 * the base accessors.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderLengthArticle : HN_OrderArticle
{
	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		Dlg_WF_OrderLengthArticle oDlg = new Dlg_WF_OrderLengthArticle(m_pManager, this, aCurrentList, false);

		if(oDlg != null)
		{
			if(oDlg.ShowDialog() == DialogResult.OK)
			{
				result = 1;
			}
			
			oDlg.Dispose();
		}

		return result;
	}

	#region Properties

	public unsafe Int32 IsModifiedArticleId
	{
		get
		{
			// Item is reinterpreted as an H_OrderLengthArticle pointer; it must point at a record
			// of that type.
			return this.GetModifiedArticleId((H_OrderLengthArticle *)this.Item);
		}
		set
		{
			this.SetModifiedArticleId((H_OrderLengthArticle *)this.Item, value);
		}
	}

	public unsafe Int32 IsModifiedSfId
	{
		get
		{
			return this.GetModifiedSfId((H_OrderLengthArticle *)this.Item);
		}
		set
		{
			this.SetModifiedSfId((H_OrderLengthArticle *)this.Item, value);
		}
	}

	#endregion Properties
}
