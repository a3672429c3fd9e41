/*
 * Holds the data attached to one wireframe face: a display name, an infill type reference, an
 * alignment, a wireframe element id and an edit id. Both constructors set the placeholder name
 * "---", no infill type and a fresh ObjectId, and Alignement keeps its default enum value. Clone
 * builds a new instance on the same view context and copies all five values, so unlike the edge
 * resource the copy shares the original's EditId.
 */
using System;

using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;

using Framework3D.Geometry.Blocks;

namespace Framework3D.VirtualDatabase
{
    [Serializable]
    public class HydroWireframeFaceResource : WireframeResource
    {
        private string m_Name;
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [SkipAttribute]
        private InfillTypeReferencePtr m_InfillType;
        public InfillTypeReferencePtr InfillType
        {
            get
            {
                return m_InfillType;
            }
            set
            {
                m_InfillType = value;
            }
        }


        /// <summary>
        /// The field is public like its property, so code can read or write the alignment without
        /// going through the setter.
        /// </summary>
        public PositionEnum m_Alignement;
        public PositionEnum Alignement
        {
            get
            {
                return m_Alignement;
            }
            set
            {
                m_Alignement = value;
            }
        }

        [SkipAttribute]
        public WireframeElementId WireframeElementId { get; set; }

        public ObjectId EditId { get; set; }

        /// <summary>
        ///  Konstruktor (Deserialisierung, Clone()).
        /// </summary>
        public HydroWireframeFaceResource()
        {
            Name = "---";
            InfillType = null;
            EditId = new ObjectId();
        }


        public HydroWireframeFaceResource(IViewContext pViewContext)
            : base(pViewContext)
        {
            Name = "---";
            InfillType = null;
            EditId = new ObjectId();
        }

        /// <summary>
        /// Always false, so no two face resources count as equal through this overload, not even
        /// one compared with itself.
        /// </summary>
        public override bool Equals(WireframeResource other)
        {
            return false;
        }

        public override WireframeResource Clone()
        {
            var clone = new HydroWireframeFaceResource(ViewContext);
            clone.Name = Name;
            clone.InfillType = InfillType;
            clone.Alignement = Alignement;
            clone.EditId = EditId;
            clone.WireframeElementId = WireframeElementId;
            return clone;
        }
    } // class HydroWireframeFaceResource

}
