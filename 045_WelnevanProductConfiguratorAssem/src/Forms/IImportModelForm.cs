/*
 * Contract for a modeless form that shows a model for import, exposes a string callback for when
 * the model is saved, and toggles a material count display.
 */
using System;
using System.Windows.Forms;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    public interface IImportModelForm
    {
        VisualObject<MatrixTransform3D> ImportModel { get; set; }
        void Show(IWin32Window owner = null);
        Action<string> OnModelSaved { get; set; }
        bool MaterialCountVisible { get; set; }
    }
}
