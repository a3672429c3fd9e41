/*
 * Describes a profile shape made from a hatch-based base shape plus a list of skinned vertex
 * groups. The nested manager builds the real profile: it fetches the base hatch from the library,
 * clones it within the same model, resolves references, applies the skinning to the clone and
 * converts the result using the base shape's segmentation strategy. Equality compares the base
 * shape and the groups one by one, in order.
 */
using System.Collections.Generic;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Skinning;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Extensions;
using Welnevan.ProductModeling.LegacyCMF;
using WW.Cad.Model;
using WW.Cad.Model.Entities;

namespace VisualDrawing.CADInterop
{
    public sealed class SkinnedDxfHatchProfileShape : ProfileShapeBase, System.IEquatable<SkinnedDxfHatchProfileShape>
    {
        public class Manager : ProfileDefinition<SkinnedDxfHatchProfileShape>
        {
            protected override ProfileShape CreateProductObject(SkinnedDxfHatchProfileShape parameters)
            {
                var fetchedHatch = parameters._baseShape.FetchHatchFromParameters(Library);
                var model = fetchedHatch.Model;
                // The clone is made inside the hatch's own model, and skinning is then applied to
                // the clone rather than to the fetched hatch.
                var context = new CloneContext(model, model, ReferenceResolutionType.CloneMissing);
                var clonedHatch = (DxfHatch)fetchedHatch.Clone(context);
                // References are resolved after cloning and before the skinner edits the hatch.
                context.ResolveReferences();
                var skinner = new HatchSkinner(parameters._skinningInfo);
                skinner.ApplySkinningTo(clonedHatch);
                return MathFProfileExtensions.CreateProfileShapeFromDxfHatch(Library, clonedHatch, parameters._baseShape.SegmentationStrategy);
            }

            public static readonly Manager Instance = new Manager();
        }

        public override IDefinitionManager ProfileDefinition
        {
            get { return Manager.Instance; }
        }

        readonly DxfHatchProfileShapeBase _baseShape;
        readonly List<SkinnedVertexGroup> _skinningInfo;

        /// <summary>
        /// The list is stored as given, so later changes to it by the caller change this shape's
        /// equality.
        /// </summary>
        public SkinnedDxfHatchProfileShape(List<SkinnedVertexGroup> skinningInfo, DxfHatchProfileShapeBase baseShape)
        {
            this._skinningInfo = skinningInfo;
            this._baseShape = baseShape;
        }

        public override string ToString()
        {
            return string.Format("SKINNED: [{0}]", _baseShape);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SkinnedDxfHatchProfileShape);
        }

        public bool Equals(SkinnedDxfHatchProfileShape other)
        {
            if (other == null)
                return false;

            // Checking counts first keeps the loop below from indexing past the other list.
            if (!_baseShape.Equals(other._baseShape) || _skinningInfo.Count != other._skinningInfo.Count)
                return false;

            for (int count = 0; count < _skinningInfo.Count; count++)
            {
                if (!_skinningInfo[count].Equals(other._skinningInfo[count]))
                {
                    return false;
                }
            }

            return true;

        }

        public override int GetHashCode()
        {
            // Only the group count is hashed, not the contents, so shapes with the same base and
            // three differing groups share a hash while Equals still tells them apart.
            return _baseShape.GetHashCode() * 397 ^ _skinningInfo.Count.GetHashCode();
        }

        public override IProfileShape Duplicate(DuplicationContext context)
        {
            // The duplicate gets its own list, so adding or removing groups on one shape leaves
            // the other's list alone.
            return new SkinnedDxfHatchProfileShape(new List<SkinnedVertexGroup>(_skinningInfo),
                context.Duplicate(_baseShape));
        }
    }
}
