namespace Velranex;

using System;

/// <summary>
/// The check of a job's total after its prices were enforced: the previous and the new total
/// sale price, the enforcement, the discount and the final price.
/// </summary>
public partial class Dlg_WF_SpreadCheckJobEnforcement
{
    public Dlg_WF_SpreadCheckJobEnforcement(HN_Manager manager, HN_Job job)
    {
        m_Manager = manager;
        m_CurrentJob = job;
        m_iNbDec = 2;
        InitializeComponent();
    }

    private unsafe void Dlg_WF_SpreadCheckJobEnforcement_Load(object sender, EventArgs e)
    {
        Translate();
        HP_VelranexPtObject* job = m_CurrentJob.GetHPObject();
        m_dDiscount = global::Module1.Pricing_Value(job, "Discount");
        double totalPrice = global::Module1.Pricing_Value(job, "TotalPrice");
        double finalPrice = global::Module1.Pricing_Value(job, "FinalTotalPrice");
        TXT_PrviousTotalPrice.SetNumericValue(global::Module1.Pricing_Value(job, "PreviousTotalPrice"));
        TXT_TotalPrice.SetNumericValue(totalPrice);
        TXT_TotalEnforcement.SetNumericValue(finalPrice - totalPrice);
        TXT_DiscountAmount.SetNumericValue(m_dDiscount);
        TXT_TotalDiscounted.SetNumericValue(finalPrice - m_dDiscount);
        TXT_AdjustmentAmount.SetNumericValue(0);
        TXT_FinalTotalPrice.SetNumericValue(finalPrice);
    }
}
