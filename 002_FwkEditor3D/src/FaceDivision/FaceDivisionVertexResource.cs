/*
 * Describes a face division vertex by name alone. Clone copies the name and view context, while
 * Equals compares only the name, so two vertex resources with the same name are equal whatever
 * their view context.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;

namespace FwkEditor3D.FaceDivision
{
    public class FaceDivisionVertexResource : WireframeResource 
	{
        string m_Name;

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

        public FaceDivisionVertexResource()
		{
		}

        public FaceDivisionVertexResource(IViewContext pViewContext) : base(pViewContext) { }
        
		public override WireframeResource Clone()
		{
            var result = new FaceDivisionVertexResource(ViewContext);
            result.Name = Name;
            return result;
		}

		public override bool Equals(WireframeResource other)
		{
            var other2 = other as FaceDivisionVertexResource;
			return other2 != null && this.m_Name == other2.m_Name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
