/*
 * A wireframe vertex type for building blocks. Both constructors pass straight to WireframeVertex:
 * one with coordinates, model, view context and an optional custom id, the other with no
 * arguments.
 */
using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks {
    public class BuildingBlockWireframeVertex : WireframeVertex {
        public BuildingBlockWireframeVertex() : base() {
        }

        public BuildingBlockWireframeVertex(Vect3 pCoords, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null) : base(pCoords, pModel, pViewContext, pCustomId) {
        }
    }
}
