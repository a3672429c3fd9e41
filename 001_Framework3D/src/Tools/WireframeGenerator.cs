/*
 * Builds a rectangular grid of vertices, edges and faces into the wireframe model given at
 * construction, with the grid lying in the x-z plane (y = 0). AddSash clears the model and adds
 * one single-cell grid per sash, each in its own sash group. The two-argument AddGrid overload
 * creates a construction group and passes it on to the full AddGrid. The full AddGrid creates
 * every element into arrays first and only then registers them with the model, between
 * BeginOperation/PushOperationGroup and EndOperation/PopOperationGroup. SameEdgeDir decides how
 * boundary edges are oriented.
 */
using Welnevan.Math.LinearAlgebra;
using Framework3D.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Framework3D.Tools
{
    public class WireframeGenerator
    {
        public HydroWireframeModel Wireframe { get; }

        public IViewContext ViewContext { get; }

        /// <summary>
        /// When false (the constructor default), top-row and left-column edges are reversed, so the
        /// outer boundary runs as one loop: bottom left-to-right, right upward, top right-to-left,
        /// left downward. When true, every horizontal edge runs toward +x and every vertical edge
        /// toward +z.
        /// </summary>
        public bool SameEdgeDir { get; set; }

        public WireframeGenerator(HydroWireframeModel wireframe, IViewContext viewContext)
        {
            Wireframe = wireframe;
            ViewContext = viewContext;

            SameEdgeDir = false;
        }

        public bool AddSash(int sashCount, double width, double height)
        {
            // Clearing first means each call replaces the whole model rather than adding to it.
            Wireframe.Clear();

            for (int i = 0; i < sashCount; i++)
            {
                HydroWireframeSash sash = new HydroWireframeSash(Wireframe);
                Wireframe.RootGroup.AddGroup(sash);
                // Sashes are spaced by their width plus a 500 gap, e.g. width 1000 places sashes
                // at x = 0, 1500, 3000.
                AddGrid(width, height, (width + 500) * i, 0, 1, 1, sash);
                sash.ResetLockTree();
            }

            return true;
        }

        public bool AddGrid(double frameWidth, double frameHeight, int lines, int columns)
        {
            HydroWireframeConstructionGroup g = new HydroWireframeConstructionGroup(Wireframe);
            Wireframe.RootGroup.AddGroup(g);
            return AddGrid(frameWidth, frameHeight, 0, 0, lines, columns, g);
        }

        // origin is at bottom left corner
        public bool AddGrid(double frameWidth, double frameHeight, double horizontalOffset, double verticalOffset, int lines, int columns, WireframeGroup root)
        {
            // All arrays are indexed [column, row]; a grid with c columns and l lines has
            // (c+1)(l+1) vertices, c(l+1) horizontal edges, (c+1)l vertical edges and cl faces.
            HydroWireframeVertex[,] v = new HydroWireframeVertex[columns + 1, lines + 1];
            HydroWireframeEdge[,] hEdges = new HydroWireframeEdge[columns, lines + 1];
            HydroWireframeEdge[,] vEdges = new HydroWireframeEdge[columns + 1, lines];
            HydroWireframeFace[,] faces = new HydroWireframeFace[columns, lines];

            Wireframe.PushOperationGroup(root);
            Wireframe.BeginOperation(Wireframe.OperationGroup);

            for (int i = 0; i <= lines; i++)
            {
                for (int j = 0; j <= columns; j++)
                {
                    // Example: frameWidth 1000 with 2 columns gives x = 0, 500, 1000 before
                    // horizontalOffset is added; z is spaced the same way by frameHeight/lines.
                    v[j, i] = new HydroWireframeVertex(new Vect3((frameWidth / columns) * j + horizontalOffset, 0, (frameHeight / lines) * i + verticalOffset), Wireframe, ViewContext, null);
                }
            }

            for (int i = 0; i <= lines; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Only the top row (i == lines) is reversed when SameEdgeDir is false.
                    if (SameEdgeDir || i < lines)
                    {
                        hEdges[j, i] = new HydroWireframeEdge(v[j, i], v[j + 1, i], Wireframe, ViewContext, null);
                    }
                    else
                    {
                        hEdges[j, i] = new HydroWireframeEdge(v[j + 1, i], v[j, i], Wireframe, ViewContext, null);
                    }
                }
            }

            for (int i = 0; i < lines; i++)
            {
                for (int j = 0; j <= columns; j++)
                {
                    // Only the left column (j == 0) is reversed when SameEdgeDir is false.
                    if (SameEdgeDir || j > 0)
                    {
                        vEdges[j, i] = new HydroWireframeEdge(v[j, i], v[j, i + 1], Wireframe, ViewContext, null);
                    }
                    else
                    {
                        vEdges[j, i] = new HydroWireframeEdge(v[j, i + 1], v[j, i], Wireframe, ViewContext, null);
                    }
                }
            }

            for (int i = 0; i < lines; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Corners go bottom-left, bottom-right, top-right, top-left, and the edges
                    // below follow the same order (bottom, right, top, left), so edge k joins
                    // corner k to corner k+1.
                    HydroWireframeVertex[] vs = new[]
                    {
                        v[j, i],
                        v[j + 1, i],
                        v[j + 1, i + 1],
                        v[j, i + 1],
                    };

                    HydroWireframeEdge[] es = new[]
                    {
                        hEdges[j, i],
                        vEdges[j + 1, i],
                        hEdges[j, i + 1],
                        vEdges[j, i],
                    };

                    faces[j, i] = new HydroWireframeFace(vs, es, Wireframe, ViewContext, null);
                }
            }


            // Registration happens only after all faces are built, so each face can reference
            // edges and vertices created in earlier loops.
            foreach (HydroWireframeVertex current in v)
            {
                Wireframe.AddVertex(current);
            }

            foreach (HydroWireframeEdge current in hEdges)
            {
                Wireframe.AddEdge(current);
            }

            foreach (HydroWireframeEdge current in vEdges)
            {
                Wireframe.AddEdge(current);
            }

            foreach (HydroWireframeFace current in faces)
            {
                Wireframe.AddFace(current, true);
            }
            Wireframe.EndOperation((EndOperationTasks)40);
            Wireframe.PopOperationGroup(true);
            return true;
        }
    }
}
