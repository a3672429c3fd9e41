/*
 * Models a sloped balustrade block that runs Width along local x, spans local y from −Depth to 0
 * and changes elevation by Height over the run, with one connection face at each end. Its geometry
 * starts from two calculated corner vertices, which the rail wireframe, slab body and slab contour
 * builders read by index after EnsureVerticesGenerated. When the rail is on the left, those two
 * corners are stored in reverse order. A Depth change made through the parameter methods is pushed
 * to both connection faces, so a connected neighbour can follow it. Face 0 (left) and face 1
 * (right) get origin calculators bound to this instance; the constructor creates them and full
 * deserialization rebuilds them.
 */
using System.Linq;
using System.Collections.Generic;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// A lépcsőkorlátelemet reprezentáló osztály.
    /// </summary>
    public class BlockUp : BalustradingStairBlock
    {
        #region Protected fields
        /// <summary>
        /// Default run length along local x. ShallowSet copies this field directly and bypasses the
        /// Width setter.
        /// </summary>
        protected double mWidth = 4000; // mm
        /// <summary>
        /// Default extent along local y. Geometry spans local y from −Depth to 0, and both
        /// connection faces take this value as their width when they are created.
        /// </summary>
        protected double mDepth = 1500; // mm
        #endregion

        #region Private properties
        /// <summary>
        /// Az elem bal oldali csatlakozási lapja.
        /// </summary>
        private BalustradingConnectionFace LeftConnectionFace
        {
            // The left face is at index 0 only because the constructor creates it first. The cast
            // throws if that slot holds another face type.
            get { return (BalustradingConnectionFace)mConnectionFaces[0]; }
        }

        /// <summary>
        /// Az elem jobb oldali csatlakozási lapja.
        /// </summary>
        private BalustradingConnectionFace RightConnectionFace
        {
            get { return (BalustradingConnectionFace)mConnectionFaces[1]; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Az elem szélessége [mm].
        /// </summary>
        public double Width
        {
            get { return mWidth; }
            protected set { mWidth = value; }
        }

        /// <summary>
        /// Az elem mélysége [mm].
        /// </summary>
        public double Depth
        {
            get { return mDepth; }
            protected set { mDepth = value; }
        }

        /// <summary>
        /// A lépcsőfok hossza [mm].
        /// </summary>
        public override double StepLength
        {
            // The run is divided evenly among the steps; for example, 4000 mm over 10 steps gives
            // 400 mm per step.
            get { return Width / NumberOfSteps; }
        }

        /// <summary>
        /// A side counts as connected exactly when its face references a neighbouring block.
        /// </summary>
        public override bool IsConnectedOnLeft
        {
            get { return LeftConnectionFace.ConnectedBuildingBlock != null; }
        }

        public override bool IsConnectedOnRight
        {
            get { return RightConnectionFace.ConnectedBuildingBlock != null; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Létrehozza a lépcsőkorlátelem egy új példányát.
        /// </summary>
        /// <param name="pViewContext">A nézet, amelyhez a bábu, lépcsőkorlátelem vagy támelem tartozik.</param>
        public BlockUp(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // This call order matches the indexed accessors used throughout the class, which
            // expect the left face at index 0 and the right face at index 1.
            CreateLeftConnectionFace();
            CreateRightConnectionFace();
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Teljes visszaállításkor meghívódó metódus.
        /// </summary>
        /// <param name="deserializationContext">A visszaállítás kontextusa.</param>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // The map is rebuilt after the base restore so that each of the two faces has exactly
            // one calculator, bound to this restored instance's origin methods.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// A bal csatlakozási lap létrehozása.
        /// </summary>
        protected virtual void CreateLeftConnectionFace()
        {
            // The normal (−1, 0) points along negative local x. The face width mirrors the current
            // Depth, so a neighbour can adopt it through UpdateParameters.
            var leftConnectionFace = new BalustradingConnectionFace(0, new Vect2(-1, 0), ConnectionSide.Neutral, this);
            leftConnectionFace.Width = Depth;
            AddConnectionFace(leftConnectionFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));
        }

        /// <summary>
        /// A jobb csatlakozási lap létrehozása.
        /// </summary>
        protected virtual void CreateRightConnectionFace()
        {
            // Mirror of the left face: its normal is (1, 0) and it sits at the far end of the run.
            var rightConnectionFace = new BalustradingConnectionFace(0, new Vect2(1, 0), ConnectionSide.Neutral, this);
            rightConnectionFace.Width = Depth;
            AddConnectionFace(rightConnectionFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// Kiszámítja a bal csatlakozási lap origóját.
        /// </summary>
        /// <returns>A bal csatlakozási lap origója.</returns>
        protected Vect3 LeftTrapezoidFaceOrigo()
        {
            // Midpoint of the depth at the start of the run, at zero elevation; with the default
            // 1500 mm depth this is (0, −750, 0) before Transform places it.
            return Transform(new Vect3(0, -Depth / 2, 0));
        }

        /// <summary>
        /// Kiszámítja a jobb csatlakozási lap origóját.
        /// </summary>
        /// <returns>A jobb csatlakozási lap origója.</returns>
        protected Vect3 RightTrapezoidFaceOrigo()
        {
            // Far end of the run at full elevation; with the default sizes and a Height of 1000
            // the local point is (4000, −750, 1000).
            return Transform(new Vect3(Width, -Depth / 2, Height));
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sekély másolás.
        /// </summary>
        /// <param name="pObject">Az objektum, amelynek a paraméterei átmásolódnak.</param>
        /// <remarks>Csak a paramétereket másolja ("shallow copy"), a csatlakoztatási lapot és az elemet nem.</remarks>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // The cast throws InvalidCastException when pObject is not a BlockUp or a subclass of
            // it.
            var block = (BlockUp)pObject;
            mWidth = block.mWidth;
            mDepth = block.mDepth;
            Height = block.Height;
            RailPosition = block.RailPosition;
        }

        /// <summary>
        /// Visszatér az objektum "felszínes" másolatával. 
        /// </summary>
        /// <returns>Az objektum felszínességi másolata.</returns>
        public override ParametricObject ShallowCopy()
        {
            // The copy uses the same view context and then receives the parameters. Subclasses
            // override this method so their copies keep their own type.
            var result = new BlockUp(ViewContext);
            result.ShallowSet(this);

            return result;
        }

        /// <summary>
        /// A paraméterek módosításakor meghívódó metódus.
        /// </summary>
        /// <param name="pConnectionFace">A csatlakozási felület, amelyen keresztül a szinkronizálás kezdeményeződött.</param>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            BalustradingConnectionFace bcf = pConnectionFace as BalustradingConnectionFace;
            // Faces of any other type are ignored, and Depth stays unchanged.
            if (bcf != null)
            {
                // Depth follows the initiating face's width, and then every face, including the
                // initiating one, is synchronized from that face.
                Depth = bcf.Width;
                foreach (var connectionFace in ConnectionFaces)
                    (connectionFace).SynchronizeParameters(bcf);
            }
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock errorObject = null;
            // This is a hard cast: a face of another type throws here, while a null face skips the
            // update and the method returns null.
            BalustradingConnectionFace bcf = (BalustradingConnectionFace)pConnectionFace;

            if (bcf != null)
            {
                // The width is clamped into the configured depth range, and this block is returned
                // as the error object when clamping happens. For example, with a 3000 mm maximum,
                // a 3500 mm face width sets Depth to 3000 and returns this. The unboxing casts
                // require the limits to be boxed doubles.
                if (bcf.Width > (double)GetMaxValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMaxValue(ObjectParameter.Depth);
                    errorObject = this;
                }
                else if (bcf.Width < (double)GetMinValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMinValue(ObjectParameter.Depth);
                    errorObject = this;
                }
                else
                {
                    Depth = bcf.Width;
                }

                // The faces receive the possibly clamped Depth, not the width that was requested.
                foreach (var connectionFace in ConnectionFaces)
                    connectionFace.UpdateParameters(ObjectParameter.Depth, Depth);
            }


            return errorObject;
        }

        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    // Width and Depth limits come from the shared configuration singleton; every
                    // other parameter falls back to the base limits.
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;
                default:
                    return base.GetMinValue(paramType);
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    // Same split as in GetMinValue: configuration maxima for Depth and Width, base
                    // maxima for everything else.
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                default:
                    return base.GetMaxValue(paramType);
            }
        }

        /// <summary>
        /// Visszaadja a paraméterben adott paraméter értékét.
        /// </summary>
        /// <param name="paramType">A lekérdezett paraméter típusa.</param>
        /// <returns>A paraméter értéke.</returns>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    // Width and Depth are read straight from the fields; other parameters defer to
                    // the base.
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.RailPosition:
                    return RailPosition;
                default:
                    return base.GetParameter(paramType);
            }
        }

        /// <summary>
        /// Visszaadja az osztály paramétereit egy gyűjteményben. 
        /// </summary>
        /// <returns>Az osztály paramétereit tároló gyűjtemény.</returns>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            // A new dictionary is filled from the base result. Add throws ArgumentException if the
            // base already lists Width, Depth or RailPosition.
            var result = new Dictionary<ObjectParameter, object>();
            foreach (var item in base.GetParameters())
                result.Add(item.Key, item.Value);
            result.Add(ObjectParameter.Width, Width);
            result.Add(ObjectParameter.Depth, Depth);
            result.Add(ObjectParameter.RailPosition, RailPosition);
            return result;
        }

        /// <summary>
        /// Beállít egy adott paraméterértéket.
        /// </summary>
        /// <param name="param">A beállítandó paraméter típusa.</param>
        /// <param name="value">Az új paraméterérték.</param>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Width:
                    // Width changes leave the connection faces alone, because their width tracks
                    // Depth only.
                    Width = (double)value;
                    break;
                case ObjectParameter.Depth:
                    // The value must be a boxed double. The new Depth is then passed to both faces
                    // so connected neighbours can follow it.
                    Depth = (double)value;
                    foreach (var connectionFace in ConnectionFaces)
                        connectionFace.UpdateParameters(param, (double)value);
                    break;
                case ObjectParameter.RailPosition:
                    // The value must be a boxed RailPositionType, or the unboxing throws.
                    RailPosition = (RailPositionType)value;
                    break;
                default:
                    base.SetParameterImpl(param, value);
                    break;
            }
        }

        /// <summary>
        /// Vertexek létrehozása.
        /// </summary>
        /// <remarks>A metódus létrehozza az elem ábrázolásához szükséges vertexeket.</remarks>
        protected override void GenerateVerticesImpl()
        {
            // Both corners lie on the y = −Depth edge: the start of the run at zero elevation and
            // the end of the run at Height. For example, they are (0, −1500, 0) and (4000, −1500,
            // 1000) before Transform.
            mCalculatedVertices = new List<Vect3>();

            //bal alsó
            mCalculatedVertices.Add(Transform(new Vect3(0, -Depth, 0)));
            //jobb felső
            mCalculatedVertices.Add(Transform(new Vect3(Width, -Depth, Height)));
            // With the rail on the left the order is swapped, so index 0 becomes the end-of-run
            // corner. GetXDirection reads this order to choose the offset sign.
            if (RailOnLeft)
                mCalculatedVertices.Reverse();


        }

        /// <summary>
        /// Csak a saját drótvázat létrehozó függvény.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // The base wireframe is built first, outside this block's own operation bracket.
            base.CreateWireframe(wireframe, group);

            // Everything added between BeginOperation and EndOperation forms one operation, which
            // ends with an Optimize pass.
            wireframe.BeginOperation(group);

            if (DoubleRail)
                CreateWireframeForDoubleRail(wireframe, group);
            else
                CreateWireframeForSingleRail(wireframe, group);

            wireframe.EndOperation(EndOperationTasks.Optimize);
        }

        private void CreateWireframeForSingleRail(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // The corners must exist before mCalculatedVertices is indexed.
            EnsureVerticesGenerated();

            // With the rail on the left, the corner line is moved across the depth to the y = 0
            // edge; otherwise it stays on the y = −Depth edge.
            Vect3 leftVertex = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(mCalculatedVertices[0]) : mCalculatedVertices[0];
            Vect3 rightVertex = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(mCalculatedVertices[1]) : mCalculatedVertices[1];

            var vertices = new List<WireframeVertex>();
            // These four points form a quad from GlobalD1 up to GlobalBalustradingHeight above the
            // sloped line: 0 is low at the start, 1 low at the end, 2 high at the end and 3 high
            // at the start. The edges close the loop in that order, and the face uses the same
            // winding.
            vertices.Add(wireframe.AddVertex(leftVertex + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(rightVertex + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(rightVertex + new Vect3(0, 0, GlobalBalustradingHeight)));
            vertices.Add(wireframe.AddVertex(leftVertex + new Vect3(0, 0, GlobalBalustradingHeight)));

            AddEdge(vertices[0], vertices[1], wireframe);
            AddEdge(vertices[1], vertices[2], wireframe);
            AddEdge(vertices[2], vertices[3], wireframe);
            AddEdge(vertices[3], vertices[0], wireframe);

            CreateFace(wireframe, vertices, new[] { 0, 1, 2, 3 });
        }

        private void CreateWireframeForDoubleRail(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // The first panel comes from the single-rail builder, including its left-rail offset.
            // Two more panels follow, one on the unshifted corner line and one on that line
            // shifted by Depth along local y.
            CreateWireframeForSingleRail(wireframe, group);

            var vertices = new List<WireframeVertex>();
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalBalustradingHeight)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalBalustradingHeight)));
            // offsetVect is Depth along local y rotated into the block's orientation without
            // translation, so adding it moves a placed point across the full depth.
            Vect3 offsetVect = TransformOrientation(new Vect3(0, Depth, 0));
            // The second panel lists its corners from the end of the run to the start, so its
            // winding runs opposite to the first panel's.
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + offsetVect + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + offsetVect + new Vect3(0, 0, GlobalD1)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + offsetVect + new Vect3(0, 0, GlobalBalustradingHeight)));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + offsetVect + new Vect3(0, 0, GlobalBalustradingHeight)));

            AddEdge(vertices[0], vertices[1], wireframe);
            AddEdge(vertices[1], vertices[2], wireframe);
            AddEdge(vertices[2], vertices[3], wireframe);
            AddEdge(vertices[3], vertices[0], wireframe);
            AddEdge(vertices[4], vertices[5], wireframe);
            AddEdge(vertices[5], vertices[6], wireframe);
            AddEdge(vertices[6], vertices[7], wireframe);
            AddEdge(vertices[7], vertices[4], wireframe);

            CreateFace(wireframe, vertices, new[] { 0, 1, 2, 3 });
            CreateFace(wireframe, vertices, new[] { 4, 5, 6, 7 });
        }
        #endregion

        #region Protected methods

        protected internal override void CreateSlabBody(WireframeGroup group)
        {
            // The cast requires the group's wireframe to be a BuildingBlockWireframeModel.
            BuildingBlockWireframeModel wireframe = (BuildingBlockWireframeModel)group.Wireframe;
            EnsureVerticesGenerated();

            if (HaveStairs)
            {
                wireframe.BeginOperation(group);

                #region
                // The sign of Height decides rising or falling. The index choice below makes
                // bottomLeftVertex the higher end of the run and bottomRightVertex the lower end,
                // in all four combinations of isUp and RailOnLeft.
                bool isUp = Height > 0;

                Vect3 bottomLeftVertex = mCalculatedVertices[isUp != RailOnLeft ? 1 : 0];
                Vect3 bottomRightVertex = mCalculatedVertices[isUp != RailOnLeft ? 0 : 1];
                // minusZoom flips the sign of moves along local x, so the same step code walks
                // from the lower end towards the higher end in both directions.
                double minusZoom = isUp ? -1 : 1;

                var vertices = new List<WireframeVertex>();
                bool needRemove = false;
                // Index 1 is the vertex added GlobalSlabThickness below the higher end in the
                // connected case.
                int removeIndex = 1;

                double stepHeight = StepHeight;
                double stepLength = StepLength;
                // Taking the absolute height lets falling blocks reuse the same formulas.
                double height = System.Math.Abs(Height);
                double stairAngleRad = StairAngle;
                double tan = System.Math.Tan(stairAngleRad);

                // This is the vertical thickness of a sloped slab with perpendicular thickness
                // GlobalStairThickness; for example, 200 mm at 30° gives 200 / 0.866 ≈ 231 mm.
                double slabWidth = GlobalStairThickness / System.Math.Cos(stairAngleRad);

                //bal alsó csúcs
                vertices.Add(wireframe.AddVertex(bottomLeftVertex - new Vect3(0, 0, stepHeight)));
                // The face at the higher end is face 1 for rising blocks and face 0 for falling
                // ones. When a neighbour is attached there, the profile gets a horizontal notch
                // GlobalSlabThickness deep at that end.
                if (mConnectionFaces[isUp ? 1 : 0].ConnectedBuildingBlock != null) //ha csatlakozási felület
                {
                    var vertex = wireframe.AddVertex(bottomLeftVertex - new Vect3(0, 0, GlobalSlabThickness));
                    vertices.Add(vertex);

                    needRemove = true;

                    // x turns the vertical gap stepHeight + slabWidth − GlobalSlabThickness into a
                    // horizontal run by dividing by the slope's tangent.
                    double x = (stepHeight + slabWidth - GlobalSlabThickness) / tan;
                    vertices.Add(wireframe.AddVertex(bottomLeftVertex + TransformOrientation(new Vect3(-x * minusZoom, 0, 0)) - new Vect3(0, 0, GlobalSlabThickness)));
                }
                else
                {
                    // Without a neighbour, the profile drops stepHeight + slabWidth below the
                    // higher end, where the sloped underside starts.
                    vertices.Add(wireframe.AddVertex(bottomLeftVertex - new Vect3(0, 0, stepHeight + slabWidth)));
                }

                // offset is the horizontal run over which the underside, at slope tan, descends
                // from stepHeight + slabWidth below the higher end to GlobalSlabThickness below
                // the lower end. The next vertex is therefore placed Width − offset from the lower
                // end.
                double offset = (height + GlobalSlabThickness - stepHeight - slabWidth) / tan;

                vertices.Add(wireframe.AddVertex(bottomRightVertex + TransformOrientation(new Vect3((-Width + offset) * minusZoom, 0, 0)) - new Vect3(0, 0, GlobalSlabThickness)));
                vertices.Add(wireframe.AddVertex(bottomRightVertex - new Vect3(0, 0, GlobalSlabThickness)));
                // The profile reaches the lower end on the walking line, giving 5 vertices (6 when
                // connected). The loop then adds one run and one rise per step, so 3 steps give 9
                // profile vertices without a neighbour.
                vertices.Add(wireframe.AddVertex(bottomRightVertex));

                Vect3 vertex2 = bottomRightVertex;
                // The loop runs NumberOfSteps − 1 times, because the last tread closes back to
                // vertices[0], which lies stepHeight below the higher end.
                for (int i = 1; i < NumberOfSteps; i++)
                {
                    vertex2 += TransformOrientation(new Vect3(-stepLength * minusZoom, 0, 0));
                    vertices.Add(wireframe.AddVertex(vertex2));

                    vertex2 += TransformOrientation(new Vect3(0, 0, stepHeight));
                    vertices.Add(wireframe.AddVertex(vertex2));
                }

                int vertexCount = vertices.Count;
                // ToArray snapshots the front profile, so the loop can append the back copies
                // (each shifted by Depth along local y) without enumerating the list it grows.
                // vertexCount marks where the copies start.
                foreach (var item in vertices.ToArray())
                    vertices.Add(wireframe.AddVertex(item.Coords + TransformOrientation(new Vect3(0, Depth, 0))));

                for (int i = 0; i < vertexCount; i++)
                {
                    // The first edge walks the front profile and wraps from the last vertex to
                    // vertices[0]. The second walks the back copy in reverse, pairing Count−1−i
                    // with Count−2−i and closing from index vertexCount to the last vertex. The
                    // third joins each front vertex to its back copy.
                    wireframe.AddEdge(vertices[i], vertices[i == vertexCount - 1 ? 0 : i + 1]);
                    wireframe.AddEdge(vertices[vertices.Count - 1 - i], vertices[i == vertexCount - 1 ? vertices.Count - 1 : vertices.Count - 2 - i]);

                    wireframe.AddEdge(vertices[i], vertices[i + vertexCount]);
                }
                #endregion

                // This operation also counts edges and faces, generates dimensions and builds
                // topology, all before any edge is removed.
                wireframe.EndOperation(EndOperationTasks.Optimize |
                    EndOperationTasks.CountEdges |
                    EndOperationTasks.CountFaces |
                    EndOperationTasks.GenerateDimensions |
                    EndOperationTasks.BuildTopology);

                if (needRemove)
                {
                    wireframe.BeginOperation(group);
                    #region

                    // Only the first visible edge at the notch vertex whose direction is parallel
                    // to the block's local y axis is removed, which is the edge built above to its
                    // back copy. ToArray keeps the enumeration separate from the removal.
                    foreach (var edge in vertices[removeIndex].EdgesVisible.ToArray())
                    {
                        Vect3 dir = Vect3.Normalize(edge.Direction);
                        if (ApproximateComparer.Default.Equals(System.Math.Abs(Vect3.Dot(dir, TransformOrientation(Vect3.UnitY))), 1))
                        {
                            wireframe.RemoveEdge(edge);
                            break;
                        }
                    }
                    #endregion
                    // The second operation ends with no extra tasks.
                    wireframe.EndOperation(EndOperationTasks.None);
                }


            }
            else
            {
                // Without stairs the body is a box whose top follows the two corners, so a nonzero
                // Height makes the top a sloped quad.
                wireframe.BeginOperation(group);

                var vertices = new List<WireframeVertex>();

                // The bottom rectangle, vertices 0–3, sits GlobalSlabThickness below the corner
                // line and its Depth-shifted copy; the top rectangle, vertices 4–7, lies on them.
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, -GlobalSlabThickness)));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, -GlobalSlabThickness)));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));

                vertices.Add(wireframe.AddVertex(mCalculatedVertices[0]));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[1]));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0))));
                vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0))));

                AddEdge(vertices[0], vertices[1], wireframe);
                AddEdge(vertices[1], vertices[2], wireframe);
                AddEdge(vertices[2], vertices[3], wireframe);
                AddEdge(vertices[3], vertices[0], wireframe);

                AddEdge(vertices[4], vertices[5], wireframe);
                AddEdge(vertices[5], vertices[6], wireframe);
                AddEdge(vertices[6], vertices[7], wireframe);
                AddEdge(vertices[7], vertices[4], wireframe);

                AddEdge(vertices[0], vertices[4], wireframe);
                AddEdge(vertices[1], vertices[5], wireframe);
                AddEdge(vertices[2], vertices[6], wireframe);
                AddEdge(vertices[3], vertices[7], wireframe);

                // The bottom face is listed 3, 2, 1, 0, opposite to the top face's 4, 5, 6, 7, and
                // the four side faces follow around the box.
                CreateFace(wireframe, vertices, new[] { 3, 2, 1, 0 });
                CreateFace(wireframe, vertices, new[] { 4, 5, 6, 7 });
                CreateFace(wireframe, vertices, new[] { 0, 1, 5, 4 });
                CreateFace(wireframe, vertices, new[] { 1, 2, 6, 5 });
                CreateFace(wireframe, vertices, new[] { 2, 3, 7, 6 });
                CreateFace(wireframe, vertices, new[] { 3, 0, 4, 7 });

                wireframe.EndOperation(EndOperationTasks.Optimize |
                    EndOperationTasks.CountEdges |
                    EndOperationTasks.CountFaces |
                    EndOperationTasks.GenerateDimensions |
                    EndOperationTasks.BuildTopology);
            }
        }

        public override void CreateDimensions()
        {
            // The list is rebuilt on each call, so repeated calls do not accumulate dimensions.
            mDimensions.Clear();

            // Width runs along the front edge at zero elevation, offset by Spacing towards
            // negative local y. Depth spans the far end at Height with no offset. Height rises at
            // the far front corner, also offset by Spacing.
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(0, -Depth, 0)), Transform(new Vect3(Width, -Depth, 0)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this, false, false));
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(Width, 0, Height)), Transform(new Vect3(Width, -Depth, Height)), TransformOrientation(new Vect3(0, 0, 0)), ObjectParameter.Depth, this, false, false));
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(Width, -Depth, 0)), Transform(new Vect3(Width, -Depth, Height)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Height, this, false, false));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.BlockUp;
        }

        protected internal override void CreateSlabContour(WireframeGroup group)
        {
            EnsureVerticesGenerated();

            // Blocks without a rail add no contour edges.
            if (NoRail)
                return;

            if (DoubleRail)
                CreateSlabContourForDoubleRail(group);
            else
                CreateSlabContourForSingleRail(group);
        }

        private void CreateSlabContourForSingleRail(WireframeGroup group)
        {
            var vertices = new List<WireframeVertex>();
            // The two calculated corners give one contour edge, shifted to the y = 0 edge when the
            // rail is on the left.
            foreach (Vect3 vertex in mCalculatedVertices)
            {
                Vect3 coords = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(vertex) : vertex;
                vertices.Add(group.Wireframe.AddVertex(coords));
            }

            for (int i = 0; i < vertices.Count - 1; i++)
            {
                WireframeEdge edge = AddEdge(vertices[i], vertices[i + 1], (BuildingBlockWireframeModel)group.Wireframe);
                // Each contour edge carries a reference back to this block under BlockReference.
                edge.Data[BalustradingRefNames.BlockReference] = this;
            }
        }

        private void CreateSlabContourForDoubleRail(WireframeGroup group)
        {
            CreateSlabContourForSingleRail(group);

            // The double rail adds the y = 0 edge, from the end of the run at Height back to the
            // origin corner, also tagged with this block.
            WireframeVertex topRightXZerVertex = group.Wireframe.AddVertex(Transform(new Vect3(Width, 0, Height)));
            WireframeVertex bottomLeftXZerVertex = group.Wireframe.AddVertex(Transform(new Vect3(0, 0, 0)));
            WireframeEdge edge = group.Wireframe.AddEdge(topRightXZerVertex, bottomLeftXZerVertex);
            edge.Data[BalustradingRefNames.BlockReference] = this;
        }

        private Vect3 GetYOffsetedVertexForRailOnLeft(Vect3 vect)
        {
            // Both corners share local y = −Depth, so the direction is ±1 for a nonzero Width. For
            // example, reversed corners at x = 4000 and x = 0 give +1 and move the vertex by
            // +Depth to y = 0. Any other value leaves the vertex unchanged.
            double direction = GetXDirection();

            Vect3 orientationVect = TransformOrientation(new Vect3(0, Depth, 0));
            if (ApproximateComparer.Default.Equals(direction, -1))
                vect -= orientationVect;
            else if (ApproximateComparer.Default.Equals(direction, 1))
                vect += orientationVect;

            return vect;
        }

        private double GetXDirection()
        {
            // Both corners are brought back into local coordinates, so the sign of their x
            // difference reflects the corner order rather than the block's rotation.
            Vect3 p1 = ReverseTransform(mCalculatedVertices[0]);
            Vect3 p2 = ReverseTransform(mCalculatedVertices[1]);

            Vect2 dir = Vect2.Normalize((p1 - p2).XY);
            return dir.x;
        }

        private Vect3 ReverseTransform(Vect3 v)
        {
            // This undoes a placement made of a rotation by Rotation about Z followed by a
            // translation to Origo.
            return Vect3.Rotate(v - Origo, -Rotation, Vect3.UnitZ);
        }

        #endregion
    }
}
