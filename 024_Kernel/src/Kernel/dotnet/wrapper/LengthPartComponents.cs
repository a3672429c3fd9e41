/*
 * Reports on the first native component, index 0, of a length-part-components object. The
 * straight-line test, the length and the left flag read it through tcf or tby on every access.
 * Radius and Height instead return managed fields rather than querying native code.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 449, DefaultLabel = "Length Part Component")]
    public partial class LengthPartComponents : LengthPartComponentsBase
    {
        public unsafe LengthPartComponents(H_LengthPartComponents* t) : base(t)
        {
        }


        private double _radius;

        private double _height;

        [ContextProperty(TranslateID = 450, DefaultLabel = "Is Straight line?")]
        public unsafe bool IsStraightLine {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                // A tbz result of 0 means straight; any nonzero value, including a negative one,
                // reports false.
                return tbz(tcf(pointer, 0)) == 0;
            }
        }

        [ContextProperty(TranslateID = 451, DefaultLabel = "Length")]
        public unsafe double Length {
            get {

                return tby(pointer , 0);
            }
        }

        [ContextProperty(TranslateID = 452, DefaultLabel = "Radius")]
        public double Radius {
            get {

                return _radius;
            }
        }

        [ContextProperty(TranslateID = 112, DefaultLabel = "Height")]
        public double Height {
            get {

                return _height;
            }
        }

        [ContextProperty(TranslateID = 459, DefaultLabel = "Is Left?")]
        public unsafe bool IsLeft {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                // Only a strictly positive aclg result counts as left; 0 or a negative result
                // reports false.
                return aclg(tbw(tcf(pointer , 0) )) > 0;
            }
        }
    }
}
