/*
 * Describes one edge as seen from one of its vertices: the edge itself, a unit direction pointing
 * away from that vertex, and a 2D projected direction that NodeNumberer.Compute2DProjection fills
 * in. The static comparer orders edges by the angle of that projection, so sorting with it lists
 * them counterclockwise from the x axis.
 */
using System;

using Welnevan.Math.LinearAlgebra;

using Framework3D.Geometry;

namespace Framework3D.VirtualDatabase
{
    public class NormalizedEdge
    {
        public Vect3 m_normalizedEdge;
        public Vect3 m_projectedEdge;
        public HydroWireframeEdge m_edge;

        public NormalizedEdge(HydroWireframeEdge edge, HydroWireframeVertex vertex)
        {
            m_edge = edge;
            // Any vertex other than the oriented start is treated as the end, so for it the
            // direction runs from the end toward the start.
            if (m_edge.OrientedStartVertex == vertex)
            {
                m_normalizedEdge = m_edge.OrientedEndVertex.HCoords - m_edge.OrientedStartVertex.HCoords;
            }
            else
            {
                m_normalizedEdge = m_edge.OrientedStartVertex.HCoords - m_edge.OrientedEndVertex.HCoords;
            }
            m_normalizedEdge.Normalize();
        }

        /// <summary>
        /// True if the edge is horizontal
        /// </summary>
        public bool IsHorizontal()
        {
            return Math.Abs(m_normalizedEdge.z) < 0.00001;
        }

        /// <summary>
        /// True if the edge and this edge have the same orientation
        /// </summary>
        public bool RunThrough(NormalizedEdge edge)
        {
            // The absolute dot product is tested, so opposite directions also pass: two edges
            // leaving a vertex in a straight line give -1.
            double test = Vect3.Dot(edge.m_normalizedEdge, m_normalizedEdge);
            return (Math.Abs(test) > 0.9999);
        }

        /// <summary>
        /// Compares two edges by the counterclockwise angle of their projection to the x axis.
        /// </summary>
        static public int CompareEnclosingAngleCouterClockwise(NormalizedEdge x, NormalizedEdge y)
        {
            Vect3 dirX = x.m_projectedEdge;
            dirX.Normalize();

            Vect3 dirY = y.m_projectedEdge;
            dirY.Normalize();

            // Acos yields an angle from 0 to π. The cross product's z equals the direction's y
            // component, so a direction below the x axis is mapped to 2π minus that angle.
            // Example: (0,-1) first gives π/2, then 3π/2.
            double angleX = Math.Acos(Vect3.Dot(dirX, new Vect3(1.0, 0.0, 0.0)));
            if (Vect3.Cross(new Vect3(1.0, 0.0, 0.0), dirX).z < 0.0)
            {
                angleX = 2 * Math.PI - angleX;
            }

            double angleY = Math.Acos(Vect3.Dot(dirY, new Vect3(1.0, 0.0, 0.0)));
            if (Vect3.Cross(new Vect3(1.0, 0.0, 0.0), dirY).z < 0.0)
            {
                angleY = 2 * Math.PI - angleY;
            }

            if (angleX > angleY)
            {
                return 1;
            }
            if (angleX < angleY)
            {
                return -1;
            }
            return 0;
        }
    }
}
