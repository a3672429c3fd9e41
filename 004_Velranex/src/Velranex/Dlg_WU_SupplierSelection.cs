/*
 * Lets the user pick the supplier of an order from a drop-down filled with the codes returned by
 * Module1.Supplier_Codes(). Each new choice replaces the held address with a fresh HN_Address that
 * carries the chosen code, the supplier company type and the manager given to the constructor. The
 * control owns that address: it disposes the old one on every change and the last one when the
 * control is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The supplier of an order, chosen among the supplier companies of the permanent data.</summary>
    public class Dlg_WU_SupplierSelection : UserControl
    {
        private readonly HN_Manager m_pManager;
        private Label lblSupplier;
        private ComboBox cbSupplier;
        private HN_Address m_SupplierAddress;

        public Dlg_WU_SupplierSelection(HN_Manager manager)
        {
            m_pManager = manager;
            lblSupplier = new Label { Name = "lblSupplier", Text = "__Supplier", AutoSize = true, Location = new Point(8, 12) };
            cbSupplier = new ComboBox { Name = "cbSupplier", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 9), Width = 250 };
            // The items are the code strings themselves, which is why the handler casts
            // SelectedItem to string.
            cbSupplier.Items.AddRange(global::Module1.Supplier_Codes());
            cbSupplier.SelectedIndexChanged += OnSupplierChanged;
            Controls.Add(lblSupplier);
            Controls.Add(cbSupplier);
            // Entry 1 of the "WF_SUPP" table replaces the label text, with the current text passed
            // as the fallback; the using block disposes the translation object straight away.
            using (HN_Translation tr = new HN_Translation("WF_SUPP"))
            {
                lblSupplier.Text = tr.TransStatic(1, lblSupplier.Text);
            }
        }

        /// <summary>The address of the chosen supplier; null while none is chosen.</summary>
        public HN_Address SupplierAddress => m_SupplierAddress;

        private void OnSupplierChanged(object sender, EventArgs e)
        {
            // The previous address is disposed before it is replaced, so only the latest choice
            // stays alive.
            m_SupplierAddress?.Dispose();
            m_SupplierAddress = new HN_Address();
            m_SupplierAddress.Code = (string)cbSupplier.SelectedItem;
            m_SupplierAddress.TypeObject = VELRANEX_pt_type.VELRANEX_SUPPLIER_COMPANY;
            m_SupplierAddress.m_pManager = m_pManager;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_SupplierAddress?.Dispose();
                m_SupplierAddress = null;
            }
            base.Dispose(disposing);
        }
    }
}
