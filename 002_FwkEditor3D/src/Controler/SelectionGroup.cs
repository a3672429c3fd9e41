using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FwkEditor3D.Controler
{
    /// <summary>
    /// Collects wireframe groups for a selection; Groups returns a copy, so changing that array
    /// does not change the selection.
    /// </summary>
    public class SelectionGroup
    {
        public WireframeGroup[] Groups
        {
            get
            {
                return groups.ToArray();
            }
        }
        private List<WireframeGroup> groups = new List<WireframeGroup>();

        public SelectionGroup(WireframeGroup group)
        {
            groups.Add(group);
        }

        public SelectionGroup()
        {

        }

        /// <summary>
        /// Every element must be a WireframeGroup, otherwise the cast throws an
        /// InvalidCastException.
        /// </summary>
        public SelectionGroup(IEnumerable<ICoreProjectElement> g)
        {
            foreach(var x in g)
            {
                WireframeGroup c = (WireframeGroup)x;
                groups.Add(c);
            }
        }

        public void Add(WireframeGroup group)
        {
            groups.Add(group);
        }
        public List<WireframeElement> Elements
        {
            get
            {
                List<WireframeElement> e = new List<WireframeElement>();
                // Groups is never null because it is built from a list, so this check always
                // passes.
                if(Groups != null)
                {
                    foreach (WireframeGroup group in Groups)
                    {
                        e.AddRange(group.Elements);
                    }
                }
                return e;
            }
        }
        /// <summary>
        /// Get all Edges of the groups
        /// </summary>
        public List<WireframeEdge> Edges
        {
            get
            {
                List<WireframeEdge> e = new List<WireframeEdge>();
                if(Groups != null)
                {
                    foreach(WireframeGroup group in Groups)
                        e.AddRange(group.AllEdges);
                }
                return e;
            }
        }
        /// <summary>
        /// Only the Verts from the first Group
        /// </summary>
        public List<WireframeVertex> Vertices
        {
            get
            {
                List<WireframeVertex> v = new List<WireframeVertex>();
                if(Groups != null && Groups.Length > 0)
                {
                    // Only vertices of the first group are read and kept when their owning group
                    // is in the selection; an empty selection yields an empty list.
                    foreach (WireframeVertex vertex in Groups[0].Verts)
                    {
                        if (Groups.Contains(vertex.Group))
                            v.Add(vertex);
                    }
                }
                return v;
            }
        }

        public List<WireframeFace> Faces
        {
            get
            {
                List<WireframeFace> f = new List<WireframeFace>();
                if(Groups != null && Groups.Length > 0)
                {
                    // As with Vertices, only the first group's faces are read, and an empty
                    // selection yields an empty list.
                    foreach (WireframeFace face in Groups[0].AllFaces)
                    {
                        if (Groups.Contains(face.Group))
                            f.Add(face);
                    }
                }
                return f;
            }
        }
    }
}
