using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The articles of an order, one row each (job and item number, code, description, lettering,
    /// quantities, price); a double click edits the article in its dialog.
    /// </summary>
    public class Dlg_WU_OrderArticleList : UserControl
    {
        private readonly HN_Manager m_pManager;
        private readonly DataGridView DGV_Articles;

        public Dlg_WU_OrderArticleList(HN_Order order, HN_Manager manager)
        {
            CurrentOrderDialog = order;
            m_pManager = manager;
            DGV_Articles = new DataGridView
            {
                Name = "DGV_Articles",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            };
            foreach (string column in new[] { "__Job number", "__Item number", "__Code", "__Description", "__Lettering", "__Calculated Quantity", "__Quantity To Order", "__Total Price" })
            {
                DGV_Articles.Columns.Add(column, column);
            }
            DGV_Articles.CellDoubleClick += DGV_Articles_CellDoubleClick;
            Controls.Add(DGV_Articles);
            Name = "Dlg_WU_OrderArticleList";
        }

        public HN_Order CurrentOrderDialog { get; }

        /// <summary>False until the list was filled; the order editor sets it back to have it filled again.</summary>
        public bool ListAlreadyShown { get; set; }

        /// <summary>The specific articles of the order the list shows.</summary>
        public unsafe H_SpecificArticle* CurrentSpecificArticle { get; set; }

        /// <summary>One row per article of the order.</summary>
        public void RebuildList()
        {
            DGV_Articles.Rows.Clear();
            HN_OrderArticleList articles = CurrentOrderDialog.ArticleList;
            for (int i = 0; i < articles.Count; i++)
            {
                HN_OrderArticle article = articles.op_Subscript(i);
                int row = DGV_Articles.Rows.Add(article.JobNum, article.ItemNum, article.Code, article.Description, article.Lettering, article.QuantCalc, article.QuantToOrder, article.PriceTotal);
                DGV_Articles.Rows[row].Tag = article;
            }
            ListAlreadyShown = true;
        }

        private void DGV_Articles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && DGV_Articles.Rows[e.RowIndex].Tag is HN_OrderArticle article && article.EditArticle(CurrentOrderDialog.ArticleList) == 1)
            {
                CurrentOrderDialog.UpdatePrice(1, 1);
                RebuildList();
            }
        }
    }
}
