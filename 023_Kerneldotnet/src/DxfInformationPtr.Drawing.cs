using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet
{
    public partial class DxfInformationPtr
    {
        public unsafe DxfInformationPtr(H_DxfInformation* t)
            : base(t)
        {
        }

        /// <summary>
        /// Reads the DXF drawing of the file.
        /// </summary>
        public unsafe DxfInformationPtr(string fileName)
            : this(Module1.DxfInformation_Open(fileName))
        {
        }

        /// <summary>
        /// The polygons of the imported drawing's object list that lie on the layer, each as its
        /// list of points.
        /// </summary>
        private unsafe List<List<vec3>> GetObjectFromList(void* objects, H_Layer* layer)
        {
            List<List<vec3>> polygons = new List<List<vec3>>();
            int count = Module1.GraphicList_Count(objects);
            for (int i = 0; i < count; i++)
            {
                void* graphic = Module1.GraphicList_Get(objects, i);
                if (!Module1.Graphic_IsOnLayer(graphic, layer))
                {
                    continue;
                }
                List<vec3> points = new List<vec3>();
                int pointCount = Module1.Graphic_PointCount(graphic);
                for (int j = 0; j < pointCount; j++)
                {
                    double* point = Module1.Graphic_Point(graphic, j);
                    points.Add(new vec3((float)point[0], (float)point[1], (float)point[2]));
                }
                polygons.Add(points);
            }
            return polygons;
        }
    }
}

namespace Kernel.dotnet
{
    public partial class DxfInformationPtr
    {
        /// <summary>
        /// A new scene that shows the imported drawing, for a preview; it is disposed with this
        /// information (or by the next call).
        /// </summary>
        public unsafe HN_Scene MakeSceneFrom()
        {
            if (_scene != null)
            {
                _scene.Dispose();
            }
            _scene = new HN_Scene();
            Module1.DxfInformation_FillScene(ToPointer(), _scene);
            return _scene;
        }

        /// <summary>
        /// The layers of the imported drawing, in the drawing's order.
        /// </summary>
        public unsafe List<HN_LayerPtr> GetLayerList()
        {
            List<HN_LayerPtr> layers = new List<HN_LayerPtr>();
            foreach (System.IntPtr layer in Module1.DxfInformation_Layers(ToPointer()))
            {
                layers.Add(new HN_LayerPtr((H_Layer*)layer.ToPointer()));
            }
            return layers;
        }
    }
}
