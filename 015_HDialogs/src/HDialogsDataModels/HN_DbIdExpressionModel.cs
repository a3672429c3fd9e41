/*
 * Extends the id model with an expression flag, an expression text and an order code, all
 * notifying through Set, plus a read-only flag fixed at construction.
 */
namespace HDialogsDataModels
{
    public class HN_DbIdExpressionModel : HN_DbIdModel, IHN_DbIdExpressionModel
    {
        /// <summary>
        /// New instances start with the expression in use and both strings empty, never null.
        /// </summary>
        private bool _useExpression = true;
        private string _expression = "";
        private string _orderCode = "";

        public HN_DbIdExpressionModel()
        {
        }

        /// <summary>
        /// The base constructor runs first, so Prefix and its change relay already exist here.
        /// </summary>
        public HN_DbIdExpressionModel(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        public bool UseExpression
        {
            get { return _useExpression; }
            set { Set(ref _useExpression, value, nameof(UseExpression)); }
        }

        public string Expression
        {
            get { return _expression; }
            set { Set(ref _expression, value, nameof(Expression)); }
        }

        public string OrderCode
        {
            get { return _orderCode; }
            set { Set(ref _orderCode, value, nameof(OrderCode)); }
        }

        /// <summary>
        /// There is no setter, so only this constructor fixes it; the parameterless constructor
        /// leaves it false.
        /// </summary>
        public bool ReadOnly { get; }
    }
}
