using Framework3D.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Framework3D.VirtualDatabase
{
    public partial class  Framework : IFramework
    {

        /// <summary>
        /// Returns true si un cadre rectangulaire est défini
        /// </summary>
        /// <returns></returns>
        public bool IsOneByOneRectangle()
        {
            // Exactly one root face with four vertices whose diagonals and opposite sides match
            // within 0.0001 counts as a rectangle.
            if (Wireframe.RootFaces.Count() != 1)
            {
                return false;
            }

            WireframeFace face = Wireframe.RootFaces.First();
            List<Vect3> vects = face.VertexCoordinates;
            if (vects.Count != 4)
            {
                return false;
            }
            if (Math.Abs((vects[2] - vects[0]).Length - (vects[3] - vects[1]).Length) > 0.0001 ||
                Math.Abs((vects[0] - vects[1]).Length - (vects[2] - vects[3]).Length) > 0.0001 ||
                Math.Abs((vects[0] - vects[3]).Length - (vects[2] - vects[1]).Length) > 0.0001)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// récupère les dimensions 2d si le wireframe est en 2d.
        /// </summary>
        /// <remarks>
        ///  - Pour l'instant les valeurs Width, Height ne sont interprété que si un cadre Ouvrant par 1 est défini.
        /// </remarks>
        /// <param name="Width"></param>
        /// <param name="Height"></param>
        public void GetGlobalDimensions2D(ref double Width, ref double Height)
        {
            Width = 0;
            Height = 0;
            // Dimensions stay 0 for a 3D wireframe.
            if (!Wireframe.Is3D())
            {
                // transformation dans le repere local 2d.
                WireframeFace face = Wireframe.RootFaces.First();
                Matrix4x4 mxLocalCoordSystem = Utility.GetMatrixCoordinateSystemFromNormal(face.Normal, face.Center);
                Matrix4x4 mxinverseLocalCoordSystem = mxLocalCoordSystem.Inverse;
                List<Vect3> vects = new List<Vect3>();
                foreach (WireframeVertex vertex in Wireframe.RootVerts)
                {
                    vects.Add(new Vect3(Matrix4x4.HomogeneTransform(vertex.Coords, ref mxinverseLocalCoordSystem)));
                }
                // The extremes start at 0, so the origin of the local system (the face centre) is
                // always inside the range; for a centred frame this gives the full size.
                double xMin = 0;
                double xMax = 0;
                double yMin = 0;
                double yMax = 0;
                foreach (Vect3 vect in vects)
                {
                    if (vect.x < xMin)
                    {
                        xMin = vect.x;
                    }

                    if (vect.x > xMax)
                    {
                        xMax = vect.x;
                    }
                    if (vect.y < yMin)
                    {
                        yMin = vect.y;
                    }

                    if (vect.y > yMax)
                    {
                        yMax = vect.y;
                    }
                }
                Width = xMax - xMin;
                Height = yMax - yMin;
            }
        }

        /// <summary>
        /// Modifie la largeur du cadre rectangulaire. <remarks>Effectif seulement si le Wireframe est un rectagle.</remarks>.
        /// </summary>
        /// <param name="Width"></param>
        public void SetGlobalWidth2D(double Width)
        {
            if (IsOneByOneRectangle())
            {
                HydroWireframeFace face = Wireframe.RootFaces.First() as HydroWireframeFace;
                // The ordered edges of a rectangle are taken as 0 and 2 along the width and 1 and
                // 3 along the height.
                List<Utility.OrderedEdgeInfo> orderedEdges = Utility.OrderEdges(Wireframe.RootEdges.ToList(), face.Normal);
                // le cadre est une liste de quatre edge.
                Vect3 v01 = orderedEdges[0].EndVertex.Coords - orderedEdges[0].StartVertex.Coords;
                // Edge 1 is moved along edge 0 by the size difference; e.g. a width of 1200 on a
                // 1000 side shifts it by 200.
                double liDiff = Width - v01.Length;
                v01.Normalize();
                v01 *= liDiff;
                (orderedEdges[1].StartVertex as HydroWireframeVertex).HCoords += v01;
                (orderedEdges[1].EndVertex as HydroWireframeVertex).HCoords += v01;

                foreach (HydroWireframeEdge edge in orderedEdges[1].StartVertex.AllEdges)
                {
                    HydroWireframeVertex v = edge.StartVertex;
                    v.InvalidateGeometry();
                    v = edge.EndVertex;
                    v.InvalidateGeometry();
                }
                foreach (HydroWireframeEdge edge in orderedEdges[1].EndVertex.AllEdges)
                {
                    HydroWireframeVertex v = edge.StartVertex;
                    v.InvalidateGeometry();
                    v = edge.EndVertex;
                    v.InvalidateGeometry();
                }
                face.InvalidateGeometry(false);
            }
        }

        /// <summary>
        /// Modifie la hauteur du cadre rectangulaire. <remarks>Effectif seulement si le Wireframe est un rectagle.</remarks>.
        /// </summary>
        /// <param name="Height"></param>
        public void SetGlobalHeight2D(double Height)
        {
            if (IsOneByOneRectangle())
            {
                HydroWireframeFace face = Wireframe.RootFaces.First() as HydroWireframeFace;
                List<Utility.OrderedEdgeInfo> orderedEdges = Utility.OrderEdges(Wireframe.RootEdges.ToList(), face.Normal);
                // le cadre est une liste de quatre edge.
                Vect3 v12 = orderedEdges[1].EndVertex.Coords - orderedEdges[1].StartVertex.Coords;
                // Edge 2 is moved along the direction of edge 1 by the height difference.
                double liDiff = Height - v12.Length;
                v12.Normalize();
                v12 *= liDiff;
                (orderedEdges[2].StartVertex as HydroWireframeVertex).HCoords += v12;
                (orderedEdges[2].EndVertex as HydroWireframeVertex).HCoords += v12;

                foreach (HydroWireframeEdge edge in orderedEdges[1].StartVertex.AllEdges)
                {
                    HydroWireframeVertex v = edge.StartVertex;
                    v.InvalidateGeometry();
                    v = edge.EndVertex;
                    v.InvalidateGeometry();
                }
                foreach (HydroWireframeEdge edge in orderedEdges[1].EndVertex.AllEdges)
                {
                    HydroWireframeVertex v = edge.StartVertex;
                    v.InvalidateGeometry();
                    v = edge.EndVertex;
                    v.InvalidateGeometry();
                }
                face.InvalidateGeometry(false);
            }
        }

        /// <summary>
        /// récupère les types de contour dans l'ordre: bas, droite, haut, gauche.
        /// </summary>
        /// <remarks>
        ///	si la méthode retourne un tableau de taille <> 4 ou qui sont tous null, c'est que l'on ne peut pas recupérer le type de contour. <br />
        ///	Il serai alors plus prudent de ne pas les réimporter.
        ///	
        /// </remarks>
        /// <returns></returns>
        public List<int> GetEdgeTypeReferencesArround()
        {
            // Gives one index per edge type that is used by some root edge, in type list order;
            // empty when the frame is not a single rectangle.
            List<int> indexes = new List<int>();
            if (IsOneByOneRectangle())
            {
                // on iter les edges du wireframe, si on trouve un type on recupere son index que l'on met dans 'indexes'.
                for (int i = 0; i < EdgeTypes.Count; i++)
                {
                    foreach (HydroWireframeEdge edge in Wireframe.RootEdges)
                    {
                        if (this.EdgeTypes[i] == edge.EdgeType)
                        {
                            indexes.Add(i);
                            break;
                        }
                    }
                }
            }
            return indexes;

        }

        /// <summary>
        /// renvoie l'index du type de remplissage, uniquement si le framework n'as pas une grille de remplissage et 
        /// si c'est la redaction du framework rectangulaire de base.
        /// </summary>
        /// <returns></returns>
        public int GetInfillTypeReferenceIndex()
        {
            // First throws when there are no root faces; returns -1 when the frame is not a single
            // rectangle or its infill type is not in the list.
            HydroWireframeFace hwf = Wireframe.RootFaces.First() as HydroWireframeFace;
            if (IsOneByOneRectangle() && hwf != null)
            {
                for (int i = 0; i < InfillTypes.Count; i++)
                {
                    if (this.InfillTypes[i] == hwf.InfillType)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        
    }
}
