/*
 * Holds visual scenes for the export. A LibraryVisualScene has an ID, an optional name and its
 * root VisualSceneNodes in the order they were added. LibraryVisualScenes collects those scenes in
 * insertion order. ModelerExport creates one scene in its constructor and hangs all later nodes
 * below it.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using System.Xml.Serialization;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ImportExport
{
    class LibraryVisualScene
    {
        #region Members

        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// Created by the parameterless constructor; the other constructors chain to it, so the
        /// list is never null.
        /// </summary>
        private List<VisualSceneNode> mNodes;
        #endregion

        #region Properties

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
        /// Returns the live list typed as IEnumerable, in insertion order; nodes added later show
        /// up through the same reference.
        /// </summary>
        public IEnumerable<VisualSceneNode> Nodes
        {
            get
            {
                return mNodes;
            }
        }
        #endregion

        #region Method: LibraryVisualScene
        public LibraryVisualScene()
        {
            mNodes = new List<VisualSceneNode>();
        }

        public LibraryVisualScene(string pID)
            : this()
        {
            mID = pID;
        }

        /// <summary>
        /// Chains name → ID → list creation, so every field is set after any of the three
        /// constructors.
        /// </summary>
        public LibraryVisualScene(string pID, string pName)
            : this(pID)
        {
            mName = pName;
        }
        #endregion

        #region Method: AddNode
        public void AddNode(VisualSceneNode pNode)
        {
            mNodes.Add(pNode);
        }
        #endregion
    }

    class LibraryVisualScenes
    {
        #region Properties

        /// <summary>
        /// Created in the constructor and returned directly by VisualScenes, so callers can also
        /// add to or remove from it.
        /// </summary>
        private List<LibraryVisualScene> mVisualScenes;
        #endregion

        #region Members
        public List<LibraryVisualScene> VisualScenes
        {
            get
            {
                return mVisualScenes;
            }
        }
        #endregion

        #region Ctor
        #endregion

        #region Method: LibraryVisualScenes

        public LibraryVisualScenes()
        {
            mVisualScenes = new List<LibraryVisualScene>();
        }
        #endregion

        #region Method: AddVisualScene

        /// <summary>
        /// Appends without checking for duplicates; adding the same scene twice lists it twice.
        /// </summary>
        public void AddVisualScene(LibraryVisualScene pVisualScene)
        {
            mVisualScenes.Add(pVisualScene);
        }
        #endregion
    }
}
