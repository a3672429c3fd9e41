/*
 * Wraps a fixed-glazing order record: EditArticle opens a dialog, and the text properties read
 * fields of the record behind Item, cast to H_OrderFixedGlazing, on every access.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderFixedGlazing : HN_OrderArticle
{

	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		Dlg_WF_OrderFixedGlazing oDlg = new Dlg_WF_OrderFixedGlazing(m_pManager, this, aCurrentList);

		if(oDlg != null)
		{
			// Only DialogResult.Yes returns 1.
			if(oDlg.ShowDialog() == DialogResult.Yes)
			{
				result = 1;
			}
			
			oDlg.Dispose();
		}

		return result;
	}

	#region Properties

	public override String Code
	{
		get
		{
			// Fixed text, not read from the record.
			return "-";
		}
	}

	public override unsafe String Lettering
	{
		get
		{
			return HN_Manager.Char_To_String(this.GetChars(this.GetLettering((H_OrderFixedGlazing *)this.Item)));
		}
	}

	public override unsafe String ItemNum
	{
		get
		{
			// Item and job numbers are read from the order item reached through GetOrderItem.
			return HN_Manager.Char_To_String(this.GetChars(this.GetItemNum(this.GetOrderItem((H_OrderFixedGlazing *)this.Item))));
		}
	}
	
	public override unsafe String JobNum
	{
		get
		{
			return HN_Manager.Char_To_String(this.GetChars(this.GetJobNum(this.GetOrderItem((H_OrderFixedGlazing *)this.Item))));	
		}
	}

	#endregion//Properties
}
