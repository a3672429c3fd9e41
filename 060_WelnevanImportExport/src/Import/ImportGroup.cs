/*
 * Defines a scene object whose geometry comes from the file named at construction. Its
 * ImportParameters carry that name and, through Manager, route evaluation to ImportManager.
 */
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Import
{
    public class ImportGroup
      : ParametricVisualObject
    {
        public ImportGroup(string fileName)
            : base(new ImportParameters(fileName), false)
        {
        }

        private ImportGroup(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning, false)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new ImportGroup(true);
        }
    }
}
