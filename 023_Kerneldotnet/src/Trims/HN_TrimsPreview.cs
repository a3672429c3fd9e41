namespace Kernel.dotnet.Trims
{
    /// <summary>
    /// The scene of the trims viewer's preview: it shows one length article at a time.
    /// </summary>
    public class HN_TrimsPreview
    {
        private HN_Scene _scene = new HN_Scene();

        private unsafe void* _preview = Module1.TrimsPreview_New();

        public HN_Scene GetScene()
        {
            return _scene;
        }

        /// <summary>
        /// Shows the length article with the given id in place of the one shown before; returns
        /// the id shown, or null when the id is empty or the permanent data holds no such article
        /// (the scene is then left empty).
        /// </summary>
        public unsafe string InsertElementInScene(string id)
        {
            fixed (char* text = id ?? string.Empty)
            {
                return Module1.TrimsPreview_Insert(_preview, text) && !string.IsNullOrEmpty(id) ? id : null;
            }
        }
    }
}
