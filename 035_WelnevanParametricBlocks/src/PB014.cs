/*
 * Models a parametric block whose footprint is a Width by Depth rectangle set behind a single
 * connection face, with walls up to EveHeight and three roof triangles rising to one point at
 * RidgeHeight in the middle of the connection edge. Parameter changes come either from
 * SetParameterImpl or through the connection face, and each path copies the new values into the
 * block and then back out to every face, so block and faces stay equal. The local footprint from
 * GenerateVerticesImpl feeds both the wireframe, which indexes its five points by position, and
 * the dimension lines. Width, depth, eave and ridge heights are the state written to XML and
 * copied by ShallowSet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// Width runs along the connection edge and is exchanged with faces as their Depth parameter,
    /// while Depth is the block's own extent away from the face and is never sent to a face.
    /// </summary>
    public class PB014 : BuildingBlock
    {
        private double mWidth = 4000;
        private double mDepth = 3000;

        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }
        public double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return false; }
        }

        /// <summary>
        /// The face's property initializers read this block's current heights and width, so the
        /// face starts equal to the block; Shape02FaceOrigo is passed as a method rather than a
        /// fixed point, so the offset is computed from the transform in effect when it is called.
        /// </summary>
        public PB014(IViewContext pViewContext = null) : base(pViewContext)
        {
            var face02 = new Face02(0, new Vect2(0, 1), ConnectionSide.Neutral, this)
            {
                RidgeHeight = RidgeHeight,
                EveHeight   = EveHeight,
                Width       = Width
            };
            AddConnectionFace(face02, new OffsetCalculator(Shape02FaceOrigo));
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // The calculator map is rebuilt from scratch and keyed by the deserialized face at
            // index 0, so that face again finds its origin through Shape02FaceOrigo.
            mOffsetCalculators.Clear();
            
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(Shape02FaceOrigo));
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            var ret = base.Serialize(pDocument);
            // These attribute names must match the ones read in Deserialize; TotalHeight is not
            // written.
            XmlHelper.AddAttribute(ret, "width", mWidth);
            XmlHelper.AddAttribute(ret, "depth", mDepth);
            XmlHelper.AddAttribute(ret, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(ret, "ridgeHeight", mRidgeHeight);

            return ret;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);
            // Values go straight into the fields after the base state is read, so no face is
            // updated here.
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            // The cast throws InvalidCastException when pObject is not a PB014; only the four
            // sizes are copied here, the rest is left to the base.
            var cast = (PB014)pObject;

            mWidth = cast.mWidth;
            mDepth = cast.mDepth;
            mEveHeight = cast.mEveHeight;
            mRidgeHeight = cast.mRidgeHeight;
        }

        public override ParametricObject ShallowCopy()
        {
            // The constructor builds a fresh connection face for the copy, and ShallowSet then
            // overwrites the sizes with this block's values.
            var ret = new PB014(ViewContext);
            ret.ShallowSet(this);
            return ret;
        }

        public Vect3 Shape02FaceOrigo()
        {
            // The block's local origin is the middle of the connection edge, so the face origin is
            // that point after the block transform.
            return Transform(Vect3.Zero);
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // Unchecked path: values are taken from the face as they are, with no clamping, and
            // TotalHeight is refreshed from the new ridge.
            var face = pConnectionFace as Face02;
            if (face != null)
            {
                Width = face.Width;
                EveHeight = face.EveHeight;
                RidgeHeight = face.RidgeHeight;
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // The Face02 loop variable casts each face, so a face of another type would throw;
                // every face, the source included, is synchronized to the source.
                foreach (Face02 f in ConnectionFaces)
                {
                    f.SynchronizeParameters(face);
                }
            }
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            // Stays null while every incoming value lies in range and becomes this once any value
            // is clamped, so a non-null result marks that the face was not taken as given.
            BuildingBlock ret = null;

            var face = pConnectionFace as Face02;
            if (face != null)
            {
                // The face's width is checked against the Depth limits, not the Width ones,
                // matching the way Width is sent to faces as their Depth parameter.
                if (face.Width > (double)GetMaxValue(ObjectParameter.Depth))
                {
                    Width = (double)GetMaxValue(ObjectParameter.Depth);
                    ret = this;
                }
                else if (face.Width < (double)GetMinValue(ObjectParameter.Depth))
                {
                    Width = (double)GetMinValue(ObjectParameter.Depth);
                    ret = this;
                }
                else
                {
                    Width = face.Width;
                }

                // Order matters: the eave maximum is RidgeHeight less RidgeEveMinimumDifference,
                // using whatever RidgeHeight holds after this call, and the ridge minimum below
                // uses the eave just set. Example: with ridge 5000, difference 500 and configured
                // eave maximum 6000, an incoming eave of 4800 is clamped to min(6000, 4500) =
                // 4500.
                RaiseRidgeTowards(face.RidgeHeight);
                if (face.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    ret = this;
                }
                else if (face.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    ret = this;
                }
                else
                {
                    EveHeight = face.EveHeight;
                }

                // Example: with MinimumRidgeHeight 3000, eave 2800 and difference 500, the minimum
                // is max(3000, 3300) = 3300, so an incoming ridge of 3100 becomes 3300.
                if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                    ret = this;
                }
                else if (face.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                    ret = this;
                }
                else
                {
                    RidgeHeight = face.RidgeHeight;
                }

                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // With nothing clamped, all faces copy the source face; otherwise each face gets
                // the clamped width, eave and ridge one by one, so faces carry the block's values
                // and not the rejected ones.
                if (ret == null)
                {
                    foreach (var f in ConnectionFaces)
                    {
                        f.SynchronizeParameters(face);
                    }
                }
                else
                {
                    foreach (var f in ConnectionFaces)
                    {
                        f.UpdateParameters(ObjectParameter.Depth, Width);
                        f.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        f.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                }
                
            }

            return ret;
        }

        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;
                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    // Ridge and total height share one minimum, which keeps the ridge at least
                    // RidgeEveMinimumDifference above the current eave.
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
            }

            // Parameters not listed have no limit here and yield null; casting that result to
            // double, as UpdateCheckedParametersImpl does, would throw.
            return null;
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.EveHeight:
                    // The eave is capped both by configuration and by the current ridge less the
                    // minimum difference, the mirror of the ridge minimum in GetMinValue.
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
            }

            return null;
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
            }

            // Heights and any other parameter come from the base class.
            return base.GetParameter(paramType);
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            // TotalHeight is reported as stored, not recomputed here.
            var ret = new Dictionary<ObjectParameter, object>();
            ret.Add(ObjectParameter.Depth, Depth);
            ret.Add(ObjectParameter.Width, Width);
            ret.Add(ObjectParameter.RidgeHeight, RidgeHeight);
            ret.Add(ObjectParameter.EveHeight, EveHeight);
            ret.Add(ObjectParameter.TotalHeight, TotalHeight);

            return ret;
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            // Depth is only stored, since no face carries it; Width is forwarded to faces under
            // the Depth parameter. value must box a double or the cast throws, and parameters not
            // listed are ignored.
            switch (param)
            {
                case ObjectParameter.Depth:
                    Depth = (double)value;
                    break;
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    // TotalHeight follows the ridge plus the series offset, the same formula both
                    // face update paths use.
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                    foreach (var face in ConnectionFaces)
                        face.UpdateParameters(param, (double)value);
                    break;
                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    foreach (var face in ConnectionFaces)
                        face.UpdateParameters(param, (double)value);
                    break;
                case ObjectParameter.Width:
                    Width = (double)value;
                    foreach (var face in ConnectionFaces)
                        face.UpdateParameters(ObjectParameter.Depth, (double)value);
                    break;
            }
        }

        protected override void GenerateVerticesImpl()
        {
            // Points are block-local before Transform: y = 0 is the connection edge and the
            // footprint reaches to y = -Depth. The order is fixed, since CreateWireframe indexes
            // it: 0 front-left, 1 back-left, 2 back-right, 3 front-right, 4 middle of the front
            // edge. With Width 4000 and Depth 3000 the points are (-2000,0), (-2000,-3000),
            // (2000,-3000), (2000,0), (0,0).
            mActVertices = new List<Vect2>();

            mActVertices.Add(Transform(new Vect2(-Width / 2, 0)));
            mActVertices.Add(Transform(new Vect2(-Width / 2, -Depth)));
            mActVertices.Add(Transform(new Vect2(Width / 2, -Depth)));
            mActVertices.Add(Transform(new Vect2(Width / 2, 0)));
            mActVertices.Add(Transform(new Vect2(0, 0)));
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            var vertices = new List<WireframeVertex>();
            wireframe.BeginOperation(group);

            // Must run before mActVertices is read, as the loops below index it directly.
            EnsureVerticesGenerated();

            WireframeVertex vert;
            // The first pass adds ground copies at indices 0 to 4 and the second adds raised
            // copies at 5 to 9, so vertex i+5 stands above vertex i; all raised ones sit at
            // EveHeight except 9, the ridge point, at RidgeHeight.
            foreach (var vect in mActVertices)
            {
                vert = wireframe.AddVertex(new Vect3(vect, 0));
                vertices.Add(vert);
            }
            for (int i = 0; i < mActVertices.Count; i++)
            {
                if (i == 4)
                    vert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight));
                else
                    vert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight));

                vertices.Add(vert);
            }

            // Only edges lying in the connection face's plane are tied to this connection; the
            // rest pass null.
            var connection = GetConnection(mConnectionFaces[0]);

            AddEdge(vertices[0], vertices[1], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[1], vertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[2], vertices[3], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            // The front ground edge is the face's ground edge; on top, the slopes 8-9 and 9-5 form
            // the face's roof outline, and the front corners 0-5 and 3-8 are its wall edges.
            AddEdge(vertices[3], vertices[0], ConnectionFaceEdgeType.GroundEdge, connection, wireframe);
            

            AddEdge(vertices[5], vertices[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[6], vertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[7], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[8], vertices[9], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
            AddEdge(vertices[9], vertices[5], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
            

            AddEdge(vertices[0], vertices[5], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            AddEdge(vertices[1], vertices[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[2], vertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[3], vertices[8], ConnectionFaceEdgeType.WallEdge, connection, wireframe);

            // These edges run from the back top corners up to the ridge point and, with 9-5 and
            // 8-9, split the roof into three triangles.
            AddEdge(vertices[6], vertices[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertices[7], vertices[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);


            CreateFace(wireframe, vertices, new int[] {0, 1, 6, 5});
            CreateFace(wireframe, vertices, new int[] {1, 2, 7, 6});
            CreateFace(wireframe, vertices, new int[] {2, 3, 8, 7});
            // The front pentagon is built only while no block is joined to the face, so joined
            // blocks leave no wall between them.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, vertices, new int[] { 3, 0, 5, 9, 8 });
            CreateFace(wireframe, vertices, new int[] { 5, 6, 9 });
            CreateFace(wireframe, vertices, new int[] { 6, 7, 9 });
            CreateFace(wireframe, vertices, new int[] { 7, 8, 9 });
            // The floor lists its corners in the reverse of the order the walls use.
            CreateFace(wireframe, vertices, new int[] {3, 2, 1, 0});
            

            // Closes the operation opened by BeginOperation on the same group.
            wireframe.EndOperation(EndOperationTasks.All);
        }

        public override void CreateDimensions()
        {
            mDimensions.Clear();

            // Width is measured along the back edge with its offset in -y, and Depth along the
            // left side with its offset in -x; TransformOrientation turns these offsets with the
            // block.
            Vect2 start = Transform(new Vect2(-Width/2, -Depth));
            Vect2 end = Transform(new Vect2(Width/2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Width, this, false, false));

            start = Transform(new Vect2(-Width / 2, 0));
            end = Transform(new Vect2(-Width/2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth, this, false, false));
            
            // Start and end share one footprint point, so the eave line is vertical at the
            // back-right corner; the ridge line below stands at the ridge point in the middle of
            // the front edge, with its offset toward +y.
            start = Transform(new Vect2(Width/2, -Depth));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(start,  0),
                new Vect3(end, EveHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.EveHeight, this, false, false));

            start = Transform(new Vect2(0, 0));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(start, 0),
                new Vect3(end, RidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.RidgeHeight, this, false, false));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB014;
        }
    }
}
