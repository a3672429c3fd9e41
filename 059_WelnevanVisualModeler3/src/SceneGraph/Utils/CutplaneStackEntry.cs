/*
 * Groups a CutplaneCollection with a list of visual materials, one material per plane at the same
 * index, as one frame of a cutplane stack. Transform and Clone each return a separate entry with
 * its own materials list: Transform maps the planes by a matrix, while Clone duplicates them
 * through DuplicationContext.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    internal class CutplaneStackEntry
    {
        public CutplaneStackEntry()
            : this(new CutplaneCollection(), new List<IVisualMaterial>())
        {
        }

        private CutplaneStackEntry(CutplaneCollection cutplanes, List<IVisualMaterial> materials)
        {
            Cutplanes = cutplanes;
            _materials = materials;
        }

        /// <summary>
        /// A plane and its material are appended together, so a material's index stays the index of
        /// its plane.
        /// </summary>
        public void AddCutplane(PlaneF cutplane, float relativeEpsilon, IVisualMaterial material)
        {
            Cutplanes.Add(cutplane, relativeEpsilon);
            _materials.Add(material);
        }

        public CutplaneStackEntry Transform(ref Matrix4F matrix)
        {
            return new CutplaneStackEntry(Cutplanes.Transform(ref matrix), new List<IVisualMaterial>(_materials));
        }

        public CutplaneStackEntry Clone()
        {
            return new CutplaneStackEntry(DuplicationContext.DuplicateSingle(Cutplanes),
                                          new List<IVisualMaterial>(_materials));
        }

        public CutplaneCollection Cutplanes { get; private set; }
        /// <summary>
        /// Each read builds a new array, so callers cannot change the entry's materials through it.
        /// </summary>
        public IVisualMaterial[] Materials { get { return _materials.ToArray(); } }
        public int Count { get { return Cutplanes.Count; } }

        private readonly List<IVisualMaterial> _materials;
    }
}
