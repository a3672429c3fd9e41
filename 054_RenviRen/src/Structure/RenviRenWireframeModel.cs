using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// The wireframe of a <see cref="Structure"/>: a building-block wireframe whose elements are
    /// the RenviRen vertex, edge and face types. It keeps the groups removed since it was created
    /// or loaded, so the structure can leave them out of the next save.
    /// </summary>
    public class RenviRenWireframeModel : BuildingBlockWireframeModel
    {
        [Skip]
        private readonly List<WireframeGroup> _groupsRemovedInLastSession = new List<WireframeGroup>();

        public RenviRenWireframeModel() : base() { }

        public RenviRenWireframeModel(IViewContext viewContext, Enum viewFilter = null)
            : base(viewContext, viewFilter) { }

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

        /// <summary>
        /// Hides every face that lies on the ground (the floors of blocks and templates).
        /// </summary>
        public void HideGroundFaces()
        {
            foreach (WireframeFace face in AllFaces.Where(f => f.LiesOnGround).ToList())
                HideFace(face, true);
        }

        public IEnumerable<WireframeGroup> GetGroupsRemovedInLastSession()
        {
            return _groupsRemovedInLastSession;
        }

        protected override void OnGroupAdded(WireframeGroup pGroup)
        {
            base.OnGroupAdded(pGroup);
            _groupsRemovedInLastSession.Remove(pGroup);
        }

        protected override void OnGroupRemoved(WireframeGroup pGroup)
        {
            base.OnGroupRemoved(pGroup);
            if (!_groupsRemovedInLastSession.Contains(pGroup))
                _groupsRemovedInLastSession.Add(pGroup);
        }
    }
}
