/*
 * Stores width, depth and both heights as attributes on the node built by the base class, and
 * reads them straight back into the fields without pushing them to the faces. Once the whole
 * project is loaded, the face-origin callbacks are rebuilt against the deserialized faces.
 * ShallowCopy builds a new block and copies these four values into it through ShallowSet.
 */
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
    public partial class PB001
    {
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode lBlockNode = base.Serialize(pDocument);
            XmlHelper.AddAttribute(lBlockNode, "width", mWidth);
            XmlHelper.AddAttribute(lBlockNode, "depth", mDepth);
            XmlHelper.AddAttribute(lBlockNode, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(lBlockNode, "ridgeHeight", mRidgeHeight);
            
            return lBlockNode;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            // Cleared first so each face ends up with exactly one entry, keyed in the same
            // left/right order as in the constructor.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }


        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            // The cast throws if the source is not a PB001.
            PB001 lBlock = (PB001)pObject;
            mWidth = lBlock.mWidth;
            mDepth = lBlock.mDepth;
            mEveHeight = lBlock.mEveHeight;
            mRidgeHeight = lBlock.mRidgeHeight;
        }

        public override ParametricObject ShallowCopy()
        {
            // The constructor creates fresh faces; ShallowSet then overwrites the dimension
            // fields.
            PB001 lResult = new PB001(ViewContext);
            lResult.ShallowSet(this);
            return lResult;
        }
    }
}
