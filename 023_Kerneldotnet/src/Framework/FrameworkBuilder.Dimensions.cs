using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
    public partial class FrameworkBuilder
    {
        /// <summary>
        /// Adds one dimension line per chain of the dimension info to the construction's drawing.
        /// </summary>
        private unsafe void GenerateDrawingDimensions(H_Construction* aPos, DimensionInfo dimensionInfo)
        {
            foreach (DimensionInfoList dimension in dimensionInfo.dimensions)
            {
                double[] points = Flatten(dimension.points);
                fixed (double* p = points)
                {
                    Module1.Construction_AddDimension(aPos, p, dimension.points.Count, dimension.OffsetLevel);
                }
            }
        }

        /// <summary>
        /// Gives the framework's width and length from the dimension info to the kernel as the
        /// dimension variables of the current framework.
        /// </summary>
        private unsafe void GenerateDimensionVariables(IFramework framework, DimensionInfo dimensionInfo)
        {
            Module1.Framework_SetDimensionVariables(dimensionInfo.width, dimensionInfo.length);
        }

        private static double[] Flatten(List<Vect3> points)
        {
            double[] values = new double[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                values[3 * i] = points[i].x;
                values[3 * i + 1] = points[i].y;
                values[3 * i + 2] = points[i].z;
            }
            return values;
        }
    }
}
