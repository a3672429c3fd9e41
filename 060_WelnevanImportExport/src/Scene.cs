/*
 * Holds the top-level reference to a visual scene. InstanceVisualScene keeps a URL made of "#" and
 * the scene ID, and a Scene wraps one of them. Scene's setter assigns only once, while
 * InstanceVisualScene.SetUrl replaces the URL every time.
 */
namespace Welnevan.ImportExport
{
    class InstanceVisualScene
    {
        #region Members

        private string mURL = string.Empty;
        #endregion

        #region Properties

        public string URL
        {
            get
            {
                return mURL;
            }
        }
        #endregion

        #region Methods
        #endregion

        #region Ctor
        #endregion
        /// <summary>
        /// Leaves the URL empty, with no "#", until SetUrl is called.
        /// </summary>
        public InstanceVisualScene()
        {
        }

        #region InstanceVisualScene

        /// <summary>
        /// A bare ID "ID1" is stored as "#ID1".
        /// </summary>
        public InstanceVisualScene(string pUrl)
        {
            mURL = "#" + pUrl;
        }

        /// <summary>
        /// Overwrites on each call, unlike the set-once methods elsewhere, and adds the same "#"
        /// prefix.
        /// </summary>
        public void SetUrl(string pUrl)
        {
            mURL = "#" + pUrl;
        }

        #endregion
    }
    class Scene
    {
        #region Members
        private InstanceVisualScene mInstanceVisualScene = null;
        #endregion

        #region Properties
        public InstanceVisualScene InstanceVisualScene
        {
            get
            {
                return mInstanceVisualScene;
            }
        }
        #endregion

        #region Methods
        #endregion

        #region Ctor
        #endregion

        public Scene()
        {
        }

        #region Scene

        public Scene(InstanceVisualScene pInstanceVisualScene)
        {
            mInstanceVisualScene = pInstanceVisualScene;
        }
        #endregion

        /// <summary>
        /// Set-once: after the constructor with an argument or a first call, later calls are
        /// ignored.
        /// </summary>
        public void SetInstanceVisualScene(InstanceVisualScene pInstanceVisualScene)
        {
            if (mInstanceVisualScene == null)
            {
                mInstanceVisualScene = pInstanceVisualScene;
            }
        }
    }

}
