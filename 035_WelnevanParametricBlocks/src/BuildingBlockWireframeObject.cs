/*
 * A wireframe object that also holds the BuildingBlockChain it belongs to; that property carries
 * RefAttribute for serialization.
 */
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;

using Welnevan.Serialization.Attributes;

namespace Welnevan.ParametricBlocks {
    public class BuildingBlockWireframeObject : WireframeObject {
        [RefAttribute]
        public BuildingBlockChain BuildingBlockChain {get; set;}

        protected internal BuildingBlockWireframeObject() : base() {}
    }
}
