/*
 * Holds three dimensions of a connection face on top of what ConnectionFace keeps: width, ridge
 * height and eve height. It moves them between XML attributes, copies of the face and other faces
 * of the same type. Serialize and Deserialize extend the base node with the attributes "width",
 * "ridgeHeight" and "eveHeight", so both sides must keep the same names. SynchronizeParameters
 * pulls all three values from a matching face, while UpdateParameters sets one value at a time,
 * keyed by ObjectParameter.
 */
namespace Welnevan.ParametricBlocks
{
    using System;
    using System.Xml;

    using Math.LinearAlgebra;
    using Wireframe;
    using Utils;

    public class Face01 : ConnectionFace
    {
        #region Properties

        private double mWidth;
        public double Width
        { get { return mWidth; } set { mWidth = value; } }

        private double mRidgeHeight;
        public double RidgeHeight
        { get { return mRidgeHeight; } set { mRidgeHeight = value; } }

        private double mEveHeight;
        public double EveHeight
        { get { return mEveHeight; } set { mEveHeight = value; } }

        #endregion Properties

        /// <summary>
        /// Used by ShallowCopy, which fills in every other field through ShallowSet right after
        /// construction.
        /// </summary>
        protected Face01(int pNumericId)
            : base(pNumericId)
        {
        }

        protected Face01()
        {
        }

        public Face01(int pNumericId, Vect2 pNormal, ConnectionSide pConnectionSide, BuildingBlock pOwnerBlock)
            : base(pNumericId, pNormal, pConnectionSide, pOwnerBlock)
        {
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // The base node is built first and the three attributes are appended to it, so the
            // base part of the XML always comes before them.
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);

            return node;
        }

        public override void Deserialize(XmlNode pNode, BuildingBlock pParentBlock)
        {
            base.Deserialize(pNode, pParentBlock);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
        }

        public override void ShallowSet(ConnectionFace pFace)
        {
            base.ShallowSet(pFace);

            // This is a hard cast. A face of another type throws InvalidCastException, and
            // base.ShallowSet has already run by then.
            Face01 face = (Face01)pFace;

            mWidth = face.mWidth;
            mRidgeHeight = face.mRidgeHeight;
            mEveHeight = face.mEveHeight;
            // NumericId is copied from the source as well, so a copy carries the same id as the
            // face it came from.
            NumericId = face.NumericId;
        }

        public override ConnectionFace ShallowCopy()
        {
            Face01 face = new Face01(NumericId);
            face.ShallowSet(this);

            return face;
        }

        public override void SynchronizeParameters( ConnectionFace pConnectionFace )
        {
            Face01 face = pConnectionFace as Face01;

            // Unlike ShallowSet, a wrong face type is reported here with a plain Exception rather
            // than a cast exception.
            if (face == null)
                throw new Exception("ConnectionFace type mismatch!");

            if (face != this) // we have to be sure that we don't call this methode on ourself - otherwise we would initialize twice
            {
                this.Width = face.Width;
                this.RidgeHeight = face.RidgeHeight;
                this.EveHeight = face.EveHeight;
            }
        }

        /// <summary>
        /// Each value is unboxed with a (double) cast, so it must arrive as a boxed double; a boxed
        /// int or float throws InvalidCastException. Parameters with no case here are ignored.
        /// </summary>
        public override void UpdateParameters( ObjectParameter paramName, object paramValue )
        {
            switch( paramName )
            {
                // Depth, Width and Depth2 all write the same Width field, so whichever of them is
                // applied last wins.
                case ObjectParameter.Depth:
                {
                    Width = (double)paramValue;
                    break;
                }

                case ObjectParameter.Width:
                {
                    Width = (double)paramValue;
                    break;
                }

                case ObjectParameter.Depth2:
                {
                    Width = (double)paramValue;
                    break;
                }

                case ObjectParameter.RidgeHeight:
                {
                    RidgeHeight = (double)paramValue;
                    break;
                }

                case ObjectParameter.EveHeight:
                {
                    EveHeight = (double)paramValue;
                    break;
                }
            }
        }
    }
}
