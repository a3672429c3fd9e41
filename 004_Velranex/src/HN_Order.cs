using System;
using Velranex;

/// <summary>
/// An order to a supplier: its addresses, dates and number, its articles (HN_OrderArticleList)
/// and totals, all kept in the kernel's order. A split order names the order it was split from.
/// </summary>
public class HN_Order : HN_EditedObject
{
	private unsafe H_OrderNew* m_pOrder;
	private HN_OrderArticleList m_ArticleList;

	public HN_Order(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_ORDER, manager)
	{
		SupplierAddress = new HN_Address();
		DeliveryAddress = new HN_Address();
	}

	#region Values of the order

	/// <summary>0 for an order of a job; the other kinds (accumulated, split) show their origin.</summary>
	public int OrderType { get; set; }

	public string CustomNum { get; set; } = "";

	public HN_Address SupplierAddress { get; set; }

	public HN_Address DeliveryAddress { get; set; }

	public string SupplierAddressName { get; set; } = "";

	public DateTime CreationDate { get; set; } = DateTime.Today;

	public DateTime LastOrderDate { get; set; } = DateTime.Today;

	public DateTime ExpectedDepartureDate { get; set; } = DateTime.Today;

	public double TotalPrice { get; private set; }

	public double TotalPriceWithDiscounts { get; private set; }

	public double TotalWeight { get; private set; }

	public double ProfileWeight { get; private set; }

	public int LinesCount { get; private set; }

	public int BarsCount { get; private set; }

	#endregion

	public override IDlg_WU_ManagedAncestor LocalForm
	{
		get
		{
			if (m_LocalForm == null)
			{
				m_LocalForm = new Dlg_WU_Order(this, m_pManager);
			}
			return m_LocalForm;
		}
	}

	/// <summary>The articles of the order, read from the kernel's order when first asked for.</summary>
	public HN_OrderArticleList ArticleList
	{
		get
		{
			if (m_ArticleList == null)
			{
				m_ArticleList = new HN_OrderArticleList(m_pManager, this);
			}
			return m_ArticleList;
		}
	}

	public unsafe H_OrderNew* GetOrder()
	{
		if (m_pOrder == null && GetHPObject() != null)
		{
			m_pOrder = Module1.H_OrderNew_Get(GetHPObject());
		}
		return m_pOrder;
	}

	/// <summary>The id of the order this one was split from (its own code when it was not split).</summary>
	public HN_DbId ParentIdCodeP()
	{
		return new HN_DbId(TypeObject, ParentCode);
	}

	public void SaveVELRANEXObjectToDB()
	{
		SaveVELRANEXObjectToDB(true);
	}

	/// <summary>Stores the order's articles with the order.</summary>
	public unsafe void SaveChildObject(bool bWithSecondLevel)
	{
		if (GetOrder() != null)
		{
			Module1.H_OrderNew_SaveArticles(GetOrder());
		}
	}

	/// <summary>Prices are shown again in the currency of the order's calculation table.</summary>
	public unsafe void RestoreDefaultOutputCurrency()
	{
		if (GetOrder() != null)
		{
			Module1.H_OrderNew_RestoreDefaultOutputCurrency(GetOrder());
		}
	}

	/// <summary>Has the kernel price the order's articles again, then reads its totals.</summary>
	public unsafe void UpdatePrice(int a_bForce, int bWithErrorMsg)
	{
		if (GetOrder() != null)
		{
			Module1.H_OrderNew_UpdatePrice(GetOrder(), a_bForce, bWithErrorMsg);
		}
		ReadTotalValuesFromVELRANEXObject();
	}

	public unsafe void ReadTotalValuesFromVELRANEXObject()
	{
		H_OrderNew* order = GetOrder();
		if (order == null)
		{
			return;
		}
		TotalPrice = Module1.H_OrderNew_Total(order, "Price");
		TotalPriceWithDiscounts = Module1.H_OrderNew_Total(order, "PriceWithDiscounts");
		TotalWeight = Module1.H_OrderNew_Total(order, "Weight");
		ProfileWeight = Module1.H_OrderNew_Total(order, "ProfileWeight");
		LinesCount = (int)Module1.H_OrderNew_Total(order, "Lines");
		BarsCount = (int)Module1.H_OrderNew_Total(order, "Bars");
	}

	public override void Close()
	{
		if (m_ArticleList != null)
		{
			m_ArticleList.Dispose();
			m_ArticleList = null;
		}
		base.Close();
	}
}
