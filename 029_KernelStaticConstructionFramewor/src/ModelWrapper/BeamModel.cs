namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A single beam of the given Length, held at both ends.
    /// </summary>
    public class BeamModel : ShapeModel
    {
        unsafe H_BeamModel* _nativeBeamModel;

        internal unsafe BeamModel(H_BeamModel* nativeBeamModel)
            : base(ShapeType.Beam)
        {
            _nativeBeamModel = nativeBeamModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeBeamModel;
        }

        public unsafe double Length { get { return _nativeBeamModel->Length; } set { _nativeBeamModel->Length = value; } }
    }
}
