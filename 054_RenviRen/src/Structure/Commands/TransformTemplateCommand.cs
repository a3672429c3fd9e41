using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Structure.Templates;

namespace RenviRen.Structure.Commands
{
    /// <summary>
    /// Kapseld die Transformation eines Template basierten Objektes.
    /// </summary>
    /// <remarks>
    /// Transformiert sowohl die Modelldaten (Linien, Knoten, ...) als auch die logische Verknüpfung der Wireframeobjekte im Wireframemodel.
    /// </remarks>
    public class TransformTemplateCommand : DynamicBatchCommand
    {
        private readonly TemplateProduct _template;
        private readonly Matrix4x4 _m;

        public TransformTemplateCommand(TemplateProduct template, Matrix4x4 m)
        {
            _template = template;
            _m = m;
        }

        /// <summary>
        /// The transform is applied both to the model data and to the wireframe links, with this
        /// command collecting the changes for undo.
        /// </summary>
        protected override bool FirstExecuteCore()
        {
            _template.ApplyTransform(_m, this);
            return true;
        }
    }
}
