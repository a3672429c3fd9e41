using Kernel.dotnet;

namespace HDrawingGeneratorContainer
{
    /// <summary>
    /// A page of the drawing generator: its name and the scene that holds its drawing.
    /// </summary>
    public class HN_DrawingGeneratorScene
    {
        private readonly HN_Scene _scene;
        private string _drawingName;

        public HN_DrawingGeneratorScene(string drawingName)
            : this(drawingName, new HN_Scene())
        {
        }

        public HN_DrawingGeneratorScene(string drawingName, HN_Scene scene)
        {
            _drawingName = drawingName;
            _scene = scene;
        }

        public HN_Scene GetManageScene()
        {
            return _scene;
        }

        public string GetDrawingName()
        {
            return _drawingName;
        }

        public void SetDrawingName(string drawingName)
        {
            _drawingName = drawingName;
        }
    }
}
