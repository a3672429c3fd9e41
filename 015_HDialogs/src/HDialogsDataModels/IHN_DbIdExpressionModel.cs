namespace HDialogsDataModels
{
    /// <summary>
    /// A database id or, instead of it, a variable expression: UseExpression true means the id
    /// picker is active, false the expression.
    /// </summary>
    public interface IHN_DbIdExpressionModel : IHN_DbIdModel
    {
        bool UseExpression { get; set; }
        string Expression { get; set; }
        string OrderCode { get; set; }
        bool ReadOnly { get; }
    }
}
