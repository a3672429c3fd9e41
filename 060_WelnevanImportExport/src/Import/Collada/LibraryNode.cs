/*
 * Builds and walks a tree of nodes from a COLLADA node library, each holding an optional geometry
 * URL and a local transform matrix. Children are added as deep copies, and a child whose Id is
 * already present is skipped. Init must run once after the tree is built, so that each node's
 * matrix becomes its own transform combined with its ancestors'. GetGeometryTransformations then
 * gathers the matrices of leaf nodes, grouped by URL, and GetNodesReferencedByUrl finds the
 * subtrees that point at a given URL.
 */
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ImportExport.Import.Collada
{
    public class LibraryNode
    {
        #region private members

        /// <summary>
        /// Owned copies only: AddChild stores clones, never the passed instance.
        /// </summary>
        private List<LibraryNode> _children = new List<LibraryNode>();

        #endregion private members

        #region properties

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Url { get; internal set; }
        public Matrix4x4 Transformation { get; internal set; }
        public IEnumerable<LibraryNode> Children { get { return _children; } }

        #endregion properties

        #region constructors

        public LibraryNode(string id, string name)
        {
            Id = id;
            Name = name;
            Url = "";
            Transformation = Matrix4x4.Identity;
        }

        public LibraryNode(string id, string name, string url, Matrix4x4 transformation)
            : this(id, name)
        {
            Url = url;
            Transformation = transformation;
        }

        #endregion constructors

        #region overrides

        public override string ToString()
        {
            return string.Format("{0}, {1} -> {2}, Children: {3}", Name, Id, Url, _children != null ? _children.Count.ToString() : "0");
        }

        #endregion overrides

        #region private methods

        /// <summary>
        /// Multiplies the parent's accumulated matrix onto this node's, then passes the result
        /// down, so the leaves end up with the full chain. Each call multiplies again, so calling
        /// Init more than once compounds the transforms.
        /// </summary>
        private void Init(Matrix4x4 transformation)
        {
            Transformation *= transformation;
            foreach (var child in _children)
            {
                child.Init(Transformation);
            }
        }

        #endregion private methods

        #region methods

        public void Init()
        {
            Init(Matrix4x4.Identity);
        }

        /// <summary>
        /// Deep copy: AddChild clones each child again, so the whole subtree is copied recursively.
        /// </summary>
        public LibraryNode Clone()
        {
            var that = new LibraryNode(Id, Name, Url, Transformation);
            foreach (var child in _children)
            {
                that.AddChild(child);
            }
            return that;
        }

        public void AddChild(LibraryNode node)
        {
            // Duplicates are detected by Id alone, so a second child with the same Id but a
            // different URL or matrix is dropped.
            if (!_children.Exists(e => e.Id == node.Id))
            {
                _children.Add(node.Clone());
            }
        }

        public void GetGeometryTransformations(ref Dictionary<string, List<Matrix4x4>> dict)
        {
            // Only leaves contribute entries, and an inner node's own Url is ignored. For example,
            // two leaves with Url "#g" give dict["#g"] two matrices.
            if (_children.Count == 0)
            {
                if (Url == null) return;

                if (!dict.ContainsKey(Url))
                {
                    dict[Url] = new List<Matrix4x4>() { Transformation };
                }
                else
                {
                    dict[Url].Add(Transformation);
                }
            }
            else
            {
                foreach (var child in _children)
                {
                    child.GetGeometryTransformations(ref dict);
                }
            }
        }

        public IEnumerable<LibraryNode> GetNodesReferencedByUrl(string url, bool distinct = true)
        {
            // A match returns this node without searching its children.
            if (url == Url) return new[] { this };
            var tmp = new List<LibraryNode>();
            foreach (var child in _children)
            {
                tmp.AddRange(child.GetNodesReferencedByUrl(url, distinct));
            }
            // LibraryNode does not override Equals, so Distinct removes only repeated references.
            return distinct ? tmp.Distinct() : tmp;
        }
        #endregion methods
    }
}
