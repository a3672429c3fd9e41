/*
 * Stores the profile widths, input angles and orientation flags of an edge in the face division,
 * and answers width queries for one side of a segment. The VarWidth* properties read and write the
 * width fields, while the Width* properties return the same fields read-only, so both views always
 * agree. GetHalfprofileDimensions combines the Mirrored and FlippedContourEdge flags with the
 * chain's contour data to pick which pair of widths to return. Clone copies every field, Equals
 * compares all of them, and EqualsExceptMirroring leaves out both Mirrored and FlippedContourEdge.
 */
using Welnevan.Wireframe;


using Welnevan.AppFwExt.ProjectFramework;

using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager;

using Framework3D;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;

using Welnevan.Math;
using Welnevan.Math.Geometry;

namespace FwkEditor3D.FaceDivision
{
    /// <summary>
    /// Summary description for FaceDivisionEdgeResource.
    /// </summary>
    public class FaceDivisionEdgeResource : WireframeResource, IProfileResource
    {
        #region Fields

        /// <summary>
        /// Shown by ToString and compared with string equality in both equality checks, so two null
        /// names count as equal.
        /// </summary>
        private string m_Name;

        /// <summary>
        /// The plain R/L pair and the M pair are the widths GetHalfprofileDimensions returns, and
        /// the G pair is the second value it pairs with the plain widths.
        /// </summary>
        private double m_VarWidthR;
        private double m_VarWidthL;
        private double m_VarWidthMR;
        private double m_VarWidthML;
        private double m_VarWidthGR;
        private double m_VarWidthGL;
        /// <summary>
        /// A true value swaps the side once in GetHalfprofileDimensions; combined with
        /// FlippedContourEdge, two swaps cancel out.
        /// </summary>
        private bool m_Mirrored;

        /// <summary>
        /// The angles are only stored, cloned and compared here; nothing in this class computes
        /// with them.
        /// </summary>
        private double m_InputAngle;
        private double m_InputAngleR;
        private double m_InputAngleL;

        #endregion
        #region Proprties
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public double VarWidthL
        {
            get { return m_VarWidthL; }
            set { m_VarWidthL = value; }
        }
        public double VarWidthR
        {
            get { return m_VarWidthR; }
            set { m_VarWidthR = value; }
        }

        public double VarWidthML
        {
            get { return m_VarWidthML; }
            set { m_VarWidthML = value; }
        }
        public double VarWidthMR
        {
            get { return m_VarWidthMR; }
            set { m_VarWidthMR = value; }
        }

        public double VarWidthGL
        {
            get { return m_VarWidthGL; }
            set { m_VarWidthGL = value; }
        }
        public double VarWidthGR
        {
            get { return m_VarWidthGR; }
            set { m_VarWidthGR = value; }
        }

        /// <summary>
        /// Read-only view of m_VarWidthR; WidthL, WidthMR, WidthML, WidthGR and WidthGL follow the
        /// same pattern for their fields.
        /// </summary>
        public double WidthR
        {
            get
            {
                return m_VarWidthR;
            }
        }
        public double WidthL
        {
            get
            {
                return m_VarWidthL;
            }
        }

        public double WidthMR
        {
            get
            {
                return m_VarWidthMR;
            }
        }
        public double WidthML
        {
            get
            {
                return m_VarWidthML;
            }
        }

        public double WidthGR
        {
            get
            {
                return m_VarWidthGR;
            }
        }
        public double WidthGL
        {
            get
            {
                return m_VarWidthGL;
            }
        }

        public bool Mirrored
        {
            get { return m_Mirrored; }
            set { m_Mirrored = value; }
        }

        public double InputAngle
        {
            get { return m_InputAngle; }
            set { m_InputAngle = value; }
        }

        public double InputAngleR
        {
            get { return m_InputAngleR; }
            set { m_InputAngleR = value; }
        }

        public double InputAngleL
        {
            get { return m_InputAngleL; }
            set { m_InputAngleL = value; }
        }

        /// <summary>
        /// Like Mirrored, a true value makes GetHalfprofileDimensions answer for the opposite side;
        /// EqualsExceptMirroring leaves it out.
        /// </summary>
        public bool FlippedContourEdge
        { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Widths and angles start at 0.0, both flags at false and Name at null until they are set.
        /// </summary>
        public FaceDivisionEdgeResource()
        {

        }


        public FaceDivisionEdgeResource(IViewContext pViewContext)
            : base(pViewContext)
        {

        }

        #endregion
        #region Methods

        public override WireframeResource Clone()
        {
            // Only the view context is passed to the base; the remaining values are copied through
            // the setters.
            FaceDivisionEdgeResource pClone = new FaceDivisionEdgeResource(this.ViewContext);

            pClone.VarWidthR = this.m_VarWidthR;
            pClone.VarWidthL = this.m_VarWidthL;
            pClone.VarWidthMR = this.m_VarWidthMR;
            pClone.VarWidthML = this.m_VarWidthML;
            pClone.VarWidthGR = this.m_VarWidthGR;
            pClone.VarWidthGL = this.m_VarWidthGL;

            pClone.InputAngle = this.m_InputAngle;
            pClone.InputAngleR = this.m_InputAngleR;
            pClone.InputAngleL = this.m_InputAngleL;

            pClone.Mirrored = this.m_Mirrored;
            pClone.FlippedContourEdge = this.FlippedContourEdge;

            pClone.Name = this.m_Name;

            return pClone;
        }

        public override bool Equals(WireframeResource other)
        {
            var pOther = other as FaceDivisionEdgeResource;
            // Returns false for null or any other resource type; the two flags are compared only
            // after the name, widths and angles match.
            return pOther != null
                && this.EqualsExceptMirroring(pOther)
                && m_Mirrored == pOther.m_Mirrored
                && this.FlippedContourEdge == pOther.FlippedContourEdge;
        }

        public bool EqualsExceptMirroring(IProfileResource other)
        {
            var pOther = (other as FaceDivisionEdgeResource);

            // Doubles are compared exactly, so widths that differ only by rounding make the
            // resources unequal.
            return pOther != null &&
                   m_Name == pOther.m_Name &&
                   m_InputAngle == pOther.m_InputAngle &&
                   m_InputAngleL == pOther.m_InputAngleL &&
                   m_InputAngleR == pOther.m_InputAngleR &&
                   m_VarWidthGL == pOther.m_VarWidthGL &&
                   m_VarWidthGR == pOther.m_VarWidthGR &&
                   m_VarWidthL == pOther.m_VarWidthL &&
                   m_VarWidthML == pOther.m_VarWidthML &&
                   m_VarWidthMR == pOther.m_VarWidthMR &&
                   m_VarWidthR == pOther.m_VarWidthR;
        }

        /// <summary>
        /// Calculates the dimensions of the half of the profile opposite to the
        /// given segment.  (If the given side is left, this method returns properties
        /// of the right half of the profile.  On the other hand, if the given side is
        /// right, this method returns properties of the left half of the profile.)
        /// As a parameter, this method receives both the chain the given segment belongs
        /// to and the direction to which the segment is facing.  Therefore, it can request
        /// the contour specification of the chain, if necessary.
        /// </summary>
        public HalfprofileDimensions GetHalfprofileDimensions(Segment segment, Side side)
        {
            // We need to account the cases where the contour edge might have been
            // swapped to meet certain constraints. There, we actually need the opposite side.

            var chain = segment.Chain;
            // Taken from the caller's side before any flip, so the flags never change which branch
            // is chosen; a chain without contour data never inverts.
            bool invertCCW = chain.ContourData != null && chain.ContourData.InnerSideCCW == side;
            // Example: with FlippedContourEdge and Mirrored both true, Positive turns into
            // Negative and back into Positive, so the lookup uses the caller's side.
            if (FlippedContourEdge)
                side = BaseMath.OppositeSide(side);

            if (Mirrored)
                side = BaseMath.OppositeSide(side);

            // Non-contour chains, and contour chains queried from the side equal to InnerSideCCW,
            // return a plain width with its G width. Example: a non-contour chain with side
            // Negative, Mirrored true and not flipped becomes Positive, so the result is (WidthL,
            // WidthGL).
            if (!chain.IsContour || invertCCW)
            {
                if (side != Side.Positive)
                    return new HalfprofileDimensions(WidthR, WidthGR);
                else
                    return new HalfprofileDimensions(WidthL, WidthGL);
            }
            else
            {
                // Other contour cases return an M width with 0.0 as the second value: any side
                // other than Positive gives WidthML, and Positive gives WidthMR.
                if (side != Side.Positive)
                    return new HalfprofileDimensions(WidthML, 0.0);
                else
                    return new HalfprofileDimensions(WidthMR, 0.0);
            }
        }

        /// <summary>
        /// Pairs the left and right widths, regardless of Mirrored or FlippedContourEdge.
        /// </summary>
        public ProfileThickness DefaultProfileThickness
        {
            get { return new ProfileThickness(WidthL, WidthR); }
        }

        /// <summary>
        /// Pairs the G widths in the same way and also ignores both flags.
        /// </summary>
        public ProfileThickness DefaultGlassThickness
        {
            get { return new ProfileThickness(WidthGL, WidthGR); }
        }

        public override string ToString()
        {
            // Example: Name "Frame" with Mirrored true gives "Frame (mirrored)"; a null Name gives
            // only the suffix.
            string sMirr = Mirrored ? " (mirrored)" : "";
            return Name + sMirr;
        }

        #endregion
    }
}
