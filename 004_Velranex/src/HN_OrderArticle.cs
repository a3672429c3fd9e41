/*
 * Wraps a pointer to a kernel order article and turns its values into display strings by asking
 * the kernel for each field by name. Text fields pass from a kernel string to a character pointer
 * and then to a managed string, while numbers are formatted here. Per-field modification flags are
 * read and written under the same field names. The protected helpers give subclasses that work
 * with other kernel item types the same access. When the parameterless constructor is used, Item
 * must be set before any value is read, since every property passes it to the kernel.
 */
using System;

/// <summary>
/// An article of an order, as the order's article list shows it: the kernel's order article it
/// wraps, its lettering, item and job numbers, quantities and prices, and which of its values the
/// user changed. The kinds (length, piece, construction, fixed glazing, glass table, vulcanized
/// frame, surface) edit it in their own dialog.
/// </summary>
public unsafe class HN_OrderArticle : HN_EditedObject
{
	/// <summary>
	/// Stored as given by the constructor or the Item setter; nothing here checks it for null.
	/// </summary>
	private H_OrderArticle* m_pItem;

	public HN_OrderArticle(H_OrderArticle* a_pOrderArticle, VELRANEX_pt_type a_Type, HN_Manager a_Manager)
		: base(a_Type, a_Manager)
	{
		m_pItem = a_pOrderArticle;
	}

	/// <summary>An article whose kernel item, type and manager the article list sets.</summary>
	public HN_OrderArticle()
	{
	}

	/// <summary>
	/// Lets the article list assign the kernel item after the parameterless constructor.
	/// </summary>
	public H_OrderArticle* Item
	{
		get { return m_pItem; }
		set { m_pItem = value; }
	}

	/// <summary>Edits the article in its dialog; 1 when it was changed.</summary>
	public virtual int EditArticle(HN_OrderArticleList aCurrentList)
	{
		// The base article has no dialog and reports 0, unchanged; only kinds that override it can
		// report 1.
		return 0;
	}

	#region Values of the order article

	/// <summary>
	/// Kinds may override these three text values; the base reads them from Item.
	/// </summary>
	public virtual string Lettering => HN_Manager.Char_To_String(GetChars(Module1.OrderArticle_Text(m_pItem, "Lettering")));

	public virtual string ItemNum => HN_Manager.Char_To_String(GetChars(Module1.OrderArticle_Text(m_pItem, "ItemNum")));

	public virtual string JobNum => HN_Manager.Char_To_String(GetChars(Module1.OrderArticle_Text(m_pItem, "JobNum")));

	public string QuantCalc => Module1.oyw(m_pItem).ToString();

	public string QuantToOrder => Module1.oyx(m_pItem).ToString();

	/// <summary>
	/// The 0.00 format always gives two decimals with the current culture's separator, so 12.5
	/// becomes 12.50 and 3 becomes 3.00.
	/// </summary>
	public string PricePerUnit => Module1.OrderArticle_Value(m_pItem, "PricePerUnit").ToString("0.00");

	public string PriceTotal => Module1.OrderArticle_Value(m_pItem, "PriceTotal").ToString("0.00");

	public string PriceTotalDiscount => Module1.OrderArticle_Value(m_pItem, "PriceTotalDiscount").ToString("0.00");

	public string PaintedFaces => HN_Manager.Char_To_String(GetChars(Module1.OrderArticle_Text(m_pItem, "PaintedFaces")));

	/// <summary>
	/// An int rather than a bool; the getter and setter share the field name QuantToOrder, so the
	/// flag written is the one read.
	/// </summary>
	public int IsModifiedQuantToOrder
	{
		get { return Module1.OrderArticle_Modified_get(m_pItem, "QuantToOrder"); }
		set { Module1.OrderArticle_Modified_set(m_pItem, "QuantToOrder", value); }
	}

	#endregion

	#region The kernel's order items

	protected char* GetChars(H_String* text) => Module1.String_Chars(text);

	protected H_String* GetLettering(H_OrderFixedGlazing* item) => Module1.OrderArticle_Text(item, "Lettering");

	protected H_String* GetLettering(H_OrderVulcanizedFrame* item) => Module1.OrderArticle_Text(item, "Lettering");

	protected H_String* GetFormSheet(H_OrderVulcanizedFrame* item) => Module1.OrderArticle_Text(item, "FormSheet");

	/// <summary>The order item the article comes from.</summary>
	protected H_OrderArticle* GetOrderItem(H_OrderFixedGlazing* item) => Module1.OrderFixedGlazing_OrderItem(item);

	/// <summary>
	/// These take an order article rather than a kind's item; for fixed glazing, GetOrderItem gives
	/// that article.
	/// </summary>
	protected H_String* GetItemNum(H_OrderArticle* orderItem) => Module1.OrderArticle_Text(orderItem, "ItemNum");

	protected H_String* GetJobNum(H_OrderArticle* orderItem) => Module1.OrderArticle_Text(orderItem, "JobNum");

	/// <summary>
	/// Each kind's flags use the same field names, and overloading on the pointer type selects the
	/// helper, so ArticleId works alike for length, piece and fixed glazing items.
	/// </summary>
	protected int GetModifiedArticleId(H_OrderLengthArticle* item) => Module1.OrderArticle_Modified_get(item, "ArticleId");

	protected void SetModifiedArticleId(H_OrderLengthArticle* item, int value) => Module1.OrderArticle_Modified_set(item, "ArticleId", value);

	protected int GetModifiedSfId(H_OrderLengthArticle* item) => Module1.OrderArticle_Modified_get(item, "SfId");

	protected void SetModifiedSfId(H_OrderLengthArticle* item, int value) => Module1.OrderArticle_Modified_set(item, "SfId", value);

	protected int GetModifiedArticleId(H_OrderPieceArticle* item) => Module1.OrderArticle_Modified_get(item, "ArticleId");

	protected void SetModifiedArticleId(H_OrderPieceArticle* item, int value) => Module1.OrderArticle_Modified_set(item, "ArticleId", value);

	protected int GetModifiedSfId(H_OrderPieceArticle* item) => Module1.OrderArticle_Modified_get(item, "SfId");

	protected void SetModifiedSfId(H_OrderPieceArticle* item, int value) => Module1.OrderArticle_Modified_set(item, "SfId", value);

	protected int GetModifiedPackUnit(H_OrderPieceArticle* item) => Module1.OrderArticle_Modified_get(item, "PackUnit");

	protected void SetModifiedPackUnit(H_OrderPieceArticle* item, int value) => Module1.OrderArticle_Modified_set(item, "PackUnit", value);

	protected int GetModifiedArticleId(H_OrderFixedGlazing* item) => Module1.OrderArticle_Modified_get(item, "ArticleId");

	protected void SetModifiedArticleId(H_OrderFixedGlazing* item, int value) => Module1.OrderArticle_Modified_set(item, "ArticleId", value);

	protected int GetModifiedWidth(H_OrderFixedGlazing* item) => Module1.OrderArticle_Modified_get(item, "Width");

	protected void SetModifiedWidth(H_OrderFixedGlazing* item, int value) => Module1.OrderArticle_Modified_set(item, "Width", value);

	/// <summary>
	/// Height1 and Height2 keep separate flags under separate names.
	/// </summary>
	protected int GetModifiedHeight1(H_OrderFixedGlazing* item) => Module1.OrderArticle_Modified_get(item, "Height1");

	protected void SetModifiedHeight1(H_OrderFixedGlazing* item, int value) => Module1.OrderArticle_Modified_set(item, "Height1", value);

	protected int GetModifiedHeight2(H_OrderFixedGlazing* item) => Module1.OrderArticle_Modified_get(item, "Height2");

	protected void SetModifiedHeight2(H_OrderFixedGlazing* item, int value) => Module1.OrderArticle_Modified_set(item, "Height2", value);

	/// <summary>
	/// This flag is kept under the same name, Lettering, that GetLettering reads text by, but
	/// through the modified calls rather than the text call.
	/// </summary>
	protected int GetModifiedLettering(H_OrderFixedGlazing* item) => Module1.OrderArticle_Modified_get(item, "Lettering");

	protected void SetModifiedLettering(H_OrderFixedGlazing* item, int value) => Module1.OrderArticle_Modified_set(item, "Lettering", value);

	#endregion
}
