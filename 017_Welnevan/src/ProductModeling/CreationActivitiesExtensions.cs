/*
 * Tests whether every bit set in flags is also set in activities.
 */
namespace Welnevan.ProductModeling
{
    public static class CreationActivitiesExtensions
    {
        public static bool HasAll(this CreationActivities activities, CreationActivities flags)
        {
            return (activities & flags) == flags;
        }
    }
}
