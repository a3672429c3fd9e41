using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// The wireframe of a structure: building-block chains and the other groups of the model, made
    /// of RenviRen vertices, edges and faces. Groups removed since the model was last saved are
    /// kept, so that an undo can bring them back; they are not saved with the model.
    /// </summary>
    public class RenviRenWireframeModel : BuildingBlockWireframeModel
    {
        [Skip]
        protected List<WireframeGroup> _removedGroups = new List<WireframeGroup>();

        public RenviRenWireframeModel()
            : this(null)
        {
        }

        public RenviRenWireframeModel(IViewContext pViewContext, Enum pViewFilter = null)
            : base(pViewContext, pViewFilter)
        {
        }

        public IEnumerable<WireframeGroup> GetGroupsRemovedInLastSession()
        {
            return _removedGroups;
        }

        protected override void OnGroupAdded(WireframeGroup pGroup)
        {
            base.OnGroupAdded(pGroup);
            _removedGroups.Remove(pGroup);
        }

        protected override void OnGroupRemoved(WireframeGroup pGroup)
        {
            base.OnGroupRemoved(pGroup);
            _removedGroups.Add(pGroup);
        }

        protected override WireframeVertex CreateVertex(Vect3 pCoords, string pCustomId = null)
        {
            return new RenviRenWireframeVertex(pCoords, this, ViewContext, pCustomId);
        }

        protected override WireframeEdge CreateEdge(WireframeVertex pStart, WireframeVertex pEnd, string pCustomId = null)
        {
            return new RenviRenWireframeEdge(pStart, pEnd, this, ViewContext, pCustomId);
        }

        protected override WireframeFace CreateFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, string pCustomId = null)
        {
            return new RenviRenWireframeFace(pVerts, pEdges, this, ViewContext, pCustomId);
        }

        public override WireframeModel CreateWireframeModel()
        {
            return new RenviRenWireframeModel();
        }
    }
}
