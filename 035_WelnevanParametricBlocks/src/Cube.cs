/*
 * Models a box-shaped block: a width-by-depth rectangle in plan, extruded straight up by its
 * height. The three sizes are read and written through ObjectParameter keys with fixed bounds,
 * saved as XML attributes and copied through ShallowSet. GenerateVerticesImpl produces the four
 * plan corners, and CreateWireframe lifts them into a bottom ring and a top ring joined by
 * vertical edges. CreateDimensions places width, depth and height dimension lines around the same
 * rectangle.
 */
using System.Xml;
using System.Collections.Generic;

using Welnevan.Utils;
using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class Cube : ParametricObject
    {
        #region Constants
        /// <summary>
        /// Bounds returned boxed by GetMinValue and GetMaxValue, in the same units as the sizes. As
        /// readonly instance fields, each Cube carries its own copy.
        /// </summary>
        public readonly double widthMinVal = 300;
        public readonly double widthMaxVal = 10000;
      
        public readonly double heightMinVal = 300;
        public readonly double heightMaxVal = 10000;
        public readonly double depthMinVal = 300;
        public readonly double depthMaxVal = 10000;
        #endregion

        #region Member variables

        /// <summary>
        /// The default of 3000 on every side lies between each minimum of 300 and maximum of 10000.
        /// </summary>
        private double mWidth = 3000;
        private double mHeight = 3000;
        private double mDepth = 3000;

        #endregion

        #region Constructors

        public Cube(IViewContext pViewContext = null)
            : base(pViewContext)
        {
        }

        #endregion

        #region ParametricObject methods

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode result = base.Serialize(pDocument);
            XmlHelper.AddAttribute(result, "width", mWidth);
            XmlHelper.AddAttribute(result, "height", mHeight);
            XmlHelper.AddAttribute(result, "depth", mDepth);

            return result;
        }

        /// <summary>
        /// The base part is restored first, then each size is read from the attribute that
        /// Serialize writes.
        /// </summary>
        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mHeight = XmlHelper.GetDoubleAttribute(pNode, "height");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
        }

        /// <summary>
        /// pObject must be a Cube. Otherwise the cast throws InvalidCastException after the base
        /// fields have already been copied.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {

            base.ShallowSet(pObject);
            Cube cube = (Cube)pObject;
            mWidth = cube.mWidth;
            mHeight = cube.mHeight;
            mDepth = cube.mDepth;

        }

        public override ParametricObject ShallowCopy()
        {
            Cube result = new Cube(ViewContext);
            result.ShallowSet(this);
            return result;
        }

        /// <summary>
        /// Returns a boxed double for Width, Height and Depth, and null for any parameter a Cube
        /// does not have.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMinVal;
                case ObjectParameter.Height:
                    return heightMinVal;
                case ObjectParameter.Depth:
                    return depthMinVal;
                default:
                    return null;
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMaxVal;
                case ObjectParameter.Height:
                    return heightMaxVal;
                case ObjectParameter.Depth:
                    return depthMaxVal;
                default:
                    return null;
            }
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Height:
                    return mHeight;
                case ObjectParameter.Depth:
                    return mDepth;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a new dictionary on each call, so changes to it do not reach the cube.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> result =
                new Dictionary<ObjectParameter, object>();
            result.Add(ObjectParameter.Width, mWidth);
            result.Add(ObjectParameter.Height, mHeight);
            result.Add(ObjectParameter.Depth, mDepth);
            return result;
        }

        /// <summary>
        /// pValue must be a boxed double, because unboxing a boxed int with (double) throws
        /// InvalidCastException. Parameters other than the three sizes are ignored.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter pParameter, object pValue)
        {
            switch (pParameter)
            {
                case ObjectParameter.Width:
                    mWidth = (double)pValue;
                    break;
                case ObjectParameter.Height:
                    mHeight = (double)pValue;
                    break;
                case ObjectParameter.Depth:
                    mDepth = (double)pValue;
                    break;
            }
        }

        /// <summary>
        /// Lays out the plan in local coordinates, centred on x = 0, with the front edge on y = 0
        /// and the back edge at y = -depth. Each corner then goes through Transform. With the
        /// defaults, the corners are (-1500, 0), (-1500, -3000), (1500, -3000) and (1500, 0) before
        /// transforming.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();

            mActVertices.Add(Transform(new Vect2(-mWidth / 2, 0)));
            mActVertices.Add(Transform(new Vect2(-mWidth / 2, -mDepth)));
            mActVertices.Add(Transform(new Vect2(mWidth / 2, -mDepth)));
            mActVertices.Add(Transform(new Vect2(mWidth / 2, 0)));

        }
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> verts = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();
            foreach (Vect2 v in mActVertices)
            {
                WireframeVertex vert = wireframe.AddVertex(
                    new Vect3(v.x, v.y, 0),
                    null
                    );
                verts.Add(vert);
            }
            // The second pass places copies of the same corners at mHeight. Indices 0 to 3 form
            // the bottom ring and 4 to 7 the top ring.
            foreach (Vect2 v in mActVertices)
            {
                WireframeVertex vert = wireframe.AddVertex(
                    new Vect3(v.x, v.y, mHeight),
                    null
                    );
                verts.Add(vert);
            }

            // The fixed indices rely on exactly four corners from GenerateVerticesImpl. The edges
            // are the top ring first, then the bottom ring, then four vertical edges joining
            // corner i to corner i + 4.
            AddEdge(verts[4], verts[5], wireframe);
            AddEdge(verts[5], verts[6], wireframe);
            AddEdge(verts[6], verts[7], wireframe);
            AddEdge(verts[7], verts[4], wireframe);

            AddEdge(verts[0], verts[1], wireframe);
            AddEdge(verts[1], verts[2], wireframe);
            AddEdge(verts[2], verts[3], wireframe);
            AddEdge(verts[3], verts[0], wireframe);

            AddEdge(verts[0], verts[4], wireframe);
            AddEdge(verts[1], verts[5], wireframe);
            AddEdge(verts[2], verts[6], wireframe);
            AddEdge(verts[3], verts[7], wireframe);

            // Closes the operation opened by BeginOperation. It asks the model to rebuild normals,
            // topology, bounding volume and the modi union, and to generate connections and faces
            // from the edges just added.
            wireframe.EndOperation(EndOperationTasks.RebuildGroupNormals
                | EndOperationTasks.RebuildGroupTopologyInfo
                | EndOperationTasks.RebuildModiUnion
                | EndOperationTasks.RebuildGroupBoundingVol
                | EndOperationTasks.GenerateConnections
                | EndOperationTasks.GenerateFaces);
        }

        /// <summary>
        /// Rebuilds the dimension list from scratch. Width runs along the back edge, offset by
        /// Spacing in -y. Depth runs along the left edge, offset in -x. Height is a vertical line
        /// at the back-right corner. Offsets go through TransformOrientation, just as points go
        /// through Transform.
        /// </summary>
        public override void CreateDimensions()
        {

            mDimensions.Clear();

            Vect2 v1 = Transform(new Vect2(-mWidth / 2, -mDepth));
            Vect2 v2 = Transform(new Vect2(mWidth / 2, -mDepth));


            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0))
                , ObjectParameter.Width, this, false, false));


            v1 = Transform(new Vect2(-mWidth / 2, 0));
            v2 = Transform(new Vect2(-mWidth / 2, -mDepth));

            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0))
                , ObjectParameter.Depth, this, false, false));


            // Start and end share the same plan point and differ only in z, 0 versus mHeight.
            v1 = Transform(new Vect2(mWidth / 2, -mDepth));
            v2 = v1;
            mDimensions.Add(new ParametricObjectDimension
                (new Vect3(v1, 0), new Vect3(v2, mHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0))
                , ObjectParameter.Height, this, false, false));
        }
        #endregion

        #region Properties


        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.Cube;
        }

        #endregion
    }
}
