using System;
using System.Data;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WU_SplitOrderCriteriaSet
	{
		/// <summary>
		/// Shows the set: its description, the article types it takes, the articles it leaves out
		/// and the suppliers the split goes to.
		/// </summary>
		private unsafe void InitControlsFromObject()
		{
			if (m_SplitOrderCriteriaItemSet == null)
			{
				return;
			}
			string description = global::Module1.SplitOrderCriteriaItemSet_Description(m_SplitOrderCriteriaItemSet);
			if (!string.IsNullOrEmpty(description))
			{
				TXT_Description.Text = description;
			}
			CLB_ArticleType.Items.Clear();
			foreach (string[] articleType in global::Module1.SplitOrderCriteriaItemSet_ArticleTypes(m_SplitOrderCriteriaItemSet))
			{
				CLB_ArticleType.Items.Add(articleType[0], articleType[1] == "1");
			}
			TableArticle.Rows.Clear();
			foreach (HN_ListObject article in ListObjects(global::Module1.mjk(m_SplitOrderCriteriaItemSet)))
			{
				InsertObjectArticle(TableArticle, article);
			}
			TableSupplier.Rows.Clear();
			foreach (HN_ListObject supplier in ListObjects(global::Module1.mjl(m_SplitOrderCriteriaItemSet)))
			{
				InsertObjectSupplier(TableSupplier, supplier);
			}
			CheckFirstRow(dataArticle, DGV_Article);
			CheckFirstRow(dataSupplier, DGV_Supplier);
		}

		/// <summary>The objects of a list of the set, as the grids show them.</summary>
		private static unsafe System.Collections.Generic.List<HN_ListObject> ListObjects(H_List* list)
		{
			System.Collections.Generic.List<HN_ListObject> objects = new System.Collections.Generic.List<HN_ListObject>();
			int count = global::Module1.List_Count(list);
			for (int i = 0; i < count; i++)
			{
				void* item = global::Module1.List_Get(list, i);
				objects.Add(new HN_ListObject(global::Module1.ListObject_Code(item), global::Module1.ListObject_Description(item), global::Module1.ListObject_Type(item)));
			}
			return objects;
		}

		/// <summary>Lets the user pick a permanent data object of the type and adds it to the list of the set and to its grid.</summary>
		private unsafe void AddNewData(VELRANEX_pt_type type, H_List* list)
		{
			string code = HN_CodePicker.Pick(this, TXT_Description.Text, global::Module1.PermanentData_Codes((int)type));
			if (code == null)
			{
				return;
			}
			global::Module1.ListObject_Add(list, code, (int)type);
			HN_ListObject listObject = new HN_ListObject(code, "", type);
			if (type == VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY)
			{
				InsertObjectSupplier(TableSupplier, listObject);
			}
			else
			{
				InsertObjectArticle(TableArticle, listObject);
			}
		}

		/// <summary>Takes the object's row out of the table and the object out of the set's list.</summary>
		private unsafe void DeleteCurrentRow(DataTable table, HN_ListObject listObject, string objectColumn)
		{
			foreach (DataRow row in table.Rows)
			{
				if (row[objectColumn] == listObject)
				{
					table.Rows.Remove(row);
					break;
				}
			}
			H_List* list = listObject.Type == VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY ? global::Module1.mjl(m_SplitOrderCriteriaItemSet) : global::Module1.mjk(m_SplitOrderCriteriaItemSet);
			global::Module1.ListObject_Remove(list, listObject.Code);
		}

		/// <summary>Empties the set: no article type, article or supplier is left in it.</summary>
		public unsafe void CleanUp()
		{
			if (m_SplitOrderCriteriaItemSet != null)
			{
				global::Module1.SplitOrderCriteriaItemSet_Clear(m_SplitOrderCriteriaItemSet);
			}
			for (int i = 0; i < CLB_ArticleType.Items.Count; i++)
			{
				CLB_ArticleType.SetItemChecked(i, false);
			}
			TableArticle.Rows.Clear();
			TableSupplier.Rows.Clear();
		}
	}
}
