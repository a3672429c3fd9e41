/*
 * Line load element for a multitool. The constructor only forwards to the base class, and every
 * override and public method here has an empty body, so starting, stopping, enabling, clicking or
 * moving the mouse over the 3d panel leaves the scene and the model untouched.
 */
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper;
using System.Windows.Forms;
using Presentation.StaticConstruction.Dialog.Control;
using Welnevan.MathF.LinearAlgebra;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.ExceptionHandling;
using Welnevan.AppFwExt.Framework.StaticConstruction.ModelInputData;
using Welnevan.ReportGenerator.Model.WindLoad;
using HWindLoad.ModelData;
using Welnevan.AppFwExt.Framework.StaticConstruction.Framework;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ReportGenerator.Model.StructuralDesign;

namespace Presentation.StaticConstruction.View3d.Tool
{
    public class LineLoadTool : MultiToolElement
    {
        public LineLoadTool(MultiTool multiTool)
            : base(MultiToolElementType.PointLoad, multiTool)
        {
        }

        /// <summary>
        /// Neither the group nor the framework is stored, so calling this has no effect on any
        /// later call.
        /// </summary>
        public void Initialize(LineLoadView3dGroup group, Static3DFramework framework)
        {
        }

        protected override void OnEnabledChanged(bool enabled)
        {
        }

        public void CreateLineLoad()
        {
        }

        public override void OnToolStart()
        {
        }

        public override void OnToolStop()
        {
        }

        public override void OnLeftButtonUp(Vect2F pMousepos)
        {
        }

        public override void OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
        }
    }
}
