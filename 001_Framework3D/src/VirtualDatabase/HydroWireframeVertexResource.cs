/*
 * Holds the data attached to one wireframe vertex: a display name, a node type reference and an
 * edit id. Both constructors set the placeholder name "---", no node type and a fresh ObjectId.
 * The view-context constructor is the one that the Hydro validator and Clone use. Clone copies all
 * three values, so the copy shares the original's EditId, as it does for the face resource but not
 * for the edge resource.
 */
using System;

using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;

namespace Framework3D.VirtualDatabase
{
    [Serializable]
    public class HydroWireframeVertexResource : WireframeResource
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
        private NodeTypeReferencePtr m_NodeType;
        public NodeTypeReferencePtr NodeType
        {
            get
            {
                return m_NodeType;
            }
            set
            {
                m_NodeType = value;
            }
        }

        public ObjectId EditId { get; set; }

        /// <summary>
        ///  Konstruktor (Deserialisierung, Clone()).
        /// </summary>
        public HydroWireframeVertexResource()
        {
            Name = "---";
            NodeType = null;
            EditId = new ObjectId();
        }


        public HydroWireframeVertexResource(IViewContext pViewContext)
            : base(pViewContext)
        {
            Name = "---";
            NodeType = null;
            EditId = new ObjectId();
        }

        /// <summary>
        /// Returns false for any argument, so equality through this overload never holds, even for
        /// the same instance.
        /// </summary>
        public override bool Equals(WireframeResource other)
        {
            return false;
        }

        public override WireframeResource Clone()
        {
            var clone = new HydroWireframeVertexResource(ViewContext);
            clone.Name = Name;
            clone.NodeType = NodeType;
            clone.EditId = EditId;
            return clone;
        }
    } // class HydroWireframeVertexResource
}
