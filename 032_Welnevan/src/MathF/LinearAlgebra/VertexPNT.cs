namespace Welnevan.MathF.LinearAlgebra
{
    using System;
    using System.Globalization;


    /// <summary>
    /// Represents a vertex with a position, normal, and texture coordinate.
    /// </summary>
    [Serializable]
    public struct VertexPNT
    {
        /// <summary>
        /// Public mutable fields. The struct is copied on assignment, so changing a copy leaves the
        /// original unchanged.
        /// </summary>
        public Vect3F Position;
        public Vect3F Normal;
        public Vect2F Texture;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="normal">The normal.</param>
        /// <param name="texture">The texture coordinate.</param>
        public VertexPNT(Vect3F position, Vect3F normal, Vect2F texture)
        {
            Position = position;
            Normal = normal;
            Texture = texture;
        }

        /// <summary>
        /// Constructor with a double-precision texture coordinate, stored in float.
        /// </summary>
        public VertexPNT(Vect3F position, Vect3F normal, Welnevan.Math.LinearAlgebra.Vect2 texture)
            : this(position, normal, (Vect2F)texture)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="px">The x coordinate of the position.</param>
        /// <param name="py">The y coordinate of the position.</param>
        /// <param name="pz">The z coordinate of the position.</param>
        /// <param name="nx">The x coordinate of the normal.</param>
        /// <param name="ny">The y coordinate of the normal.</param>
        /// <param name="nz">The z coordinate of the normal.</param>
        /// <param name="u">The u coordinate of the texture.</param>
        /// <param name="v">The v coordinate of the texture.</param>
        public VertexPNT(float px, float py, float pz, float nx, float ny, float nz, float u, float v)
        {
            Position = new Vect3F(px, py, pz);
            Normal = new Vect3F(nx, ny, nz);
            Texture = new Vect2F(u, v);
        }

        /// <summary>
        /// Formats the vertex as a string.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine, for example a '.'
            // decimal separator, whatever the current thread culture is.
            return String.Format(CultureInfo.InvariantCulture, "[P:{0} N:{1} T:{2}]", Position, Normal, Texture);
        }

        /// <summary>
        /// Gets all the positions in an array of vertices.
        /// </summary>
        /// <param name="vertices">The vertices.</param>
        /// <returns>All the positions.</returns>
        public static Vect3F[] GetPositions(VertexPNT[] vertices)
        {
            // The result has the same length and order as the input. An empty array gives an empty
            // array, and a null array throws on reading Length.
            Vect3F[] array = new Vect3F[vertices.Length];
            for (int index = 0; index < vertices.Length; index++)
                array[index] = vertices[index].Position;
            return array;
        }
    }
}
