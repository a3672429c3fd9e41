/*
 * Defines an open polyline through clicked points, reusing the polygon tool's vertex list but
 * needing only two vertices and no constraining definition plane. Feedback edges live in their own
 * group under the wireframe root; on finishing they are removed, and the real edges are added to
 * the manager's group in a separate operation.
 */
using System;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.Wireframe;


namespace Welnevan.CustomGeometry
{
    using Math = Welnevan.Math.LinearAlgebra;
    using MathF = Welnevan.MathF.LinearAlgebra;

    /// <summary>
    /// A class for interactive polylines definition.
    /// </summary>
    public class CGPolylineTool : CGPolygonTool
    {
        #region overridings...

        protected override int MinimumNrOfVertices { get { return 2; } }

        protected override bool CreateConstrainingDefintionPlane { get { return false; } }

        public CGPolylineTool(WireframeModel pWireframe, CustomGeometryManager pManager)
            : base(pWireframe, pManager)
        {
            mWorkPlaneSnapEnabled = true;
            mVertexSnapEnabled = true;
            mEdgeSnapEnabled = true;

            mWfFeedbackGroup = mWireframe.CreateWireframeGroup();
            mWireframe.RootGroup.AddGroup(mWfFeedbackGroup);

            mMaterial = new VisualMaterial();
            mMaterial.DiffuseColor = (MathF.Vect3F)Math.Vect3.Zero;

            TargetGroup = pManager.Group;
        }

        protected override void Finish()
        {
            AddLines();
        }
        #endregion



        #region utilities...

        private void AddLines()
        {
            mWireframe.RemoveGroupLocalElements(mWfFeedbackGroup);
            mWireframe.EndOperation();

            mWireframe.CallActionStarted();
            mWireframe.BeginOperation(mManager.Group);

            try
            {
                int i;
                // Connects consecutive vertices only, so n vertices give n-1 edges and no closing
                // edge: four points yield three edges.
                for (i=0; i< mVertices.Count-1; i++)
                    mWireframe.AddEdge(mVertices[i], mVertices[i+1]);
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid polygon.", "Custom Geometry", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Also reached after an error, so the operation begun above is ended either way; no
            // face detection or plane update runs.
            mWireframe.EndOperation(EndOperationTasks.None);
        }
        #endregion
    }
}
