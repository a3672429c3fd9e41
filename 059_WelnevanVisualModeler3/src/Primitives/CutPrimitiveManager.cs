using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives {

    /// <summary>
    /// Produces only a mesh; the polyhedron and edge data are left unset.
    /// </summary>
    internal class CutPrimitiveManager : PrimitiveManager<CutPrimitiveParameters> {

        public static readonly CutPrimitiveManager Instance = new CutPrimitiveManager();

        protected override void CreateGeometry(CutPrimitiveParameters parameters, PrimitiveEvaluationContext context,
                                               ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition) {
            Geometry bpGeometry = parameters.BaseParameters.Evaluate(context);

            mesh = parameters.Cutplanes.ApplyToMesh(bpGeometry.Mesh);
        }

        public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount) {
            // Material mapping is not supported for cut primitives and always throws.
            throw new InvalidOperationException();
        }
    }
}
