using System;

public partial class HN_OrderArticleList
{
	/// <summary>
	/// Makes an article for each item of the order's four article lists: length articles (type 5),
	/// piece articles (6), fixed glazings (25) and vulcanized frames (30).
	/// </summary>
	private unsafe void InitList()
	{
		H_OrderNew* order = GetCurrOrderNewP();
		if (order == null)
		{
			return;
		}
		AddArticles(Module1.ocx(order), (VELRANEX_pt_type)5, () => new HN_OrderLengthArticle());
		AddArticles(Module1.ocw(order), (VELRANEX_pt_type)6, () => new HN_OrderPieceArticle());
		AddArticles(Module1.ocv(order), (VELRANEX_pt_type)25, () => new HN_OrderFixedGlazing());
		AddArticles(Module1.ocu(order), (VELRANEX_pt_type)30, () => new HN_OrderVulcanizedFrame());
	}

	private unsafe void AddArticles(void* list, VELRANEX_pt_type type, Func<HN_OrderArticle> create)
	{
		int count = Module1.List_Count((H_List*)list);
		for (int i = 0; i < count; i++)
		{
			HN_OrderArticle article = create();
			article.Item = (H_OrderArticle*)Module1.List_Get((H_List*)list, i);
			article.TypeObject = type;
			article.m_pManager = Manager;
			AddItem(article);
		}
	}
}
