/*
 * Describes a face division infill as a name, an alignment and a wireframe element id, which the
 * resource watcher keeps as prototypes and clones onto faces. Clone copies all three values
 * together with the view context, and Equals compares the same three but leaves the view context
 * out.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;

namespace FwkEditor3D.FaceDivision
{
    public class FaceDivisionFaceResource : WireframeResource 
    {
        string m_Name;
        public PositionEnum m_Alignement;

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

        public PositionEnum Alignement
		{
			get { return m_Alignement; }
			set { m_Alignement = value; }
		}

        public WireframeElementId WireframeElementId { get; set; }

		public FaceDivisionFaceResource()
		{
		}

		/// <summary>
		/// Sets only the name; the view context is left to the base class's parameterless
		/// constructor.
		/// </summary>
		public FaceDivisionFaceResource(string name)
		{
			Name = name;
		}		
       
        public FaceDivisionFaceResource(IViewContext pViewContext) : base(pViewContext) { }
        
		public override WireframeResource Clone()
		{
			var result = new FaceDivisionFaceResource(ViewContext);
			result.Name = Name;
            result.Alignement = Alignement;
            result.WireframeElementId = WireframeElementId;
            return result;
		}

		public override bool Equals(WireframeResource other)
		{
			var other2 = other as FaceDivisionFaceResource;
			return other2 != null && Name == other2.Name && Alignement == other2.Alignement && WireframeElementId == other2.WireframeElementId;
		}

		public override string ToString()
		{
			return Name;
		}

	}
}
