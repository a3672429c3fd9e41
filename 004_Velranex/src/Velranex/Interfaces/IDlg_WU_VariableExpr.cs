namespace Velranex
{
    /// <summary>The page that edits one variable of a job item.</summary>
    public interface IDlg_WU_VariableExpr
    {
        unsafe void Init(H_VariableExpression* expression);

        void InitControlsFromObject();

        void SaveControlsToObjects();
    }
}
