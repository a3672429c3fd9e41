/*
 * A node in a visual scene tree, with an ID, an optional name, ordered child nodes, geometry
 * instances, and an optional camera and matrix. The child and geometry lists are created by the
 * parameterless constructor, which the other two chain to, so they are never null. Camera and
 * matrix can be set only once. ModelerExport builds the tree by adding child nodes and geometry
 * instances in export order.
 */
using System.Collections.Generic;

namespace Welnevan.ImportExport
{
    class VisualSceneNode
    {
        #region Members

        private string mID = string.Empty;
        private string mName = string.Empty;
        private List<VisualSceneNode> mNodes;
        private InstanceCamera mInstanceCamera;
        /// <summary>
        /// Null until SetMatrix is called; Matrix then returns it.
        /// </summary>
        private Float4x4 mMatrix;

        private List<InstanceGeometry> mInstanceGeometries;
        #endregion

        #region Properties

        /// <summary>
        /// Counts only child nodes; a node with geometry instances but no children returns false.
        /// </summary>
        public bool HasChildNodes
        {
            get
            {
                return mNodes.Count > 0;
            }
        }

        public string ID
        {
            get
            {
                return mID;
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
        }

        /// <summary>
        /// Returns the live child list, so nodes added later appear through an enumerable taken
        /// earlier.
        /// </summary>
        public IEnumerable<VisualSceneNode> Nodes
        {
            get
            {
                return mNodes;
            }
        }

        public InstanceCamera InstanceCamera
        {
            get
            {
                return mInstanceCamera;
            }
        }

        /// <summary>
        /// Returns the live list of geometry instances in the order they were added.
        /// </summary>
        public IEnumerable<InstanceGeometry> InstanceGeometries
        {
            get
            {
                return mInstanceGeometries;
            }
        }

        public Float4x4 Matrix
        {
            get
            {
                return mMatrix;
            }
        }
        #endregion

        #region Method: VisualSceneNode
        public VisualSceneNode()
        {
            mNodes = new List<VisualSceneNode>();
            mInstanceGeometries = new List<InstanceGeometry>();
        }

        public VisualSceneNode(string pID)
            : this()
        {
            mID = pID;
        }

        public VisualSceneNode(string pID, string pName)
            : this(pID)
        {
            mName = pName;
        }
        #endregion

        #region Method: SetInstanceCamera

        /// <summary>
        /// Appends in order with no duplicate check.
        /// </summary>
        public void AddNode(VisualSceneNode pNode)
        {
            mNodes.Add(pNode);
        }

        /// <summary>
        /// Set-once: the first non-null camera stays and later calls do nothing.
        /// </summary>
        public void SetInstanceCamera(InstanceCamera pCamera)
        {
            if (mInstanceCamera == null)
            {
                mInstanceCamera = pCamera;
            }
        }

        public void AddInstanceGeometry(InstanceGeometry pGeometry)
        {
            mInstanceGeometries.Add(pGeometry);
        }

        /// <summary>
        /// Set-once: the first non-null matrix stays; later calls are ignored.
        /// </summary>
        public void SetMatrix(Float4x4 pMatrix)
        {
            if (mMatrix == null)
            {
                mMatrix = pMatrix;
            }
        }

        #endregion

    }
}
