/*
 * Five filter kinds, implicitly numbered 0 to 4 in declaration order, ending with NotSupported.
 */
namespace FilterableGridView.Filters
{
    internal enum FilterType
    {
        Text,
        Number,
        Date,
        Bool,
        NotSupported
    }
}
