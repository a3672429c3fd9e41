/*
 * Loads visual object data from an H3D file given by path. H3DImportObject wraps the path in
 * H3DImportParameters, whose Manager is the H3DImportManager singleton. That manager builds the
 * data by opening the file for reading and deserializing it with a context bound to the scene's
 * texture cache at index 0. Parameters compare and hash by the path string alone.
 */
using System.IO;
using Welnevan.H3D;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.SceneGraph
{
    internal class H3DImportParameters : SceneObjectParameters
    {
        public string Path { get; }

        public H3DImportParameters(string path)
        { Path = path; }

        public override IObjectManager Manager
        { get { return H3DImportManager.Instance; } }

        public override object Duplicate(DuplicationContext context)
        { return new H3DImportParameters(Path); }

        /// <summary>
        /// The comparison is ordinal string equality, so two differently written paths to the same
        /// file count as different parameters.
        /// </summary>
        public override bool Equals(object obj)
        {
            var o = obj as H3DImportParameters;
            return o != null
                   && Path == o.Path;
        }

        public override int GetHashCode()
        { return Path.GetHashCode(); }
    }

    internal class H3DImportManager : ParametricVisualObjectManager<H3DImportParameters>
    {
        public static readonly H3DImportManager Instance = new H3DImportManager();

        protected override VisualObjectData CreateObjectData(H3DImportParameters parameters, IObjectContext objContext, EvaluationContext evalContext)
        {
            VisualObjectData data;
            var ctx = new H3DDeserializationContext(parameters, evalContext.Scene.GetTextureCache(0));
            // FileShare.ReadWrite lets the file open even while another handle has it open for
            // writing. The stream is disposed whether Deserialize returns or throws.
            using (var fs = new FileStream(parameters.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                data = ctx.Deserialize<VisualObjectData>(fs);
            return data;
        }
    }

    public class H3DImportObject : ParametricVisualObject
    {
        public H3DImportObject(string path) :
            base(new H3DImportParameters(path), false)
        { }
    }
}
