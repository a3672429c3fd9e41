namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// The shape a static construction is built from, over its native model. Each shape type has
    /// its own subclass; FromNative picks it by the type the native model holds.
    /// </summary>
    public abstract class ShapeModel
    {
        private readonly ShapeType _shapeType;

        protected ShapeModel(ShapeType shapeType)
        {
            _shapeType = shapeType;
        }

        public ShapeType ShapeType
        {
            get { return _shapeType; }
        }

        internal abstract unsafe H_ShapeModel* GetShapeModel();

        /// <summary>
        /// The wrapper of the native model, or null for a shape that has no model.
        /// </summary>
        internal static unsafe ShapeModel FromNative(H_ShapeModel* native)
        {
            if (native == null)
            {
                return null;
            }
            switch (native->Type)
            {
                case ShapeType.Window:
                    return new WindowModel((H_WindowModel*)native);
                case ShapeType.CompositeConstruction:
                    return new CompositeConstructionModel((H_MullionTransomModel*)native);
                case ShapeType.OnePane:
                    return new OnePaneModel((H_OnePaneModel*)native);
                case ShapeType.TwoPanes:
                    return new TwoPanesModel((H_TwoPanesModel*)native);
                case ShapeType.Facade:
                    return new FacadeModel((H_MullionTransomModel*)native);
                case ShapeType.SloppedFacade:
                    return new SloppedFacadeModel((H_SloppedFacadeModel*)native);
                case ShapeType.Veranda:
                    return new VerandaModel((H_VerandaModel*)native);
                case ShapeType.Beam:
                    return new BeamModel((H_BeamModel*)native);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gaps between members may be used only when there is one per member.
        /// </summary>
        internal static bool FitsCount(System.Collections.Generic.List<int> distances, int count)
        {
            return distances != null && distances.Count == count;
        }
    }
}
