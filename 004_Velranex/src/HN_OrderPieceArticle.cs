/*
 * Wraps a piece-article order record: EditArticle opens Dlg_WF_OrderPieceArticle and reports 1 on
 * OK, 0 otherwise, and three IsModified properties forward gets and sets to the base accessors
 * with Item cast to H_OrderPieceArticle.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderPieceArticle : HN_OrderArticle
{
	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		Dlg_WF_OrderPieceArticle oDlg = new Dlg_WF_OrderPieceArticle(this.m_pManager, this, aCurrentList, false);

		if(oDlg != null)
		{
			if(oDlg.ShowDialog() == DialogResult.OK)
			{
				result = 1;
			}

			// The dialog is disposed after ShowDialog returns, whatever the result.
			oDlg.Dispose();
		}

		return result;
	}

	#region Properties

	public unsafe Int32 IsModifiedArticleId
	{
		get
		{
			return this.GetModifiedArticleId((H_OrderPieceArticle *)this.Item);
		}
		set
		{
			this.SetModifiedArticleId((H_OrderPieceArticle *)this.Item, value);
		}
	}

	public unsafe Int32 IsModifiedSfId
	{
		get
		{
			return this.GetModifiedSfId((H_OrderPieceArticle *)this.Item);
		}
		set
		{
			this.SetModifiedSfId((H_OrderPieceArticle *)this.Item, value);
		}
	}

	public unsafe Int32 IsModifiedPackUnit
	{
		get
		{
			// Like the other flags, no value is cached; each access goes to the record.
			return this.GetModifiedPackUnit((H_OrderPieceArticle *)this.Item);
		}
		set
		{
			this.SetModifiedPackUnit((H_OrderPieceArticle *)this.Item, value);
		}
	}

	#endregion Properties
}
