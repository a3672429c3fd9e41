using System;
using System.Collections.Generic;
using GlmSharp;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// What the native construction holds beside its statics: the shape model, the deflection
    /// limits, the validation result and the camera of the 3-D view.
    /// </summary>
    public partial class StaticConstruction
    {
        private ShapeModel _shapeModel;

        private void OnFinalize()
        {
            if (_static3DFramework != null)
            {
                _static3DFramework.Dispose();
                _static3DFramework = null;
            }
        }

        /// <summary>
        /// The model of the construction's shape.
        /// </summary>
        public unsafe ShapeModel ShapeModel
        {
            get
            {
                if (_shapeModel == null || _shapeModel.ShapeType != hStaticConstruction->Shape)
                {
                    _shapeModel = ShapeModel.FromNative(H_StaticConstruction.GetShapeModel(hStaticConstruction));
                }
                return _shapeModel;
            }
        }

        internal unsafe H_StaticsObject* Statics
        {
            get { return H_StaticConstruction.GetStatics(hStaticConstruction); }
            set { H_StaticConstruction.SetStatics(hStaticConstruction, value); }
        }

        /// <summary>
        /// A copy of the native limits: changes reach the construction when the set is assigned.
        /// </summary>
        public unsafe StaticLimitChannelDisplacement LimitChannelDisplacements
        {
            get
            {
                StaticLimitChannelDisplacement limits = new StaticLimitChannelDisplacement();
                foreach (IntPtr item in H_StaticConstruction.GetLimits(hStaticConstruction))
                {
                    limits.AddFromH_LimitChannelDisplacement((H_LimitChannelDisplacement*)item);
                }
                return limits;
            }
            set
            {
                List<IntPtr> items = H_StaticConstruction.GetLimits(hStaticConstruction);
                foreach (IntPtr item in items)
                {
                    NativeMemory.Delete((void*)item, 32UL);
                }
                items.Clear();
                value.IndexReset();
                H_LimitChannelDisplacement* limit;
                while ((limit = value.NextItem()) != null)
                {
                    items.Add((IntPtr)limit);
                }
            }
        }

        public unsafe bool DisplacementLimitsEnabled
        {
            get { return H_StaticConstruction.Get<bool>(hStaticConstruction, "DisplacementLimitsEnabled"); }
            set { H_StaticConstruction.Set(hStaticConstruction, "DisplacementLimitsEnabled", value); }
        }

        /// <summary>
        /// The validation report (RTF; empty until one is written) and whether the construction passed.
        /// </summary>
        public unsafe string ValidationResults
        {
            get { return H_StaticConstruction.Get<string>(hStaticConstruction, "ValidationResults") ?? string.Empty; }
            set { H_StaticConstruction.Set(hStaticConstruction, "ValidationResults", value); }
        }

        public unsafe bool ValidationSuccess
        {
            get { return H_StaticConstruction.Get<bool>(hStaticConstruction, "ValidationSuccess"); }
            set { H_StaticConstruction.Set(hStaticConstruction, "ValidationSuccess", value); }
        }

        /// <summary>
        /// The camera of the 3-D view: vision centre, look direction and distance; null until set.
        /// </summary>
        public unsafe Tuple<vec3, vec3, float> CameraPosition
        {
            get { return H_StaticConstruction.Get<Tuple<vec3, vec3, float>>(hStaticConstruction, "CameraPosition"); }
            set { H_StaticConstruction.Set(hStaticConstruction, "CameraPosition", value); }
        }
    }
}
