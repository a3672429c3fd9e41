/*
 * Holds one geometry read from an import file. It stores vertex positions, normals, texture
 * coordinates, per-triangle corner indices, optional line and polygon index lists, an ID and a
 * placement matrix. ImportManager and ImportedPrimitiveManager read it to build meshes.
 */
using System.Collections.Generic;

using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
namespace Welnevan.ImportExport.Import
{
    public class LibraryGeometry
    {
        private List<Vect3F> mPositionCoordinates;
        private List<Vect3F> mNormalCoordinates;
        private List<Vect2F> mTextureCoordinates;
        private List<Vect2> mLineIndices;

        /// <summary>
        /// Each list setter copies the given sequence into a new list, so later changes to the
        /// caller's list do not reach this object. Passing null throws from the List constructor.
        /// Getters return the stored list itself.
        /// </summary>
        public List<Vect3F> PositionCoordinates
        {
            get { return mPositionCoordinates; }
            set { mPositionCoordinates = new List<Vect3F>(value); }
        }
        public List<Vect3F> NormalCoordinates
        {
            get { return mNormalCoordinates; }
            set { mNormalCoordinates = new List<Vect3F>(value); }
        }
        public List<Vect2F> TextureCoordinates
        {
            get { return mTextureCoordinates; }
            set { mTextureCoordinates = new List<Vect2F>(value); }
        }

        /// <summary>
        /// Starts empty and has no setter, so triangles are added through the returned list.
        /// </summary>
        public List<TriangleIndex> TriangleIndices
        {
            get { return mTriangleIndices; }
        }

        public List<Vect2> LineIndices
        {
            get { return mLineIndices; }
            set { mLineIndices = new List<Vect2>(value); }
        }

        private string mId = "";
        public string ID
        {
            get { return mId; }
        }

        private List<TriangleIndex> mTriangleIndices = new List<TriangleIndex>();

        private List<List<int>> mPolyListIndices;

        public List<List<int>> PolyListIndices
        {
            get { return mPolyListIndices; }
            set { mPolyListIndices = new List<List<int>>(value); }
        }

        /// <summary>
        /// Identity until set. The non-Collada import path uses it to place the geometry.
        /// </summary>
        private Matrix4x4 mTransformation = Matrix4x4.Identity;

        public Matrix4x4 Transformation
        {
            get { return mTransformation; }
            set { mTransformation = value; }
        }
        
        public LibraryGeometry(string pId)
        {
            mId = pId;
        }
    }
}
