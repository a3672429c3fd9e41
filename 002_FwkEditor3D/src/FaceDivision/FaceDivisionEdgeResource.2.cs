/*
 * Describes one edge type of a face division as a named set of six widths. The resource watcher
 * keeps these as prototypes and copies them onto wireframe edges. The left and right widths come
 * from the edge type's width keys, the M pair forms the profile thickness, and the G pair forms
 * the thickness used next to infills. Clone and Equals both cover the name and all six widths but
 * not the view context, so a clone compares equal to its source unless a width is NaN.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;

namespace FwkEditor3D.FaceDivision
{
    public class FaceDivisionEdgeResource : WireframeResource
	{
        string m_Name;
        double varWidthL;
        double varWidthR;
        double varWidthML;
        double varWidthMR;
        double varWidthGR;
        double varWidthGL;


		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

        public double VarWidthL
		{
			get { return varWidthL; }
			set { varWidthL = value; }
		}

        public double VarWidthR
		{
			get { return varWidthR; }
			set { varWidthR = value; }
		}

        public double VarWidthML
		{
			get { return varWidthML; }
			set { varWidthML = value; }
		}

        public double VarWidthMR
		{
			get { return varWidthMR; }
			set { varWidthMR = value; }
		}

        public double VarWidthGR
		{
			get { return varWidthGR; }
			set { varWidthGR = value; }
		}

        public double VarWidthGL
		{
			get { return varWidthGL; }
			set { varWidthGL = value; }
		}

        /// <summary>
        /// default profile thickness of fixed edges
        /// </summary>
        public ProfileThickness DefaultProfileThickness
        {
            // Built anew on every read from the current ML and MR widths, so a later setter call
            // changes what the next read returns; the left width is passed first.
            get { return new ProfileThickness(VarWidthML, VarWidthMR); }
        }

        /// <summary>
        /// ProfileThickness of adjacent infills at default thickness
        /// </summary>
        public ProfileThickness DefaultGlassThickness
        {
            get { return new ProfileThickness(VarWidthGL, VarWidthGR); }
        }

		public FaceDivisionEdgeResource()
		{
		}

        public FaceDivisionEdgeResource(IViewContext pViewContext) : base(pViewContext) { }
        
		public override WireframeResource Clone()
		{
            var result = new FaceDivisionEdgeResource(ViewContext);
            result.Name = Name;
			result.VarWidthL = VarWidthL;
			result.VarWidthR = VarWidthR;
			result.VarWidthML = VarWidthML;
			result.VarWidthMR = VarWidthMR;
			result.VarWidthGR = VarWidthGR;
			result.VarWidthGL = VarWidthGL;
            return result;
		}

		public override bool Equals(WireframeResource other)
		{
			var other2 = other as FaceDivisionEdgeResource;
			// Widths are compared with exact double equality, so 1.0 and 1.0000001 count as
			// different resources; a null argument or a resource of another type gives false.
			return other2 != null &&
			m_Name == other2.m_Name &&
			this.VarWidthR == other2.VarWidthR &&
			this.VarWidthL == other2.VarWidthL &&
			this.VarWidthML == other2.VarWidthML &&
			this.VarWidthMR == other2.VarWidthMR &&
			this.VarWidthGL == other2.VarWidthGL &&
			this.VarWidthGR == other2.VarWidthGR;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
