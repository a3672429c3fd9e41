using System.Windows.Forms;
using Kernel.dotnet;
using ScenePlugins;

namespace HGraphicsViewer
{
    /// <summary>
    /// The viewer's start, its scene and the undo and redo of the scene's tools.
    /// </summary>
    public partial class HGraphicsViewerControl
    {
        private unsafe HGM_Scene* _nativeScene;

        public HGraphicsViewerControl()
        {
            InitializeComponent();
            _cursor = Cursors.Cross;
            firstLoop = true;
            _pluginManager = new ScenePluginManager(this);
            OpenGL = new COpenGL(this, Width, Height);
            OpenGL.SetPluginManager(_pluginManager);
            OpenGL.OnSceneMouseDown = OnSceneMouseDown;
            OpenGL.onOpenGLMouseMoveChanged += OnMouseMove;
            MouseWheel += OnMouseScroll;
            Application.AddMessageFilter(this);
        }

        /// <summary>Shows the scene (null shows none) and fits it into the view.</summary>
        public unsafe void SetScene(HN_Scene scene)
        {
            _nativeScene = scene == null ? null : Module1.GetNativeScene(scene);
            if (OpenGL == null)
                return;
            OpenGL.SetScene(_nativeScene);
            OpenGL.ZoomAll();
            RefreshScene();
        }

        public unsafe void LoadTextures(HN_Scene scene)
        {
            if (OpenGL != null && scene != null)
                OpenGL.LoadTextures(Module1.GetNativeScene(scene));
        }

        /// <summary>
        /// Undoes the last step of the scene's tools; false when no tool takes part in undo or
        /// there is nothing to undo.
        /// </summary>
        public unsafe bool Undo()
        {
            if (_nativeScene == null || !_pluginManager.PluginsUsesUndoRedo() || !Module1.HGM_Scene_Undo(_nativeScene))
                return false;
            RefreshScene();
            return true;
        }

        public unsafe bool Redo()
        {
            if (_nativeScene == null || !_pluginManager.PluginsUsesUndoRedo() || !Module1.HGM_Scene_Redo(_nativeScene))
                return false;
            RefreshScene();
            return true;
        }

        /// <summary>The viewer filters no message: it registers itself so Dispose can remove it.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }

        private void HGraphicsViewerControl_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void HGraphicsViewerControl_KeyUp(object sender, KeyEventArgs e)
        {
        }
    }
}
