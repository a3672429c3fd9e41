/*
 * Wireframe resources that each carry one export type, either an ExportEdgeType or an
 * ExportInfillType.
 */
using System;
using Welnevan.Wireframe;
using RenviRen.Structure;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization;

namespace Framework3D.Export
{
    public class ExportEdgeResource : WireframeResource
    {
        [Ref]
        public ExportEdgeType EdgeType { get; set; }

        protected ExportEdgeResource() { }

        public ExportEdgeResource(ExportEdgeType edgeType)
        {
            this.EdgeType = edgeType;
        }

        /// <summary>
        /// The copy shares the same ExportEdgeType instance rather than copying it.
        /// </summary>
        public override WireframeResource Clone()
        {
            return new ExportEdgeResource(this.EdgeType);
        }

        /// <summary>
        /// Returns false for every argument, even the instance itself, so no two edge resources
        /// compare equal through this method.
        /// </summary>
        public override bool Equals(WireframeResource other)
        {
            return false;
        }
    }

    public class ExportFaceResource : WireframeResource
    {
        [Ref]
        public ExportInfillType InfillType { get; set; }

        /// <summary>
        /// Each face resource starts with its own empty sash wireframe and empty edge and infill
        /// type lists.
        /// </summary>
        public RenviRenWireframeModel SashesWireframe = new RenviRenWireframeModel();

        public ExportEdgeTypesList ExportEdgeTypes = new ExportEdgeTypesList();
        public ExportInfillTypesList ExportInfillTypes = new ExportInfillTypesList();
        protected ExportFaceResource() { }

        public ExportFaceResource(ExportInfillType infillType)
        {
            this.InfillType = infillType;
        }

        /// <summary>
        /// Only InfillType carries over. The clone's sash wireframe and type lists are the fresh
        /// empty ones from the field initialisers.
        /// </summary>
        public override WireframeResource Clone()
        {
            return new ExportFaceResource(this.InfillType);
        }

        /// <summary>
        /// Also false for every argument.
        /// </summary>
        public override bool Equals(WireframeResource other)
        {
            return false;
        }
    }

    public class ExportGlazingResource : WireframeResource
    {
        [Ref]
        public ExportInfillType InfillType { get; set; }

        protected ExportGlazingResource() { }

        public ExportGlazingResource(ExportInfillType infillType)
        {
            this.InfillType = infillType;
        }

        public override WireframeResource Clone()
        {
            throw new NotImplementedException();
        }

        public override bool Equals(WireframeResource other)
        {
            throw new NotImplementedException();
        }
    }
}
