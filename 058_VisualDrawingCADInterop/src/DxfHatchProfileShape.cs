using System;
using System.Linq;
using Welnevan;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Extensions;
using Welnevan.ProductModeling.LegacyCMF;
using WW.Cad.Model;
using WW.Cad.Model.Entities;

namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Profile shape based on a CAD hatch.
    /// </summary>
    /// <remarks>The CAD hatch is referenced by its handle
    /// and reevaluated when necessary.</remarks>
    public abstract class DxfHatchProfileShapeBase : ProfileShapeBase
    {
        /// <summary>
        /// Never null after the parameterized constructor; it falls back to length-based
        /// segmentation.
        /// </summary>
        public IArcSegmentationStrategy SegmentationStrategy { get; }

        /// <summary>
        /// Gets the outlines model which being segmented.
        /// </summary>
        protected internal abstract DxfModel GetDxfModel(ILibrary library);

        /// <summary>
        /// Gets the handle of the outlines DXF entity.
        /// </summary>
        public ulong DxfEntityHandle { get; }

        /// <summary>
        /// Leaves the handle as 0 and the strategy as null; meant for derived parameterless
        /// construction only.
        /// </summary>
        protected DxfHatchProfileShapeBase() { }

        /// <summary>
        /// Initializes a new instance of the DxfHatchProfileShapeBase class.
        /// </summary>
        /// <param name="dxfEntityHandle">DXF entity handle</param>
        /// <param name="segmentationStrategy">Strategy for arc segmentation</param>
        protected DxfHatchProfileShapeBase(ulong dxfEntityHandle, IArcSegmentationStrategy segmentationStrategy = null)
        {
            DxfEntityHandle = dxfEntityHandle;

            // Defaults are Min 4 and Max 16 segments, at one segment per 10 units of length.
            SegmentationStrategy = segmentationStrategy ?? new ByArcLengthSegmentationStrategy();
        }

        /// <summary>
        /// Fetches the DXF entity from the specific casket.
        /// </summary>
        /// <param name="library"></param>
        internal DxfHatch FetchHatchFromParameters(ILibrary library)
        {

            // Searches only the model's top-level entities, not block contents; on duplicate
            // handles the first match wins.
            var entity = GetDxfModel(library).Entities.FirstOrDefault(e => e.Handle == DxfEntityHandle);

            // The handle is shown in hex to match how DXF writes handles.
            if (entity == null)
                throw new InvalidOperationException(string.Format("Cannot find entity by handle [{0:X}] in {1}.", DxfEntityHandle, ToString()));

            var hatch = entity as DxfHatch;

            if (hatch == null)
                throw new InvalidOperationException("Entity isn't a HATCH in " + ToString() + ".");

            return hatch;
        }

        public override void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Profile definition based on a CAD hatch.
    /// </summary>
    /// <remarks>The CAD hatch is referenced by its handle
    /// and reevaluated when necessary.</remarks>
    public class DxfHatchProfileManagerBase<TDerivedParameters> : ProfileDefinition<TDerivedParameters> 
        where TDerivedParameters : DxfHatchProfileShapeBase
    {
        /// <summary>
        /// Called whenever the profile is rebuilt; the strategy is taken from the parameters, not
        /// from the manager.
        /// </summary>
        protected override ProfileShape CreateProductObject(TDerivedParameters parameters)
        {
            var hatch = parameters.FetchHatchFromParameters(Library);
            return Library.CreateProfileShapeFromDxfHatch(hatch, parameters.SegmentationStrategy);
        }
    }

    /// <summary>
    /// Profile shape based on a CAD hatch.
    /// </summary>
    /// <remarks>The CAD hatch is referenced by its handle
    /// and reevaluated when necessary.</remarks>
    public class DxfHatchProfileShape : DxfHatchProfileShapeBase
    {
        /// <summary>
        /// Gets the outlines model.
        /// </summary>
        public DxfModel Model { get; }

        protected DxfHatchProfileShape() { }

        /// <summary>
        /// Initializes a new instance of the DxfHatchProfileShape class.
        /// </summary>
        /// <param name="dxfEntityHandle">DXF entity handle</param>
        /// <param name="model">The outlines model.</param>
        /// <param name="segmentationStrategy">Strategy for arc segmentation</param>
        public DxfHatchProfileShape(ulong dxfEntityHandle, DxfModel model, IArcSegmentationStrategy segmentationStrategy = null) : base(dxfEntityHandle, segmentationStrategy)
        {
            // The model must have a reference; a null reference counts as not belonging to any
            // model.
            if (model == null || DxfObjectReference.GetReference(model) == DxfObjectReference.Null)
                throw new ArgumentException("The specified hatch does not belong to any DxfModel!", "model");

            Model = model;
        }

        protected internal override DxfModel GetDxfModel(ILibrary library)
        {
            return Model;
        }

        public override IDefinitionManager ProfileDefinition => DxfHatchProfileManager.Instance;

        /// <summary>
        /// The copy shares the same model and strategy instance rather than cloning them.
        /// </summary>
        public override IProfileShape Duplicate(DuplicationContext context)
        {
            return new DxfHatchProfileShape(DxfEntityHandle, Model, SegmentationStrategy);
        }

        /// <summary>
        /// Equality needs the very same model instance; an equal but separate model does not match.
        /// </summary>
        public bool Equals(DxfHatchProfileShape other)
        {
            return other != null && DxfEntityHandle == other.DxfEntityHandle && ReferenceEquals(Model, other.Model);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DxfHatchProfileShape;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Hashes the same two fields Equals compares, so equal shapes hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCodeUtil.Hash(Model, DxfEntityHandle);
        }

        public override string ToString()
        {
            return $"DXF Shape, Handle: {DxfEntityHandle:X}";
        }
    }

    internal class DxfHatchProfileManager : DxfHatchProfileManagerBase<DxfHatchProfileShape>
    {
        public static readonly DxfHatchProfileManager Instance = new DxfHatchProfileManager();
    }
}
