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
