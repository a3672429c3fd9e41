/*
 * Wraps one scene and hands it back unchanged on request.
 */
using Kernel.dotnet;

namespace HDialogsDataModels
{
    public class HN_DrawingModel : IHN_DrawingModel
    {
        private readonly HN_Scene _scene;

        public HN_DrawingModel(HN_Scene scene)
        {
            _scene = scene;
        }

        public HN_Scene GetScene()
        {
            return _scene;
        }
    }
}
