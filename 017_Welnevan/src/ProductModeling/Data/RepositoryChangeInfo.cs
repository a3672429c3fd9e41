/*
 * The kinds of repository change start at 1, so the zero default matches no named member.
 */
namespace Welnevan.ProductModeling.Data
{
    public enum RepositoryChangeInfo
    {
        Removed = 1,
        Created,
        Updated,
    }
}
