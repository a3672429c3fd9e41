/*
 * Holds the parameters of an end infill element as public fields. The constructor creates only
 * EdgeInfos, so sashDimensions and InsertionPolygon stay null until a caller assigns them.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.Framework
{
    #region Einschub bodenabschlusselement
    public class EndInfillTypeModelParameter
    {
        #region Constr

        public EndInfillTypeModelParameter()
        {
            EdgeInfos = new Dictionary<int, Tuple<EndEdgeType, int>>();
        }
        #endregion

        #region Fields
        public int alignment;
        public List<List<double>> sashDimensions;
        public Dictionary<int, Tuple<EndEdgeType, int>> EdgeInfos;
        public List<Vect3> InsertionPolygon;
        #endregion
    }
    #endregion
}
