/*
 * Reads and writes length, height and member counts directly on the native mullion-transom model,
 * while the gap lists live only on the managed side.
 */
using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A plane in the wall, Length wide and Height high, with mullions and transoms (a facade, a
    /// composite construction). Setting a list of gaps sets the member count.
    /// </summary>
    public abstract class MullionTransomModel : ShapeModel
    {
        /// <summary>
        /// This is the native model every property reads and writes; GetShapeModel returns it cast
        /// to the shape model base.
        /// </summary>
        unsafe H_MullionTransomModel* _nativeModel;
        private List<int> _mullionsDistances;
        private List<int> _transomsDistances;

        internal unsafe MullionTransomModel(ShapeType shapeType, H_MullionTransomModel* nativeModel)
            : base(shapeType)
        {
            _nativeModel = nativeModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeModel;
        }

        public unsafe double Length { get { return _nativeModel->Length; } set { _nativeModel->Length = value; } }
        public unsafe double Height { get { return _nativeModel->Height; } set { _nativeModel->Height = value; } }
        public unsafe int Mullions { get { return _nativeModel->Mullions; } set { _nativeModel->Mullions = value; } }
        public unsafe int Transoms { get { return _nativeModel->Transoms; } set { _nativeModel->Transoms = value; } }

        public List<int> MullionsDistances
        {
            get { return _mullionsDistances; }
            // Example: a list of four gaps sets Mullions to 4; null clears the list but keeps the
            // count. The list is stored, not copied, so adding to it later leaves Mullions
            // unchanged.
            set { _mullionsDistances = value; if (value != null) Mullions = value.Count; }
        }

        public List<int> TransomsDistances
        {
            get { return _transomsDistances; }
            // The same rule holds for transoms: the count follows only the list handed to the
            // setter.
            set { _transomsDistances = value; if (value != null) Transoms = value.Count; }
        }
    }
}
