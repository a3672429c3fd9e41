/*
 * Wraps native shape models for four kinds of shape in managed classes. Each class keeps a typed
 * pointer to its native model and passes its ShapeType to the base constructor. GetShapeModel
 * returns that pointer cast to H_ShapeModel*, so base-class code can reach any shape the same way.
 * The public int properties are set-only: each setter hands the stored pointer and the new value
 * to a Module1 function, and nothing here can read a value back.
 */
namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class WindowModel : ShapeModel
    {
        /// <summary>
        /// Set once by the constructor and never reassigned; GetShapeModel and the setter both use
        /// it.
        /// </summary>
        unsafe H_WindowModel* _nativeWindowModel;

        /// <summary>
        /// Internal, so these wrappers can only be built inside this assembly, from a native
        /// pointer that already exists.
        /// </summary>
        internal unsafe WindowModel(H_WindowModel* nativeWindowModel)
            : base(ShapeType.Window)
        {
            _nativeWindowModel = nativeWindowModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            // The base class reaches the native shape through this override, so the cast must give
            // a pointer usable as a shape model.
            return (H_ShapeModel*)_nativeWindowModel;
        }

        public unsafe int NumberOfVents
        {
            set
            {
                // The value goes through unchecked, and the managed object keeps no copy of it.
                Module1.oop(_nativeWindowModel, value);
            }
        }
    }

    public class VerandaModel : SlopedPartOnFacadeModel
    {
        /// <summary>
        /// The typed pointer lets each setter call a Module1 function that takes a veranda model.
        /// </summary>
        unsafe H_VerandaModel* _nativeVerandaModel;

        internal unsafe VerandaModel(H_VerandaModel* nativeVerandaModel)
            : base(ShapeType.Veranda)
        {
            _nativeVerandaModel = nativeVerandaModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeVerandaModel;
        }

        public unsafe int Mullions
        {
            set
            {
                // Veranda and sloped facade expose the same four counts, but each class calls its
                // own Module1 functions with its own pointer type.
                Module1.oon(_nativeVerandaModel, value);
            }
        }

        public unsafe int Rafters
        {
            set
            {
                Module1.oom(_nativeVerandaModel, value);
            }
        }

        public unsafe int Transoms
        {
            set
            {
                Module1.ool(_nativeVerandaModel, value);
            }
        }

        public unsafe int TransomsTop
        {
            set
            {
                Module1.ook(_nativeVerandaModel, value);
            }
        }
    }

    public partial class TwoPanesModel : ShapeModel
    {
        unsafe H_TwoPanesModel* _nativeTwoPanesModel;

        internal unsafe TwoPanesModel(H_TwoPanesModel* nativeTwoPanesModel)
            : base(ShapeType.TwoPanes)
        {
            _nativeTwoPanesModel = nativeTwoPanesModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeTwoPanesModel;
        }

        public unsafe int Rafters
        {
            set
            {
                // Two panes take separate left and right transom counts instead of one transom
                // count plus a top count.
                Module1.ooi(_nativeTwoPanesModel, value);
            }
        }

        public unsafe int TransomsLeft
        {
            set
            {
                Module1.ooh(_nativeTwoPanesModel, value);
            }
        }

        public unsafe int TransomsRight
        {
            set
            {
                Module1.oog(_nativeTwoPanesModel, value);
            }
        }
    }

    public class SloppedFacadeModel : SlopedPartOnFacadeModel
    {
        /// <summary>
        /// Held and used the same way as the veranda pointer, only with the sloped facade type.
        /// </summary>
        unsafe H_SloppedFacadeModel* _nativeSloppedFacadeModel;

        internal unsafe SloppedFacadeModel(H_SloppedFacadeModel* nativeSloppedFacadeModel)
            : base(ShapeType.SloppedFacade)
        {
            _nativeSloppedFacadeModel = nativeSloppedFacadeModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeSloppedFacadeModel;
        }

        public unsafe int Mullions
        {
            set
            {
                Module1.oiy(_nativeSloppedFacadeModel, value);
            }
        }

        public unsafe int Rafters
        {
            set
            {
                Module1.oix(_nativeSloppedFacadeModel, value);
            }
        }

        public unsafe int Transoms
        {
            set
            {
                Module1.oiw(_nativeSloppedFacadeModel, value);
            }
        }

        public unsafe int TransomsTop
        {
            set
            {
                Module1.oiv(_nativeSloppedFacadeModel, value);
            }
        }
    }
}
