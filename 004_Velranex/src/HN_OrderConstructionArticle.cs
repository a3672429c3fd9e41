using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderConstructionArticle : HN_OrderArticle
{
	/// <summary>
	/// The base class is given the construction type for this article.
	/// </summary>
	public unsafe HN_OrderConstructionArticle(H_OrderArticle* a_pOrderArticle, HN_Manager a_Manager)
		: base(a_pOrderArticle, VELRANEX_pt_type.VELRANEX_PT_CONSTRUCTION, a_Manager)
	{
		// The flag becomes true only once every setup step has run, so any exception before that
		// point leaves it false.
		Boolean VelraNexInitialized = false;
		try
        {
			//VELRANEX 8.7.3115 2015-11-30 Rückmeldung #1729520 - Default "- " einfügen Kode
			this.Code = "-";

			VelraNexInitialized = true;
		}
		finally
		{
			// If setup throws, the half-built object is disposed before the exception propagates.
			if(!VelraNexInitialized)
			{
                // Dispose of the class if construction failed.            
                this.Dispose();
            }
		}
	}

	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;
		// Returns 1 only after OK.
		Dlg_WF_OrderConstructionArticle oDlg = new Dlg_WF_OrderConstructionArticle(m_pManager, this, aCurrentList, false);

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
}
