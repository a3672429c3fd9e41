namespace Velranex;

/// <summary>The dialog is opened for the manager's current order; both choices start at None.</summary>
public partial class Dlg_WF_OrderPaOptimParamSelect
{
    public Dlg_WF_OrderPaOptimParamSelect(HN_Manager manager)
    {
        InitializeComponent();
        Init();
    }
}
