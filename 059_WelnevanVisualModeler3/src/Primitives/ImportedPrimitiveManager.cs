using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives.Importers;
using System;
using System.IO;
namespace Welnevan.VisualModeler3.Primitives
{
	class ImportedPrimitiveManager : PrimitiveManager<ImportedPrimitiveParameters>
	{
		public static readonly ImportedPrimitiveManager Instance = new ImportedPrimitiveManager();

		/// <summary>
		/// The importer is picked by extension alone: ".ply" files use the PLY importer and every
		/// other name is read as binary.
		/// </summary>
		protected override void CreateGeometry(ImportedPrimitiveParameters parameters, PrimitiveEvaluationContext context, ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
		{
			// create mesh and polyhedron
			var fileName = parameters.FileName.ToLower();

			IGeometryImporter importer;

			if (fileName.EndsWith(".ply"))
				importer = PlyImporter.Instance;
			else
				importer = BinaryImporter.Instance;

			// FileMode.Open throws when the file does not exist; the stream is closed once Import
			// returns or throws.
			using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				importer.Import(stream, context.ModelingLevel, out polyhedron, ref mesh);
		}

		/// <summary>
		/// Maps the materials. All ImportedPrimitives use their own materials, so no need to change anything.
		/// </summary>
		/// <param name="givenParameters">The given parameters.</param>
		/// <param name="totalMPCount">The total MP count.</param>
		/// <returns></returns>
		public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
		{
			// The given array is returned as is, without being copied or checked against
			// totalMPCount.
			return givenParameters;
		}
	}
}
