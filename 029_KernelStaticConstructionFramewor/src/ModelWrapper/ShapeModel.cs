namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// The shape a static construction is built from, over its native model. Each modelled shape
    /// type has its own subclass; FromNative picks it by the type the native model holds, and
    /// wraps a shape without a model of its own in this class.
    /// </summary>
    public class ShapeModel
    {
        private readonly ShapeType _shapeType;
        private readonly unsafe H_ShapeModel* _nativeShapeModel;

        protected ShapeModel(ShapeType shapeType)
        {
            _shapeType = shapeType;
        }

        internal unsafe ShapeModel(H_ShapeModel* nativeShapeModel)
            : this(nativeShapeModel->Type)
        {
            _nativeShapeModel = nativeShapeModel;
        }

        public ShapeType ShapeType
        {
            get { return _shapeType; }
        }

        internal virtual unsafe H_ShapeModel* GetShapeModel()
        {
            return _nativeShapeModel;
        }

        /// <summary>
        /// The wrapper of the native model.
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
                    return new ShapeModel(native);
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
