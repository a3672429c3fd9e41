/*
 * Stores width, ridge height and eve height for a connection face beyond the base ConnectionFace
 * state. It writes them as the XML attributes "width", "ridgeHeight" and "eveHeight" and reads
 * them back under the same names. Copies are made with the protected id constructor followed by
 * ShallowSet. SynchronizeParameters pulls the three values from another face of the same type, and
 * UpdateParameters accepts only three ObjectParameter keys.
 */
namespace Welnevan.ParametricBlocks
{
    using System;
    using System.Xml;

    using Math.LinearAlgebra;
    using Wireframe;
    using Utils;

    public class Face02 : ConnectionFace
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
        /// Used by ShallowCopy; every other field is filled by the ShallowSet call that follows.
        /// </summary>
        protected Face02(int pNumericId)
            : base(pNumericId)
        {
        }

        protected Face02()
        {
        }

        public Face02(int pNumericId, Vect2 pNormal, ConnectionSide pConnectionSide, BuildingBlock pOwnerBlock)
            : base(pNumericId, pNormal, pConnectionSide, pOwnerBlock)
        {
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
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

            // This is a hard cast, so a face of another type throws InvalidCastException after the
            // base state has already been copied.
            Face02 face = (Face02)pFace;

            mWidth = face.mWidth;
            mRidgeHeight = face.mRidgeHeight;
            mEveHeight = face.mEveHeight;
            // The id is copied too, so the copy and its source share the same NumericId.
            NumericId = face.NumericId;
        }

        public override ConnectionFace ShallowCopy()
        {
            Face02 face = new Face02(NumericId);
            face.ShallowSet(this);

            return face;
        }

        public override void SynchronizeParameters( ConnectionFace pConnectionFace )
        {
            Face02 face = pConnectionFace as Face02;

            // A mismatched face type is reported with a plain Exception rather than a cast
            // exception.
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
        /// Only Depth sets Width here. ObjectParameter.Width and any other unlisted key fall
        /// through the switch with no effect. Each value must be a boxed double, or the unboxing
        /// cast throws InvalidCastException.
        /// </summary>
        public override void UpdateParameters( ObjectParameter paramName, object paramValue )
        {
            switch( paramName )
            {
                case ObjectParameter.Depth:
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
