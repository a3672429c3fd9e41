using System.Linq;

namespace Welnevan.MathF.Utils
{
    /// <summary>
    /// Small array helpers for the mesh and polyhedron arrays.
    /// </summary>
    public static class Arrays
    {
        public static T[] Fill<T>(int length, T value)
        {
            var array = new T[length];
            for (int i = 0; i < length; i++)
                array[i] = value;
            return array;
        }

        /// <summary>
        /// A shallow copy; null stays null.
        /// </summary>
        public static T[] Copy<T>(T[] array)
        {
            return (T[]) array?.Clone();
        }

        /// <summary>
        /// 0, 1, ..., count - 1.
        /// </summary>
        public static int[] Range(int count)
        {
            return Enumerable.Range(0, count).ToArray();
        }

        /// <summary>
        /// The ids 0, 1, ..., triangleCount - 1 of a mesh's triangles.
        /// </summary>
        public static int[] TriangleRange(int triangleCount)
        {
            return Range(triangleCount);
        }

        /// <summary>
        /// A copy with value added to every element.
        /// </summary>
        public static int[] Increment(this int[] array, int value)
        {
            return array.Select(i => i + value).ToArray();
        }

        /// <summary>
        /// A copy with the first element repeated at the end, which closes a loop.
        /// </summary>
        public static T[] AppendFirstElement<T>(this T[] array)
        {
            return array.Concat(array.Take(1)).ToArray();
        }

        public static string ToString<T>(T[] array)
        {
            return "[" + string.Join(", ", array) + "]";
        }

        public static void DbgPrint<T>(this T[] array)
        {
            System.Diagnostics.Debug.WriteLine(ToString(array));
        }
    }
}
