/*
 * An id, display name and icon reference for showing an item.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
    public interface IDisplayInfo
    {
        string Id { get; }
        string DisplayName { get; }
        ImageReference Icon { get; }
    }
}
