/*
 * Presents a native treatment-information record. Mode and Offset dereference native pointers on
 * each read, and Name converts native text. IsEnabled is a managed flag set through SetEnabled,
 * not read from the native object.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 810, DefaultLabel = "Treatment Information")]
    public partial class TreatmentInformation : TreatmentInformationBase
    {
        public unsafe TreatmentInformation(H_TreatmentInformation* t) : base(t)
        {
        }


        private bool _isEnabled;

        [ContextProperty(TranslateID = 811, DefaultLabel = "Mode")]
        public unsafe TreatmentMode Mode {
            get {

                // tzc must return a readable address. The value is read out on every access, so
                // later native changes show up.
                return *tzc(pointer);
            }
        }

        [ContextProperty(TranslateID = 52, DefaultLabel = "Name")]
        public unsafe string Name {
            get {

                return new string(sku(tzb(pointer)));
            }
        }

        [ContextProperty(TranslateID = 812, DefaultLabel = "Is Enabled?")]
        public bool IsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                return _isEnabled;
            }
        }

        [ContextProperty(TranslateID = 813, DefaultLabel = "Offset")]
        public unsafe double Offset {
            get {

                return *(tzd(pointer));
            }
        }

        public void SetEnabled([MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            // Stores the flag in this wrapper only. A new wrapper over the same native object
            // starts at false.
            this._isEnabled = enabled;
        }
    }
}
