/*
 * Draws the 3D scene through whichever graphics API the panel's context uses, and refreshes a
 * covering face's lock dimension tree against the wireframe's covering faces.
 */
using System;
using System.Windows.Forms;

using Welnevan.Math.LinearAlgebra;

using Welnevan.AppFwExt.ProjectFramework;
using DevComponents.DotNetBar;
using Welnevan.Math.Geometry;
using Presentation.Winforms.GraphicPanel;

using Framework3D.VirtualDatabase;
using Framework3D.Geometry;
using FwkEditor3D.FaceDivision;

using Welnevan.Wireframe;
using Welnevan.ParametricBlocks;

using HydroWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using HydroWireframeVertex = Framework3D.Geometry.HydroWireframeVertex;
using HydroWireframeFace = Framework3D.Geometry.HydroWireframeFace;
using Framework3D;
using FwkEditor3D.VisualObjects;
using FwkEditor3D.Scripts;




namespace FwkEditor3D
{
    /// <summary>
    /// Window contains the visual main user interface.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.UserControl
    {

        #region Rendering Events
        private void Panel_3D1_Render(object sender, RenderEventArgs e)
        {



            // Nothing is drawn until the context reports that it is loaded.
            if (!e.Context.IsLoaded)
                return;

            // The OpenGL path is tried first and returns; a context that is neither GL nor DX
            // draws nothing.
            GlContext glContext = e.Context as GlContext;
            if (glContext != null)
            {
                Scene.PrerenderGL();
                Scene.RenderGL();
                return;
            }

            DxContext dxContext = e.Context as DxContext;
            if (dxContext != null)
            {
                // The DirectX device is handed to the scene graph on every frame, before
                // prerendering and before rendering on its device context.
                Kernel.dotnet.SceneGraph.Scene.SetDevicePtr(dxContext.Device);
                Scene.PrerenderDX();
                Scene.RenderDX(dxContext.DeviceContext);
            }



        }
        #endregion

        #region UndoMethods

        private void UpdateCoveringFaceLockDimensionTree(HydroWireframeCoveringFace cov)
        {
            // A null covering face is ignored.
            if (cov != null)
                cov.updateLockDimensionTree(framework3D.Wireframe.CoveringFaces);
        }

        #endregion

        #region Nested Classes


        #endregion

    }
}
