/*
 * Holds the slope description that a chain's blocks share: eve, ridge and symmetric ridge heights,
 * each a BlockDimensionData with W and D values. It also holds the depth taken from one block
 * parameter and references to the chain wireframe's gutter, ridge and symmetric ridge edges.
 * Gutter, Ridge and SymmetricRidge turn those edges into delta and radius values through
 * ResourceFinder. The compute methods and SlopeAngle are overridable, and here they are empty or
 * return a fixed value. BlockUpdater fills W or D first and then calls ComputeShapeFromW or
 * ComputeShapeFromD.
 */
using Framework3D.VirtualDatabase;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;
using System;
using ITelterelBlock = Framework3D.Geometry.Blocks.IHydroBlock;
using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using TelterelWireframeEdgeResource = Framework3D.VirtualDatabase.HydroWireframeEdgeResource;

namespace Framework3D.Geometry.Blocks
{
    public class SlopeShape
    {
        protected BlockDimension mDepth;
        protected ObjectParameter mDepthParameter;
        public ITelterelBlock Block { get; set;  }
        protected EdgesReferences mEdgesReferences = new EdgesReferences();

        public BlockDimensionData mEveHeightData = new BlockDimensionData();
        public BlockDimensionData mRidgeHeightData = new BlockDimensionData();
        public BlockDimensionData mSymmetricRidgeHeightData = new BlockDimensionData();

        /// <summary>
        /// Only D defaults are set, for eve and ridge; the symmetric ridge W copies whatever W the
        /// new ridge data starts with.
        /// </summary>
        public SlopeShape(ITelterelBlock b, ObjectParameter dp, BlockDimension d)
        {
            mEveHeightData.D = 2200.0;
            mRidgeHeightData.D = 3000.0;
            mDepthParameter = dp;
            mDepth = d;
            mSymmetricRidgeHeightData.W = mRidgeHeightData.W;
            Block = b;
        }

        public SlopeShape(ITelterelBlock b, ObjectParameter dp,  BlockDimension d, BlockDimension e, BlockDimension r)
            : this(b, dp, d)
        {
        }

        /// <summary>
        /// The base value is a full turn, 2π radians.
        /// </summary>
        public virtual double SlopeAngle()
        {
            return 2.0 * Math.PI;
        }

        public BlockDimensionData EveHeight
        {
            get { return mEveHeightData; }
        }
        public BlockDimensionData RidgeHeight
        {
            get { return mRidgeHeightData; }
        }
        public BlockDimensionData SymmetricRidgeHeight
        {
            get { return mSymmetricRidgeHeightData; }
            // Copies into the held data instead of replacing it, so existing references to
            // SymmetricRidgeHeight stay live.
            set { mSymmetricRidgeHeightData.CopyFrom(value); }
        }

        public TelterelWireframeEdge edgeGutterReference
        {
            get { return mEdgesReferences.edgeGutterReference;}
            set { mEdgesReferences.edgeGutterReference = value;}
        }
        public TelterelWireframeEdge edgeRidgeReference
        {
            get {return mEdgesReferences.edgeRidgeReference;}
            set {mEdgesReferences.edgeRidgeReference = value;}
        }

        public TelterelWireframeEdge edgeRidgeSymetricalReference
        {
            get { return mEdgesReferences.edgeRidgeSymetricalReference; }
            set { mEdgesReferences.edgeRidgeSymetricalReference = value;}
        }

        /// <summary>
        /// Parses the depth parameter's text form on every read, so a non-numeric value throws;
        /// BlockUpdater compares shapes by this value.
        /// </summary>
        public double WireframeDepth
        {
            get
            { return  double.Parse(mDepth.Block.GetParameter(mDepthParameter).ToString()); }
        }

        public virtual void ComputeShapeFromW()
        {
        }

        public virtual void ComputeSymetricShapeFromW()
        {
        }

        public DoubleVect2 SymmetricRidge
        {
            get
            {
                // Without a reference edge the result is a default DoubleVect2; a ValidResource
                // that is not a TelterelWireframeEdgeResource also yields the default.
                if (edgeRidgeSymetricalReference != null)
                {
                    return ResourceFinder.findDeltaRadius(edgeRidgeSymetricalReference.ValidResource as TelterelWireframeEdgeResource);
                }
                else
                    return new DoubleVect2();
            }
        }

        public DoubleVect2 Ridge
        {
            get
            {
                if (edgeRidgeReference != null)
                {
                    return ResourceFinder.findDeltaRadius(edgeRidgeReference.ValidResource as TelterelWireframeEdgeResource);
                }
                else
                    return new DoubleVect2();
            }
        }
        public DoubleVect2 Gutter
        {
            get
            {
                if (edgeGutterReference != null)
                {
                    return ResourceFinder.findDeltaRadius(edgeGutterReference.ValidResource as TelterelWireframeEdgeResource);
                }
                else
                    return new DoubleVect2();
            }
        }

        public virtual void ComputeShapeFromD()
        {
            
        }

        public virtual void ComputeSymmetricShapeFromD()
        {
        }

    }
}
