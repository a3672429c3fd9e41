/*
 * Contract for a filter that can be reset, reports whether it is active, and yields an expression
 * string.
 */
namespace FilterableGridView.Filters
{
    internal interface IFilter
    {
        void Clear();

        bool IsActive { get; }

        string FilterExpression { get; }
    }
}
