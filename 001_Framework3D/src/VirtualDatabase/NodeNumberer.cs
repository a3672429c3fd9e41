/*
 * Base class for per-vertex numbering. It holds one wireframe vertex, lists that vertex's edges as
 * unit directions leaving it, and can project those directions into a 2D frame perpendicular to
 * the vertex normal. IsNumberingValid and UpdateNumbering are virtual, and their base versions
 * return false or do nothing, leaving the work to subclasses.
 */
using System;
using System.Collections.Generic;

using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;

using Framework3D.Geometry;

namespace Framework3D.VirtualDatabase
{
    public class NodeNumberer
    {
        [RefAttribute]
        protected HydroWireframeVertex m_vertex;

        public NodeNumberer()
        {
        }

        public NodeNumberer(HydroWireframeVertex vertex)
        {
            m_vertex = vertex;
        }

        public HydroWireframeVertex Vertex
        {
            get
            {
                return m_vertex;
            }
            set
            {
                m_vertex = value;
            }
        }

        /// <summary>
        /// Builds a new list on every read, with one NormalizedEdge for each edge in AllEdges. The
        /// vertex must be set first, because the parameterless constructor leaves it null.
        /// </summary>
        public List<NormalizedEdge> NormalizedEdges
        {
            get
            {
                List<NormalizedEdge> edges = new List<NormalizedEdge>();
                foreach (HydroWireframeEdge edge in m_vertex.AllEdges)
                {
                    edges.Add(new NormalizedEdge(edge, m_vertex));
                }
                return edges;
            }
        }

        /// <summary>
        /// Returns whether the numbering is valid
        /// </summary>
        public virtual bool IsNumberingValid()
        {
            return false;
        }
        
        /// <summary>
        /// Builds the data used for the numbering
        /// </summary>
        public virtual void UpdateNumbering()
        {
        }

        /// <summary>
        /// Compute a projection to svae as 2D local coordinate system
        /// 
        /// Return false if a projection could not made
        /// </summary>
        public bool Compute2DProjection(List<NormalizedEdge> edges)
        {
            // The frame is w = vertex normal, u = v × w, v = w × u. The starting v is the Y axis,
            // swapped for X when it is almost parallel to the normal, since their cross product
            // would then be near zero. Example: normal (0,0,1) gives u = (1,0,0) and v = (0,1,0),
            // so the edge direction (1,0,1)/√2 projects to (1,0) after normalizing.
            bool succes = true;

            Vect3 uAxe = Vect3.Zero;
            Vect3 vAxe = new Vect3(0.0, 1.0, 0.0);
            Vect3 wAxe = m_vertex.Normal;

            if (Math.Abs(Vect3.Dot(vAxe, wAxe)) > 0.9999)
            {
                vAxe = new Vect3(1.0, 0.0, 0.0);
            }

            uAxe = Vect3.Cross(vAxe, wAxe);
            uAxe.Normalize();

            vAxe = Vect3.Cross(wAxe, uAxe);
            vAxe.Normalize();

            foreach (NormalizedEdge edge in edges)
            {
                if (edge != null)
                {
                    edge.m_projectedEdge.x = Vect3.Dot(uAxe, edge.m_normalizedEdge);
                    edge.m_projectedEdge.y = Vect3.Dot(vAxe, edge.m_normalizedEdge);
                    edge.m_projectedEdge.z = 0.0;
                    // An edge lying almost along the normal projects to nearly nothing. Its
                    // projection is left unnormalized and the result becomes false, but the
                    // remaining edges are still projected.
                    if (edge.m_projectedEdge.Length < 0.0001)
                    {
                        succes = false;
                    }
                    else
                    {
                        edge.m_projectedEdge.Normalize();
                    }
                }
            }

            return succes;
        }
    }
}
