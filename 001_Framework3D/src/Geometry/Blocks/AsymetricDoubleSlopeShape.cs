/*
 * Holds the data types that describe how a block dimension is measured. AsymetricDoubleSlopeShape
 * keeps four BlockDimension references: depth, both eave heights and ridge height.
 * BlockDimentionCotationType records a node index, an edge index, a parameter kind and a scale.
 * PBlockDimentionCotationType adds a cotation type, which BlockDimension uses as the key when it
 * groups these records.
 */
using System;

namespace Framework3D.Geometry.Blocks
{
    public class AsymetricDoubleSlopeShape
    {
        private BlockDimension mDepth;
        private BlockDimension mRightEveHeight;
        private BlockDimension mLeftEveHeight;
        private BlockDimension mRidgeHeight;

        /// <summary>
        /// Arguments come left eave before right eave; the references are stored as given, so later
        /// changes to these dimension objects are seen here.
        /// </summary>
        public AsymetricDoubleSlopeShape(BlockDimension depth, BlockDimension leftEveHeight, BlockDimension rightEveHeight, BlockDimension ridgeHeight)
        {
            mDepth=depth;
            mRightEveHeight=rightEveHeight;
            mLeftEveHeight=leftEveHeight;
            mRidgeHeight=ridgeHeight;
        }

        public void ComputeShapeFromW()
        {
            
        }

        public void ComputeShapeFromD()
        {
        }
    }

    [Serializable]
    public class BlockDimentionCotationType
    {
        /// <summary>
        /// Fields are protected so that the PBlockDimentionCotationType constructors can set them
        /// directly.
        /// </summary>
        protected int node;
        protected int edge;
        protected eBlockDimentionCotationTypeParameter parameter;
        protected double scale;

        /// <summary>
        /// Leaves every field at its default, so Scale is 0 here, while the three-argument
        /// constructor sets it to 1.0.
        /// </summary>
        public BlockDimentionCotationType()
        {
        }

        /// <summary>
        /// Copies the four base fields only; BlockDimension passes a PBlockDimentionCotationType
        /// here to drop its Type, which it keeps as the dictionary key instead.
        /// </summary>
        public BlockDimentionCotationType( BlockDimentionCotationType bdct )
        {
            node = bdct.node;
            edge = bdct.edge;
            parameter = bdct.parameter;
            scale = bdct.scale;
        }

        public BlockDimentionCotationType(int n, int e, eBlockDimentionCotationTypeParameter p)
        {
            node = n; edge = e; parameter = p; scale = 1.0;
        }
        public BlockDimentionCotationType(int n, int e, eBlockDimentionCotationTypeParameter p, double s)
        {
            node = n; edge = e; parameter = p; scale = s;
        }

        // --------------------------------------------------------
        // Getters & Setters
        // --------------------------------------------------------
        public int Node { get { return node; } }
        public int Edge { get { return edge; } }
        public eBlockDimentionCotationTypeParameter Parameter { get { return parameter; } }
        public double Scale { get { return scale; } }
    }

    public class PBlockDimentionCotationType : BlockDimentionCotationType
    {
        private eBlockDimentionCotationType type;

        public PBlockDimentionCotationType()
        {
        }

        /// <summary>
        /// Sets only the type, leaving node and edge at 0, the parameter at its default value and
        /// scale at 0.
        /// </summary>
        public PBlockDimentionCotationType(eBlockDimentionCotationType t)
        {
            type = t;
        }
        public PBlockDimentionCotationType(eBlockDimentionCotationType t, int n, int e)
        {
            type = t; node = n; edge = e; parameter = eBlockDimentionCotationTypeParameter.Undefined; scale = 1.0;
        }
        public PBlockDimentionCotationType(eBlockDimentionCotationType t, int n, int e, eBlockDimentionCotationTypeParameter p)
        {
            type = t; node = n; edge = e; parameter = p; scale = 1.0;
        }
        public PBlockDimentionCotationType(eBlockDimentionCotationType t, int n, int e, eBlockDimentionCotationTypeParameter p, double s)
        {
            type = t; node = n; edge = e; parameter = p; scale = s;
        }

        // --------------------------------------------------------
        // Getters & Setters
        // --------------------------------------------------------
        public eBlockDimentionCotationType Type { get { return type; } }

    }
}
