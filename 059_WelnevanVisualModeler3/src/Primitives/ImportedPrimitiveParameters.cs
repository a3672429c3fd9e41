/*
 * Identifies an imported primitive by its file name alone. Equality and hashing use FileName,
 * duplication copies it, and the manager is ImportedPrimitiveManager.Instance, which opens that
 * file and picks an importer by its extension.
 */
using Welnevan.ProductModeling.LegacyCMF;
namespace Welnevan.VisualModeler3.Primitives
{
	class ImportedPrimitiveParameters : PrimitiveParameters
	{
		public string FileName { get; private set; }

		public ImportedPrimitiveParameters(string fileName)
		{
			FileName = fileName;
		}

		protected internal override PrimitiveParameters DuplicateCore()
		{
			return new ImportedPrimitiveParameters(FileName);
		}

		protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<ImportedPrimitiveParameters>(this, ctx);
		}

		public override IObjectManager Manager
		{
			get { return ImportedPrimitiveManager.Instance; }
		}

		public override bool Equals(object obj)
		{
			var o = obj as ImportedPrimitiveParameters;
			// String == compares ordinally, so names that differ only in letter case count as
			// different parameters.
			return ((o != null) && (o.FileName == this.FileName));
		}

		public override int GetHashCode()
		{
			// Equal file names give equal hashes, as Equals requires. Mixing in the type's hash
			// sets these apart from other parameter kinds with the same string hash.
			return this.GetType().GetHashCode() ^ this.FileName.GetHashCode();
		}
	}
}
