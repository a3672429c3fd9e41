/*
 * Models a round-plan block built from straight segments. mPartition chooses a full circle, a half
 * or a quarter. Walls rise to the eave height, and edges run from every eave vertex up to a single
 * apex at ridge height. GetParameter and SetParameterImpl convert Width in Quarter mode, so the
 * stored mWidth is always the full circle's width. GenerateVerticesImpl builds the plan outline,
 * CreateWireframe extrudes it and adds the apex, and CreateDimensions annotates a square of side
 * mWidth around the local origin.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Welnevan.Utils;
using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class Cylindrical : ParametricObject
    {

        #region Constants

        /// <summary>
        /// Compile-time constants returned boxed by GetMinValue and GetMaxValue. The segment bounds
        /// are ints; the rest are doubles.
        /// </summary>
        public const double widthMinVal = 300;
        public const double widthMaxVal = 10000;
        public const double eveHeightMinVal = 300;
        public const double eveHeightMaxVal = 10000;
        public const double ridgeHeightMinVal = 300;
        public const double ridgeHeightMaxVal = 10000;
        public const int numOfSegmentsMinVal = 3;
        public const int numOfSegmentsMaxVal = 40;

        #endregion

        #region Member variables

        /// <summary>
        /// Holds the full circle's width for every partition. In Quarter mode, GetParameter reports
        /// half of it, which is the radius.
        /// </summary>
        private double mWidth = 3000;
        private double mEveHeight = 3000;
        private double mRidgeHeight = 4500;
        /// <summary>
        /// Defaults to 12 segments and a full circle. The ridge default of 4500 sits above the eave
        /// default of 3000.
        /// </summary>
        private int mNumOfSegments = 12;
        private ObjectPartition mPartition = ObjectPartition.Full;

        #endregion


        #region Constructors

        public Cylindrical(IViewContext pViewContext = null)
            : base(pViewContext)
        {
        }

        #endregion

        #region ParametricObject methods

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode result = base.Serialize(pDocument);

            XmlHelper.AddAttribute(result, "width", mWidth);
            XmlHelper.AddAttribute(result, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(result, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(result, "noOfSegments", mNumOfSegments);
            // Stored by enum name and read back with Enum.Parse, which throws if the name matches
            // no ObjectPartition member.
            XmlHelper.AddAttribute(result, "partition", mPartition.ToString());

            return result;
        }
        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mNumOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
            mPartition = (ObjectPartition)Enum.Parse(
                typeof(ObjectPartition), XmlHelper.GetAttribute(pNode, "partition"));
        }

        /// <summary>
        /// pObject must be a Cylindrical, or the cast throws after the base fields are copied. The
        /// values are copied raw, so mWidth keeps its stored form.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            Cylindrical cube = (Cylindrical)pObject;

            
            mWidth = cube.mWidth;
            mEveHeight = cube.mEveHeight;
            mRidgeHeight = cube.mRidgeHeight;
            mNumOfSegments = cube.mNumOfSegments;
            mPartition = cube.mPartition;
        }

        public override ParametricObject ShallowCopy()
        {
            Cylindrical result = new Cylindrical(base.ViewContext);
            result.ShallowSet(this);
            return result;
        }

       
        /// <summary>
        /// Partition has no bounds and returns null, as does any parameter a Cylindrical does not
        /// have. SegmentsNo comes back as a boxed int.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMinVal;
                case ObjectParameter.EveHeight:
                    return eveHeightMinVal;
                case ObjectParameter.RidgeHeight:
                    return ridgeHeightMinVal;
                case ObjectParameter.SegmentsNo:
                    return numOfSegmentsMinVal;
            }
            
            return null;
        }

       
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMaxVal;
                case ObjectParameter.EveHeight:
                    return eveHeightMaxVal;
                case ObjectParameter.RidgeHeight:
                    return ridgeHeightMaxVal;
                case ObjectParameter.SegmentsNo:
                    return numOfSegmentsMaxVal;
                
            }
            return null;
        }

       
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {

                // Example: a stored mWidth of 4000 reads back as 4000 in Full or Half mode and as
                // 2000 in Quarter mode.
                case ObjectParameter.Width:
                    if(mPartition == ObjectPartition.Full || mPartition == ObjectPartition.Half)
                        return mWidth;
                    else
                        return mWidth * 0.5;
                case ObjectParameter.EveHeight:
                    return mEveHeight;
                case ObjectParameter.RidgeHeight:
                    return mRidgeHeight;
                case ObjectParameter.SegmentsNo:
                    return mNumOfSegments;
                case ObjectParameter.Partition:
                    return mPartition;
                
            }
            
            return null;
        }

        /// <summary>
        /// Each value goes through GetParameter, so Width here carries the same partition
        /// conversion.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> result =
                new Dictionary<ObjectParameter, object>();
            result.Add(ObjectParameter.Width, GetParameter(ObjectParameter.Width));
            result.Add(ObjectParameter.EveHeight, GetParameter(ObjectParameter.EveHeight));
            result.Add(ObjectParameter.RidgeHeight, GetParameter(ObjectParameter.RidgeHeight));
            result.Add(ObjectParameter.SegmentsNo, GetParameter(ObjectParameter.SegmentsNo));
            result.Add(ObjectParameter.Partition, GetParameter(ObjectParameter.Partition));

            return result;
        }

       
        /// <summary>
        /// This is the inverse of GetParameter: in Quarter mode, a Width of 2000 is stored as 4000.
        /// Width and both heights must arrive as boxed doubles, SegmentsNo as a boxed int and
        /// Partition as an ObjectPartition, or the unboxing cast throws. Changing Partition leaves
        /// mWidth alone, so switching from Full to Quarter halves the reported Width. Set Partition
        /// before Width to keep the intended value.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter pParameter, object pValue)
        {
            switch (pParameter)
            {
                case ObjectParameter.Width:
                    mWidth = (double)pValue;
                    if (mPartition == ObjectPartition.Quarter)
                        mWidth *= 2;
                    break;
                case ObjectParameter.EveHeight:
                    mEveHeight = (double)pValue;
                    break;
                case ObjectParameter.RidgeHeight:
                    mRidgeHeight = (double)pValue;
                    break;
                case ObjectParameter.SegmentsNo:
                    mNumOfSegments = (int)pValue;
                    break;
                case ObjectParameter.Partition:
                    mPartition = (ObjectPartition)pValue;
                    break;
            }
        }

       
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();

           
            // Every outline starts on the positive x axis at radius mWidth / 2, in local
            // coordinates before Transform.
            Vect2 currVect = new Vect2(mWidth * 0.5, 0);
            if (mPartition == ObjectPartition.Full)
            {
                // Full circle: n vertices, each rotated by 2π / n from the one before. With 12
                // segments, the step is 30 degrees and the default radius is 1500.
                double angle = System.Math.PI * 2 / mNumOfSegments;

               
                for (int segm = 0; segm < mNumOfSegments; segm++)
                {
                    mActVertices.Add(Transform(currVect));
                    currVect.Rotate(angle);
                }
            }
            else if (mPartition == ObjectPartition.Half)
            {

                // Half circle: the step is π / n, and mWidth * sin(step / 2) is the chord of one
                // step on a circle whose diameter is mWidth. With 12 segments and a width of 3000,
                // the step is 15 degrees and the chord about 391.6.
                double angle = System.Math.PI / mNumOfSegments;
                double originalVectLen = System.Math.Sin(angle * 0.5) * mWidth; 

                mActVertices.Add(Transform(currVect));

                // Moves the point up by half a chord before the loop, so the first rotated point
                // sits just off the x axis.
                currVect.y += originalVectLen * 0.5;
                for (int segm = 0; segm < mNumOfSegments - 1; segm++)
                {
                    mActVertices.Add(Transform(currVect));

                    currVect.Rotate(angle);
                }

                // Closes the half on the negative x side, first at half a chord and then on the
                // axis, mirroring the start. The outline has n + 2 vertices, which is 14 for 12
                // segments.
                currVect = new Vect2(-mWidth * 0.5, originalVectLen * 0.5);
                mActVertices.Add(Transform(currVect));
                currVect.y = 0;
                mActVertices.Add(Transform(currVect));
            }
            else if (mPartition == ObjectPartition.Quarter)
            {

                // Quarter circle: the step is π / 2 / n, and the chord is computed as in the half
                // case. With 12 segments and a width of 3000, the step is 7.5 degrees and the
                // chord about 196.2.
                double angle = System.Math.PI * 0.5 / mNumOfSegments;
                double originalVectLen = System.Math.Sin(angle * 0.5)
                    * mWidth; 

                // The origin is the quarter's corner, so the outline runs from the centre out
                // along x, around the arc, and back along y.
                mActVertices.Add(Transform(new Vect2(0, 0)));
                mActVertices.Add(Transform(currVect));

                currVect.y += originalVectLen * 0.5;
                for (int segm = 0; segm < mNumOfSegments - 1; segm++)
                {
                    mActVertices.Add(Transform(currVect));

                    currVect.Rotate(angle);
                }

                // Ends half a chord off the y axis and then on it. The quarter outline has n + 3
                // vertices, which is 15 for 12 segments.
                currVect = new Vect2(originalVectLen * 0.5, mWidth * 0.5);
                mActVertices.Add(Transform(currVect));
                currVect.x = 0;
                mActVertices.Add(Transform(currVect));


            }
        }

       
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe,
            WireframeGroup group)
        {

            List<WireframeVertex> verts = new List<WireframeVertex>();

            


           
            wireframe.BeginOperation(group);

            // The outline count N drives every index below: the bottom ring is 0 to N-1, the eave
            // ring N to 2N-1 and the apex 2N.
            EnsureVerticesGenerated(); 

            foreach (Vect2 v in mActVertices)
            {
                WireframeVertex vert = wireframe.AddVertex(
                    new Vect3(v.x, v.y, 0),
                    null
                    );
                verts.Add(vert);
            }
            foreach (Vect2 v in mActVertices)
            {
                WireframeVertex vert = wireframe.AddVertex(
                    new Vect3(v.x, v.y, mEveHeight),
                    null
                    );
                verts.Add(vert);
            }

            
            WireframeVertex ridgeVert = wireframe.AddVertex(
                    new Vect3(mOrigo.x, mOrigo.y, mRidgeHeight),
                    null
                    );
            verts.Add(ridgeVert);

            
            // The modulo closes the ring by joining the last vertex back to the first.
            for (int i = 0; i < mActVertices.Count; i++)
            {
                int next = (i + 1) % mActVertices.Count;
                AddEdge(verts[i], verts[next], wireframe);
            }

            
            for (int i = 0; i < mActVertices.Count; i++)
            {
                AddEdge(verts[i], verts[i + mActVertices.Count], wireframe);

            }

           
            for (int i = 0; i < mActVertices.Count; i++)
            {
                int next = (i + 1) % mActVertices.Count;
                AddEdge(verts[i + mActVertices.Count], verts[next + mActVertices.Count],
                    wireframe);
            }

            // Spokes from each eave vertex to the apex form the roof. In all, 4N edges and 2N + 1
            // vertices are added; a full 12-segment circle gives 48 edges and 25 vertices.
            for (int i = 0; i < mActVertices.Count; i++)
            {
                AddEdge(verts[i + mActVertices.Count], verts[mActVertices.Count * 2],
                    wireframe);
            }

            wireframe.EndOperation(EndOperationTasks.RebuildGroupNormals
                | EndOperationTasks.RebuildGroupTopologyInfo
                | EndOperationTasks.RebuildModiUnion
                | EndOperationTasks.RebuildGroupBoundingVol
                | EndOperationTasks.GenerateConnections 
                | EndOperationTasks.GenerateFaces);
        }

        /// <summary>
        /// The dimensions refer to a square of side mWidth centred on the local origin, whatever
        /// the partition. Width runs along its y = -mWidth / 2 side. Eave height is a vertical line
        /// at the corner (mWidth / 2, -mWidth / 2). Ridge height stands at the corner (mWidth / 2,
        /// mWidth / 2), with its offset turned to +y.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();


            Vect2 v1 = Transform(new Vect2(-mWidth / 2, -mWidth / 2));
            Vect2 v2 = Transform(new Vect2(mWidth / 2, -mWidth / 2));


            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0))
                , ObjectParameter.Width, this, false, false));


            v1 = Transform(new Vect2(mWidth / 2, -mWidth / 2));
            v2 = v1;
            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, mEveHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0))
                , ObjectParameter.EveHeight, this, false, false));

            v1 = Transform(new Vect2(mWidth / 2, mWidth / 2));
            v2 = v1;
            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, mRidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0))
                , ObjectParameter.RidgeHeight, this, false, false));

        }
        #endregion

        #region Properties

       
        /// <summary>
        /// The type is reported as Cylindrical, though the block is built like a prism.
        /// </summary>
        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.Cylindrical;
        }

        #endregion
    }
}
