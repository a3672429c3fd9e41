/*
 * Represents a surface article whose EditArticle shows no dialog and always returns 0. Both
 * IsModified properties always read 0, and their setters discard the value.
 */
using Velranex;

#region USING

using System;
using System.Windows.Forms;
#endregion

public class HN_OrderSurfaceArticle : HN_OrderArticle
{

	/// <summary>
	/// Artikel ändern (mit Dialog).
	/// </summary>
	/// <param name="aCurrentList">Currently set article list.</param>
	public override int EditArticle(HN_OrderArticleList aCurrentList)
	{
		Int32 result = 0;

		return result;
	}

	#region Properties

	public Int32 IsModifiedArticleId
	{
		get
		{
			Int32 ret = 0;

			return ret;
		}
		set
		{
		}
	}

	public Int32 IsModifiedSfId
	{
		get
		{
			Int32 ret = 0;

			return ret;
		}
		set
		{
		}
	}

	#endregion Properties
}
