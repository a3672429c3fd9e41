/*
 * Shows one order article with every field read-only except the quantity to order, which is edited
 * live on the article's kernel item. The constructor saves what oyx returns for the item and the
 * article's modified flag. It builds label and box pairs, fills the quantity and refreshes the
 * derived boxes. Only then does it hook TextChanged and FormClosing. Each edit writes the number
 * through oyv and reloads the calculated quantity and prices from the article. Closing without OK
 * writes the saved value and flag back. The subclasses only fix the article type and the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvnoroComponents;

namespace Velranex
{
    /// <summary>
    /// The dialog of an article of an order: its job and item number, code, description and
    /// lettering, its calculated quantity, the quantity to order and the prices. The quantity to
    /// order can be changed while the order is not yet processed; Cancel puts it back.
    /// </summary>
    public class Dlg_WF_OrderArticle : Form
    {
        /// <summary>
        /// The article shown; its Item is what the Module1 calls read and write.
        /// </summary>
        private readonly HN_OrderArticle m_Article;
        /// <summary>
        /// Read through oyx before any edit; FormClosing passes it back to oyv when the result is
        /// not OK.
        /// </summary>
        private readonly double m_OriginalQuantity;
        /// <summary>
        /// The flag as it was on opening, restored together with the quantity on a close without
        /// OK.
        /// </summary>
        private readonly int m_OriginalModified;
        /// <summary>
        /// The only editable field; it is disabled when the order is already processed.
        /// </summary>
        private readonly VelranexNumericTextBox TXT_QuantToOrder;
        private readonly TextBox TXT_QuantCalc;
        private readonly TextBox TXT_PricePerUnit;
        private readonly TextBox TXT_PriceTotal;
        private readonly TextBox TXT_PriceTotalDiscount;

        protected Dlg_WF_OrderArticle(HN_Manager aManager, HN_OrderArticle aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed, string title)
        {
            Manager = aManager;
            m_Article = aArticle;
            ArticleList = aCurrentList;
            unsafe
            {
                // Taken before the quantity box is filled or hooked, so it holds the item's state
                // from before the dialog.
                m_OriginalQuantity = global::Module1.oyx(aArticle.Item);
            }
            m_OriginalModified = aArticle.IsModifiedQuantToOrder;

            // Two columns, so controls must be added in label-then-box pairs; one unpaired control
            // would shift every later row by one cell.
            TableLayoutPanel values = new TableLayoutPanel { Name = "PNL_Values", Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            AddValue(values, "__Job number", aArticle.JobNum);
            AddValue(values, "__Item number", aArticle.ItemNum);
            AddValue(values, "__Code", aArticle.Code);
            AddValue(values, "__Description", aArticle.Description);
            AddValue(values, "__Lettering", aArticle.Lettering);
            // Left empty here; UpdateValues fills it together with the three price boxes.
            TXT_QuantCalc = AddValue(values, "__Calculated Quantity:", "");
            TXT_QuantToOrder = new VelranexNumericTextBox { Name = "TXT_QuantToOrder", Width = 120, Enabled = !bOrderAlreadyProcessed };
            // Added by hand rather than through AddValue because this box is the numeric, editable
            // one; it still keeps the label-box pairing of the table.
            values.Controls.Add(new Label { Text = "__Quantity To Order:", AutoSize = true });
            values.Controls.Add(TXT_QuantToOrder);
            TXT_PricePerUnit = AddValue(values, "__Per Unit Price", "");
            TXT_PriceTotal = AddValue(values, "__Total Price", "");
            TXT_PriceTotalDiscount = AddValue(values, "__Total Discounted Price", "");

            // Its OK result is what FormClosing tests to decide whether to keep the edits.
            Button ok = new Button { Name = "BT_Ok", Text = "Ok", DialogResult = DialogResult.OK };
            Button cancel = new Button { Name = "BT_Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(values);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = title;
            ClientSize = new Size(420, 330);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;

            // Set before TextChanged is hooked two lines below, so filling the box neither marks
            // the quantity modified nor writes it through oyv.
            TXT_QuantToOrder.Text = aArticle.QuantToOrder;
            UpdateValues();
            // From here on every change of the text is written to the item at once, not only at
            // OK.
            TXT_QuantToOrder.TextChanged += TXT_QuantToOrder_TextChanged;
            FormClosing += Dlg_WF_OrderArticle_FormClosing;
        }

        protected HN_Manager Manager { get; }

        protected HN_OrderArticleList ArticleList { get; }

        /// <summary>
        /// Adds one read-only row and returns its box, so the caller can refresh it later.
        /// </summary>
        private static TextBox AddValue(TableLayoutPanel values, string label, string value)
        {
            // Disabled so the value can only be read; a null value is shown as an empty box.
            TextBox box = new TextBox { Text = value ?? "", Width = 200, Enabled = false };
            values.Controls.Add(new Label { Text = label, AutoSize = true });
            values.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Reads the four strings from the article again, so they show any change that the last
        /// write to the item made.
        /// </summary>
        private void UpdateValues()
        {
            TXT_QuantCalc.Text = m_Article.QuantCalc;
            TXT_PricePerUnit.Text = m_Article.PricePerUnit;
            TXT_PriceTotal.Text = m_Article.PriceTotal;
            TXT_PriceTotalDiscount.Text = m_Article.PriceTotalDiscount;
        }

        /// <summary>The quantity is marked as changed while it differs from the calculated one.</summary>
        private unsafe void TXT_QuantToOrder_TextChanged(object sender, EventArgs e)
        {
            double quantity = TXT_QuantToOrder.GetNumericValue();
            // Exact comparison with what oyw returns for the item. If oyw gives 12, typing 12 sets
            // 0 and typing 15 sets 1.
            m_Article.IsModifiedQuantToOrder = quantity != global::Module1.oyw(m_Article.Item) ? 1 : 0;
            // Written at once, so the item changes while the dialog is still open; UpdateValues
            // then reflects the new value.
            global::Module1.oyv(m_Article.Item, quantity, 1);
            UpdateValues();
        }

        private unsafe void Dlg_WF_OrderArticle_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than OK counts, including the Cancel button, Escape and the
            // window's close box.
            if (DialogResult != DialogResult.OK)
            {
                // Writes back both the saved value and the saved flag, undoing every edit made
                // since opening.
                global::Module1.oyv(m_Article.Item, m_OriginalQuantity, 1);
                m_Article.IsModifiedQuantToOrder = m_OriginalModified;
            }
        }
    }

    /// <summary>A construction of an order.</summary>
    public class Dlg_WF_OrderConstructionArticle : Dlg_WF_OrderArticle
    {
        /// <summary>
        /// Each subclass only narrows the article type accepted and passes its own title.
        /// </summary>
        public Dlg_WF_OrderConstructionArticle(HN_Manager aManager, HN_OrderConstructionArticle aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed)
            : base(aManager, aArticle, aCurrentList, bOrderAlreadyProcessed, "__Order Construction")
        {
        }
    }

    /// <summary>A glass of a glass table of an order.</summary>
    public class Dlg_WF_OrderGlassTable : Dlg_WF_OrderArticle
    {
        public Dlg_WF_OrderGlassTable(HN_Manager aManager, HN_OrderGlassTable aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed)
            : base(aManager, aArticle, aCurrentList, bOrderAlreadyProcessed, "__Order Glass Table")
        {
        }
    }

    /// <summary>A length article of an order.</summary>
    public class Dlg_WF_OrderLengthArticle : Dlg_WF_OrderArticle
    {
        public Dlg_WF_OrderLengthArticle(HN_Manager aManager, HN_OrderLengthArticle aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed)
            : base(aManager, aArticle, aCurrentList, bOrderAlreadyProcessed, "__Order Length Article")
        {
        }
    }

    /// <summary>A piece article of an order.</summary>
    public class Dlg_WF_OrderPieceArticle : Dlg_WF_OrderArticle
    {
        public Dlg_WF_OrderPieceArticle(HN_Manager aManager, HN_OrderPieceArticle aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed)
            : base(aManager, aArticle, aCurrentList, bOrderAlreadyProcessed, "__Order Piece Article")
        {
        }
    }

    /// <summary>A vulcanized frame of an order.</summary>
    public class Dlg_WF_OrderVulcanizedFrame : Dlg_WF_OrderArticle
    {
        public Dlg_WF_OrderVulcanizedFrame(HN_Manager aManager, HN_OrderVulcanizedFrame aArticle, HN_OrderArticleList aCurrentList, bool bOrderAlreadyProcessed)
            : base(aManager, aArticle, aCurrentList, bOrderAlreadyProcessed, "__Order Vulcanized Frame")
        {
        }
    }
}
