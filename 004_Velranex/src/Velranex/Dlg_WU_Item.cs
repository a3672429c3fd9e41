using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The editor of a job item; keeps the rows of its additional costs and hours.</summary>
    public class Dlg_WU_Item : UserControl
    {
        public Dlg_WU_Item()
        {
            BindingSourceAddCosts = new BindingSource();
            BindingSourceAddCosts.DataSource = typeof(HN_JobItemAddCostsAndHoursRow);
        }

        public BindingSource BindingSourceAddCosts { get; }
    }
}
