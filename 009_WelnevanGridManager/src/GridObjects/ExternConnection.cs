/*
 * Stores a single point belonging to a grid polygon and reports it as an extern connection entity;
 * Transform applies a homogeneous 3x3 matrix to that point in place, so Position reflects every
 * transform applied.
 */
namespace Welnevan.GridManager.GridObjects
{
    using Welnevan.Math.LinearAlgebra;

    public class ExternConnection : GridPolygonObject
    {
        protected Vect2 mPosition;

        protected internal ExternConnection(GridPolygon pOwnerPolygon, Vect2 pPosition) : base(pOwnerPolygon)
        {
            mPosition = pPosition;
        }

        public Vect2 Position { get { return this.mPosition; } }

        public override GMEntities EntityType
        {
            get
            {
                return GMEntities.ExternConnections;
            }
        }

        internal void Transform(ref Matrix3x3 t)
        {
            t.HomogeneTransform(ref mPosition);
        }
    }
}
