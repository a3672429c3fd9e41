using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.Math.Topology
{
    /// <summary>
    /// A region of a <see cref="SimplePlanarGraph"/>: one closed loop as found by
    /// <see cref="SimplePlanarGraph.FindRegions"/>, whose last vertex repeats the first.
    /// </summary>
    public class SimpleRegion2 : IRegion2
    {
        private readonly SimpleVertex2[] _loop;

        public SimpleRegion2(SimpleVertex2[] loopLastRepeated)
        {
            _loop = loopLastRepeated;
        }

        public IVertex2 this[int index] => _loop[index];

        public IEnumerable<IVertex2> Vertices => _loop.Take(_loop.Length - 1);

        public IEnumerable<IVertex2> VerticesLastRepeated => _loop;

        public IEnumerable<IEdge2> Edges
        {
            get
            {
                for (int i = 0; i + 1 < _loop.Length; i++)
                    yield return TopologyUtils.EdgeBeetween(_loop[i], _loop[i + 1]);
            }
        }

        public int VertexCountLastRepeated => _loop.Length;
    }
}
