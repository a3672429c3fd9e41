/*
 * Parameters of an import object consist only of the file name, which also defines equality,
 * hashing and the text form. Their Manager is the shared ImportManager that turns that file into
 * meshes.
 */
using Welnevan.VisualModeler3;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ImportExport.Import
{
    public class ImportParameters
      : SceneObjectParameters
    {
        public string FileName { get; }

        public ImportParameters(string fileName)
        {
            FileName = fileName;
        }

        #region Overrides

        public override IObjectManager Manager => ImportManager.Instance;

        public override object Duplicate(DuplicationContext context)
        {
            return new ImportParameters(FileName);
        }

        /// <summary>
        /// Parameter sets with the same file name compare equal. GetHashCode hashes that same name
        /// to stay consistent with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            ImportParameters p = obj as ImportParameters;
            if (p == null) return false;
            return this.FileName == p.FileName;
        }

        public override int GetHashCode()
        {
            return this.FileName.GetHashCode();
        }

        public override string ToString()
        {
            return this.FileName;
        }

        #endregion
    }
}
