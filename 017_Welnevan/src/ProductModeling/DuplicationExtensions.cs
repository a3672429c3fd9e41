namespace Welnevan.ProductModeling
{
    public static class DuplicationExtensions
    {
        /// <summary>
        /// A duplicate of the object: made in the given duplication context, or in a new one of
        /// the given library (or of none).
        /// </summary>
        public static T DuplicateMe<T>(this T obj, IKnowsLibrary context = null)
        {
            var duplication = context as DuplicationContext ?? new DuplicationContext(context as ILibrary);
            return duplication.Duplicate(obj);
        }
    }
}
