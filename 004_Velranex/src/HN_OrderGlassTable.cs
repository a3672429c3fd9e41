/*
 * Extends the fixed-glazing wrapper with its own edit dialog and five Int32 IsModified properties.
 * Each property forwards to the base accessor with Item cast to H_OrderFixedGlazing, so it uses
 * the parent's record type and inherits Lettering, ItemNum and JobNum.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderGlassTable : HN_OrderFixedGlazing
{

	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		Dlg_WF_OrderGlassTable oDlg = new Dlg_WF_OrderGlassTable(m_pManager, this, aCurrentList, false);

		if(oDlg != null)
		{
			// Returns 1 when the dialog closes with OK and 0 otherwise; the dialog is disposed
			// before returning.
			if(oDlg.ShowDialog() == DialogResult.OK)
			{
				result = 1;
			}
			
			oDlg.Dispose();
		}

		return result	;
	}

	#region Properties

	public unsafe Int32 IsModifiedArticleId
	{
		get
		{
			// Nothing is cached here; each get and set goes to the record through the base
			// accessors.
			return this.GetModifiedArticleId((H_OrderFixedGlazing *)this.Item);
		}
		set
		{
			this.SetModifiedArticleId((H_OrderFixedGlazing *)this.Item, value);
		}
	}

	public unsafe Int32 IsModifiedWidth
	{
		get
		{
			return this.GetModifiedWidth((H_OrderFixedGlazing *)this.Item);
		}
		set
		{
			this.SetModifiedWidth((H_OrderFixedGlazing *)this.Item, value);
		}
	}
	public unsafe Int32 IsModifiedHeight1
	{
		get
		{
			return this.GetModifiedHeight1((H_OrderFixedGlazing *)this.Item);
		}
		set
		{
			this.SetModifiedHeight1((H_OrderFixedGlazing *)this.Item, value);
		}
	}
	public unsafe Int32 IsModifiedHeight2
	{
		get
		{
			return this.GetModifiedHeight2((H_OrderFixedGlazing *)this.Item);
		}
		set
		{
			this.SetModifiedHeight2((H_OrderFixedGlazing *)this.Item, value);
		}
	}
	public unsafe Int32 IsModifiedLettering
	{
		get
		{
			return this.GetModifiedLettering((H_OrderFixedGlazing *)this.Item);
		}
		set
		{
			this.SetModifiedLettering((H_OrderFixedGlazing *)this.Item, value);
		}
	}

	public override String Code
	{
		get
		{
			// Passes through to HN_OrderFixedGlazing.Code, so the result stays "-".
			return base.Code;
		}
	}


	#endregion Properties
}
