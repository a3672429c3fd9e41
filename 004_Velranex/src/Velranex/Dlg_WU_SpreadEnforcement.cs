using System;
using System.Drawing;
using System.Windows.Forms;
using EvnoroComponents;

namespace Velranex
{
    /// <summary>
    /// A row of the spreading and enforcement dialog: the description, quantity and prices of a
    /// job, phase or job item, whether the price is spread over it and the unit price it is
    /// enforced to. The object keeps the row as its SpreadEnforcementDlg.
    /// </summary>
    public class Dlg_WU_SpreadEnforcementRow : UserControl
    {
        private readonly HN_EditedObject m_Object;
        private readonly int m_iNbDec;
        private readonly Label LBL_Description;
        private readonly Label LBL_Qty;
        private readonly Label LBL_UnitPrice;
        private readonly Label LBL_TotalPrice;
        private readonly Label LBL_TotalEnforced;
        private readonly Label LBL_FinalUnitPrice;
        private readonly Label LBL_FinalTotalPrice;

        protected Dlg_WU_SpreadEnforcementRow(HN_Manager manager, HN_EditedObject editedObject, int nbDec, Dlg_WF_SpreadEnforcement parent)
        {
            Manager = manager;
            m_Object = editedObject;
            m_iNbDec = nbDec;
            ParentDialog = parent;
            Row = new Panel { Dock = DockStyle.Top, Height = 34 };
            LBL_Description = Cell();
            LBL_UnitPrice = Cell();
            LBL_Qty = Cell();
            LBL_TotalPrice = Cell();
            CB_Spreading = new CheckBox { Name = "CB_Spreading" };
            TXT_UnitEnforced = new VelranexNumericTextBox { Name = "TXT_UnitEnforced" };
            Row.Controls.Add(CB_Spreading);
            Row.Controls.Add(TXT_UnitEnforced);
            LBL_TotalEnforced = Cell();
            LBL_FinalUnitPrice = Cell();
            LBL_FinalTotalPrice = Cell();
            Controls.Add(Row);
            Row.Layout += (s, e) => FollowHeadings();
            Dock = DockStyle.Fill;
            TXT_UnitEnforced.TextChanged += (s, e) => ShowEnforcedTotal();
        }

        protected HN_Manager Manager { get; }

        protected Dlg_WF_SpreadEnforcement ParentDialog { get; }

        protected Panel Row { get; }

        protected CheckBox CB_Spreading { get; }

        protected VelranexNumericTextBox TXT_UnitEnforced { get; }

        private Label Cell()
        {
            Label label = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
            Row.Controls.Add(label);
            return label;
        }

        /// <summary>Each value stands under its heading of the dialog; the row's left padding indents the description.</summary>
        private void FollowHeadings()
        {
            Label[] headings = ParentDialog.Headings;
            for (int i = 0; i < headings.Length; i++)
            {
                int indent = i == 0 ? Row.Padding.Left : 0;
                Row.Controls[i].SetBounds(headings[i].Left + indent, 0, headings[i].Width - indent, 0, BoundsSpecified.X | BoundsSpecified.Width);
            }
        }

        private string Amount(double value)
        {
            return value.ToString("F" + m_iNbDec);
        }

        private unsafe double Price(string name)
        {
            return global::Module1.Pricing_Value(m_Object.GetHPObject(), name);
        }

        private void ShowEnforcedTotal()
        {
            LBL_TotalEnforced.Text = Amount(TXT_UnitEnforced.GetNumericValue() * Price("Quantity"));
        }

        /// <summary>The object's quantity and prices, and its spreading and enforcement.</summary>
        public virtual void InitControlsFromObject()
        {
            LBL_Description.Text = m_Object.NodeText();
            LBL_Qty.Text = Price("Quantity").ToString();
            LBL_UnitPrice.Text = Amount(Price("UnitPrice"));
            LBL_TotalPrice.Text = Amount(Price("TotalPrice"));
            LBL_FinalUnitPrice.Text = Amount(Price("FinalUnitPrice"));
            LBL_FinalTotalPrice.Text = Amount(Price("FinalTotalPrice"));
            ShowEnforcedTotal();
        }

        public virtual void SaveControlsToObjects()
        {
        }

        /// <summary>The enforcement can be set only where no level above it is enforced.</summary>
        public virtual void SetEnableControlOnEnforcementLevel()
        {
        }
    }

    /// <summary>The row of a job item.</summary>
    public class Dlg_WU_SpreadEnforcementJobItem : Dlg_WU_SpreadEnforcementRow
    {
        private readonly HN_Phase m_Phase;
        private readonly HN_Item m_Item;

        public Dlg_WU_SpreadEnforcementJobItem(HN_Manager manager, HN_Phase phase, HN_Item item, bool fromPhase, int nbDec, Dlg_WF_SpreadEnforcement parent)
            : base(manager, item, nbDec, parent)
        {
            m_Phase = phase;
            m_Item = item;
            item.SpreadEnforcementDlg = this;
            if (fromPhase)
            {
                Row.Padding = new Padding(20, 0, 0, 0);
            }
        }

        public override void InitControlsFromObject()
        {
            CB_Spreading.Checked = m_Item.IsSpread;
            TXT_UnitEnforced.Text = m_Item.IsForced ? m_Item.EnforcementAmount.ToString() : "";
            base.InitControlsFromObject();
            SetEnableControlOnEnforcementLevel();
        }

        public override void SaveControlsToObjects()
        {
            m_Item.IsSpread = CB_Spreading.Checked;
            m_Item.IsForced = TXT_UnitEnforced.Text.Length != 0;
            m_Item.EnforcementAmount = (int)TXT_UnitEnforced.GetNumericValue();
        }

        public override void SetEnableControlOnEnforcementLevel()
        {
            TXT_UnitEnforced.Enabled = m_Phase == null || !m_Phase.IsForced;
        }
    }

    /// <summary>The row of a phase, with the rows of its job items below it when expanded.</summary>
    public class Dlg_WU_SpreadEnforcementPhase : Dlg_WU_SpreadEnforcementRow
    {
        private readonly HN_Phase m_Phase;
        private readonly int m_iJobItemCount;

        public Dlg_WU_SpreadEnforcementPhase(HN_Manager manager, HN_Phase phase, int jobItemCount, int nbDec, Dlg_WF_SpreadEnforcement parent)
            : base(manager, phase, nbDec, parent)
        {
            m_Phase = phase;
            m_iJobItemCount = jobItemCount;
            phase.SpreadEnforcementDlg = this;
            JobItemReceptor = new Panel { Name = "PNL_JobItemReceptor", Dock = DockStyle.Fill };
            Controls.Add(JobItemReceptor);
            JobItemReceptor.BringToFront();
        }

        /// <summary>Where the rows of the phase's job items are placed.</summary>
        public Panel JobItemReceptor { get; }

        public void Expand()
        {
            JobItemReceptor.Visible = true;
            Parent.Height = (m_iJobItemCount + 1) * 34;
        }

        public void Collapse()
        {
            JobItemReceptor.Visible = false;
            Parent.Height = 34;
        }

        public override void InitControlsFromObject()
        {
            CB_Spreading.Visible = false;
            TXT_UnitEnforced.Text = m_Phase.IsForced ? m_Phase.EnforcementAmount.ToString() : "";
            base.InitControlsFromObject();
        }

        public override void SaveControlsToObjects()
        {
            m_Phase.IsForced = TXT_UnitEnforced.Text.Length != 0;
            m_Phase.EnforcementAmount = (int)TXT_UnitEnforced.GetNumericValue();
        }
    }

    /// <summary>The row of the job's totals, at the foot of the dialog.</summary>
    public class Dlg_WU_SpreadEnforcementJob : Dlg_WU_SpreadEnforcementRow
    {
        private readonly HN_Job m_Job;

        public Dlg_WU_SpreadEnforcementJob(HN_Manager manager, HN_Job job, int nbDec, Dlg_WF_SpreadEnforcement parent)
            : base(manager, job, nbDec, parent)
        {
            m_Job = job;
            job.SpreadEnforcementDlg = this;
            CB_Spreading.Visible = false;
            TXT_UnitEnforced.Visible = false;
        }

        /// <summary>
        /// Spreading a price over the job items cannot keep a discount of a job whose items have
        /// different VAT rates: the user is told so when the job has both.
        /// </summary>
        public unsafe void CheckSpreadingIfDiscountAndMultiVat()
        {
            if (m_Job.UseSpreadingAndEnforcement() && global::Module1.Pricing_Value(m_Job.GetHPObject(), "Discount") != 0 && global::Module1.Pricing_Value(m_Job.GetHPObject(), "VatRates") > 1)
            {
                HN_Translation translation = new HN_Translation("SPREADENFO");
                MessageBox.Show(this, translation.TransStatic(30, "__The spreading does not keep the discount of a job with several VAT rates."), ParentDialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                translation.Dispose();
            }
        }
    }
}
