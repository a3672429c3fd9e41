/*
 * Abstract base for balustrading pieces. Process-wide defaults for sizes and offsets live in
 * static fields that the static constructor sets, and a static bottom connection type picks the
 * polyline offset. CreateWireframe hands all geometry to the subclass's CreateSlabBody.
 * CreateSlabContour turns the cached vertex list into a chain of edges, each tagged with this
 * block. CreateSlabFace tags faces with a slab orientation.
 */
using System;
using System.Collections.Generic;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Utils;
using Welnevan.Serialization.Attributes;
using Welnevan.ParametricBlocks.Balustrading;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization;





namespace Welnevan.ParametricBlocks.Balustrading
{
	public abstract class BalustradingBlock : BuildingBlock
	{
		
		/// <summary>
		/// CreateSlabContour reads this list right after calling EnsureVerticesGenerated.
		/// </summary>
		[Skip] protected List<Vect3> mCalculatedVertices;
        /// <summary>
        /// These statics are shared by every balustrading block, so assigning one changes the value
        /// for all of them at once.
        /// </summary>
        public static double GlobalBalustradingHeight;
        public static double GlobalBalustradingCornerOffset;
        public static double GlobalBalustradingHandrailOverhang;
        public static double GlobalSlabThickness;
        public static double GlobalStairThickness;
        public static double GlobalD1;
        public static double GlobalD3;
        public static double GlobalMinimumStairPostOffset;

        static BalustradingBlock()
        {
            // UnitMultiplier is 1e3 from ParametricObject, so the height starts at 1000, the same
            // scale as the plain numbers below.
            GlobalBalustradingHeight = 1 * UnitMultiplier;
            GlobalBalustradingCornerOffset = 150;
            GlobalBalustradingHandrailOverhang = 100;
            GlobalSlabThickness = 300;
            GlobalStairThickness = 200;
            GlobalD1 = 90;
            GlobalD3 = 15;
            GlobalMinimumStairPostOffset = 101;
            // With SideSlab as the starting type, GlobalPolylineOffset starts at 30.
            CurrentBottomConnectionType = BottomConnectionTypeSideSlab;
        }

        public static readonly double TopConnectionOffset = -50;
        public static readonly double SideConnectionOffset = 30;
        /// <summary>
        /// Only TopSlab gives the -50 offset; SideSlab, both BeforeSlab types, OnWall and any other
        /// string give 30.
        /// </summary>
        public static double GlobalPolylineOffset{ get { return CurrentBottomConnectionType == BottomConnectionTypeTopSlab ? TopConnectionOffset : SideConnectionOffset; } }

        /// <summary>
        /// The == checks on this string compare text, so any string equal to one of the constants
        /// below matches it.
        /// </summary>
        public static string CurrentBottomConnectionType;
        public static readonly string BottomConnectionTypeTopSlab = "TopSlab";
        public static readonly string BottomConnectionTypeSideSlab = "SideSlab";
        public static readonly string BottomConnectionTypeBeforeSlabTop = "BeforeSlab_TopConn";
        public static readonly string BottomConnectionTypeBeforeSlabSide = "BeforeSlab_SideConn";
        public static readonly string BottomConnectionTypeOnWall = "OnWall";

        public enum RailPositionType
        {
            None,
            Right,
            Left,
            Double
        }

        public enum SlabFaceTypes { None, Top, Bottom, Side, Front }

        /// <summary>
        /// The constructor sets Right, and only subclasses can change it; the four bool properties
        /// below each test one enum value.
        /// </summary>
        public BalustradingBlock.RailPositionType RailPosition { get; protected set; }
        public bool RailOnRight { get { return RailPosition == BalustradingBlock.RailPositionType.Right; } }
        public bool RailOnLeft { get { return RailPosition == BalustradingBlock.RailPositionType.Left; } }
        public bool DoubleRail { get { return RailPosition == BalustradingBlock.RailPositionType.Double; } }
        public bool NoRail { get { return RailPosition == BalustradingBlock.RailPositionType.None; } }
        public virtual bool HasStairComponent { get { return false; } }
        
        /// <summary>
        /// The getter casts mChain and throws InvalidCastException if it holds a different chain
        /// type; the setter accepts any value.
        /// </summary>
        public BalustradingBlockChain Chain {get{return (BalustradingBlockChain)mChain;} set{mChain=value;}}

        public BalustradingBlock(IViewContext pViewContext = null) : base(pViewContext) {
            RailPosition = RailPositionType.Right;
        }

        protected internal abstract void CreateSlabBody(WireframeGroup group);

        /// <summary>
        /// The wireframe argument is not used here; only the group goes to CreateSlabBody.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group) {
            CreateSlabBody(group);
        }

        /// <summary>
        /// Adds all vertices first, then joins each neighbouring pair, so n points give an open
        /// chain of n-1 edges with no closing edge. For example, 4 points give 3 edges, and 0 or 1
        /// point gives none. group.Wireframe is cast to BuildingBlockWireframeModel for AddEdge.
        /// </summary>
        protected internal virtual void CreateSlabContour(WireframeGroup group) {
            EnsureVerticesGenerated();
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            for (int i = 0; i < mCalculatedVertices.Count; i++)
                vertices.Add(group.Wireframe.AddVertex(mCalculatedVertices[i], null));
            for (int i = 0; i < vertices.Count - 1; i++) {
                var edge = AddEdge(vertices[i], vertices[i + 1], (BuildingBlockWireframeModel)group.Wireframe);
                // Each edge stores a reference back to this block under BlockReference.
                edge.Data[BalustradingRefNames.BlockReference] = this;
            }
        }

        /// <summary>
        /// Builds the face from allVerts picked by the given indices in order, then stores the
        /// orientation under the SlabFaceType key.
        /// </summary>
        protected WireframeFace CreateSlabFace(WireframeModel model, List<WireframeVertex> allVerts, BalustradingBlock.SlabFaceTypes faceOrientation, params int[] indicies) {
            WireframeFace face = CreateFace(model, allVerts, indicies);
            face.Data[BalustradingRefNames.SlabFaceType] = faceOrientation;
            return face;
        }
	}
}
