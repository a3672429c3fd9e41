/*
 * Wraps native beam-load, glass-configuration and material records as read-only managed objects.
 * Each property getter passes the wrapped pointer to a Module1 function and returns or converts
 * the result. BeamLoad's F and X are different: on first read they walk a native sequence into a
 * managed list and keep that list. The msclr.interop types handle disposal. marshal_context
 * disposes a list of owned helpers together, and UnicodeStringHandle and NativeBuffer release the
 * unmanaged memory they hold when disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Kernel.dotnet.wrapper;

namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// SegmentID and the scalar and flag getters call Module1 on every read. F and X copy their
    /// sequences once and return the stored copy afterwards.
    /// </summary>
    [ContextClass(TranslateID = 24, DefaultLabel = "Beam Load")]
    public class BeamLoad : BeamLoadHandle
    {
        public unsafe BeamLoad(H_BeamLoad* t) : base(t)
        {
        }

        /// <summary>
        /// Cache for F. Null means the values have not been fetched yet; an empty list means they
        /// were fetched and there were none, so an empty result is not queried again.
        /// </summary>
        private List<double> _f;

        /// <summary>
        /// Cache for X, filled from Module1.sta in the same way that _f is filled from stb.
        /// </summary>
        private List<double> _x;

        [ContextProperty(TranslateID = 25, DefaultLabel = "Segment ID")]
        public unsafe int SegmentID
        {
            get
            {
                // Not cached, so each read reflects the native value at that moment.
                return Module1.stf(pointer);
            }
        }

        [ContextProperty(TranslateID = 27, DefaultLabel = "F")]
        public unsafe List<double> F
        {
            get
            {
                // Lazy fill: only the first read reaches native code.
                if (_f == null)
                {
                    _f = new List<double>();
                    // Module1.stc is called before walking stb. X makes the same call before
                    // walking sta, so each walk starts right after its own stc call.
                    Module1.stc(pointer);
                    double* pointer2;
                    // The loop ends at the first null pointer from stb. Each non-null pointer is
                    // dereferenced at once, so the list holds copies of the doubles. For example,
                    // three non-null pointers followed by null give a three-item list.
                    if ((pointer2 = Module1.stb(pointer)) != null)
                    {
                        do
                        {
                            _f.Add(*pointer2);
                        }
                        while ((pointer2 = Module1.stb(pointer)) != null);
                    }
                }
                // Later reads return this same list instance, so any caller that modifies it
                // changes what every later reader sees.
                return _f;
            }
        }

        [ContextProperty(TranslateID = 28, DefaultLabel = "X")]
        public unsafe List<double> X
        {
            get
            {
                if (_x == null)
                {
                    _x = new List<double>();
                    // Same preparatory stc call as in F, before walking sta.
                    Module1.stc(pointer);
                    double* pointer2;
                    // Collects doubles from successive sta pointers until one is null, copying
                    // each value as it goes.
                    if ((pointer2 = Module1.sta(pointer)) != null)
                    {
                        do
                        {
                            _x.Add(*pointer2);
                        }
                        while ((pointer2 = Module1.sta(pointer)) != null);
                    }
                }
                return _x;
            }
        }

        [ContextProperty(TranslateID = 29, DefaultLabel = "Is Vertical")]
        public unsafe bool IsVertical
        {
            // The bool return is marshalled as a single byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.ssz(pointer);
            }
        }

        [ContextProperty(TranslateID = 30, DefaultLabel = "Is Plain")]
        public unsafe bool IsPlain
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.ssy(pointer);
            }
        }

        [ContextProperty(TranslateID = 31, DefaultLabel = "Pl1")]
        public unsafe double Pl1
        {
            get
            {
                return Module1.ssx(pointer);
            }
        }

        [ContextProperty(TranslateID = 32, DefaultLabel = "Pl2")]
        public unsafe double Pl2
        {
            get
            {
                return Module1.ssw(pointer);
            }
        }

        [ContextProperty(TranslateID = 33, DefaultLabel = "X1")]
        public unsafe double X1
        {
            get
            {
                return Module1.ssv(pointer);
            }
        }

        [ContextProperty(TranslateID = 34, DefaultLabel = "X2")]
        public unsafe double X2
        {
            get
            {
                return Module1.ssu(pointer);
            }
        }
    }
    /// <summary>
    /// Pure pass-through wrapper with no cached state. Every flag and number is read through its
    /// own Module1 function each time the property is accessed.
    /// </summary>
    [ContextClass(TranslateID = 876, DefaultLabel = "Glass Config")]
    public class GlassConfiguration : GlassConfigurationHandle
    {
        public unsafe GlassConfiguration(H_GlassConfiguration* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 878, DefaultLabel = "Is user defined?")]
        public unsafe bool IsUserDefined
        {
            // As in BeamLoad, the flag getters' bool returns are marshalled as one byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.suc(pointer);
            }
        }

        [ContextProperty(TranslateID = 879, DefaultLabel = "Consider climate load?")]
        public unsafe bool ConsiderClimateLoad
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.sub(pointer);
            }
        }

        [ContextProperty(TranslateID = 880, DefaultLabel = "Is unheat building?")]
        public unsafe bool IsUnheatBuilding
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.sua(pointer);
            }
        }

        [ContextProperty(TranslateID = 881, DefaultLabel = "Is interior solar (ventilated)?")]
        public unsafe bool IsInteriorSolarVentilated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.stz(pointer);
            }
        }

        [ContextProperty(TranslateID = 882, DefaultLabel = "Is interior solar (not ventilated)?")]
        public unsafe bool IsInteriorSolarNotVentilated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.sty(pointer);
            }
        }

        [ContextProperty(TranslateID = 883, DefaultLabel = "is thermail insulation?")]
        public unsafe bool IsThermailInsulation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.stx(pointer);
            }
        }

        [ContextProperty(TranslateID = 884, DefaultLabel = "Is absorbtion 30-50%?")]
        public unsafe bool IsAbsorbtion30_50
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.stw(pointer);
            }
        }

        [ContextProperty(TranslateID = 885, DefaultLabel = "Is absorbtion >50%?")]
        public unsafe bool IsAbsorbtion50
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.stv(pointer);
            }
        }

        [ContextProperty(TranslateID = 886, DefaultLabel = "Consider laminated foild?")]
        public unsafe bool ConsiderLaminatedFoil
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.stu(pointer);
            }
        }

        [ContextProperty(TranslateID = 888, DefaultLabel = "Altitude difference (summer) (m)")]
        public unsafe double AltitudeDifferenceSummer
        {
            get
            {
                return Module1.stt(pointer);
            }
        }

        [ContextProperty(TranslateID = 889, DefaultLabel = "Altitude difference (winter) (m)")]
        public unsafe double AltitudeDifferenceWinter
        {
            get
            {
                return Module1.sts(pointer);
            }
        }

        [ContextProperty(TranslateID = 890, DefaultLabel = "Delta T (summer) (K)")]
        public unsafe double DeltaTSummer
        {
            get
            {
                return Module1.str(pointer);
            }
        }

        [ContextProperty(TranslateID = 891, DefaultLabel = "Delta T (winter) (K)")]
        public unsafe double DeltaTWinter
        {
            get
            {
                return Module1.stq(pointer);
            }
        }

        [ContextProperty(TranslateID = 892, DefaultLabel = "External pressure (summer) (hPa)")]
        public unsafe double ExternalPressureSummer
        {
            get
            {
                return Module1.stp(pointer);
            }
        }

        [ContextProperty(TranslateID = 893, DefaultLabel = "External pressure (winter) (hPa)")]
        public unsafe double ExternalPressureWinter
        {
            get
            {
                return Module1.sto(pointer);
            }
        }

        [ContextProperty(TranslateID = 894, DefaultLabel = "Internal pressure (summer) (hPa)")]
        public unsafe double InternalPressureSummer
        {
            get
            {
                return Module1.stn(pointer);
            }
        }

        [ContextProperty(TranslateID = 895, DefaultLabel = "Internal pressure (winter) (hPa)")]
        public unsafe double InternalPressureWinter
        {
            get
            {
                return Module1.stm(pointer);
            }
        }

        [ContextProperty(TranslateID = 896, DefaultLabel = "Admissible deflection (asbolute) (m)")]
        public unsafe double AdmissibleDeflectionAbsolute
        {
            get
            {
                return Module1.stl(pointer);
            }
        }

        [ContextProperty(TranslateID = 897, DefaultLabel = "Admissible deflection (relative) (L/x)")]
        public unsafe double AdmissibleDeflectionRelative
        {
            get
            {
                return Module1.stk(pointer);
            }
        }
    }
    /// <summary>
    /// Reads are not cached. Both shown properties query Module1 with the wrapped pointer on each
    /// access.
    /// </summary>
    [ContextClass(TranslateID = 479, DefaultLabel = "Material")]
    public class Material : MaterialItemHandle
    {
        public unsafe Material(H_MaterialItem* t) : base(t)
        {
        }

        private string _description;

        [ContextProperty(TranslateID = 419, DefaultLabel = "Weight (kg)")]
        public unsafe double Weight
        {
            get
            {
                // Module1.tcx returns a pointer, which is dereferenced here. The property yields
                // the double's value at read time, not a live reference to it.
                return *Module1.tcx(pointer);
            }
        }

        [ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public unsafe MaterialType Type
        {
            get
            {
                // An enum cast does no range check, so a number that matches no named MaterialType
                // member passes through unchanged.
                return (MaterialType)Module1.tcw(pointer);
            }
        }
    }
}
namespace msclr.interop
{
    /// <summary>
    /// _Needs_Context is static, so a single flag is shared by every subclass and instance rather
    /// than held per object.
    /// </summary>
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }
    /// <summary>
    /// Disposes the helpers placed in _clean_up_list together when the context itself is disposed.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        public class ContextScope
        {
        }
        /// <summary>
        /// Readonly applies only to the field; entries can still be added and removed.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        /// <summary>
        /// Walks the list front to back. Entries that implement IDisposable are disposed, and other
        /// objects are skipped. Entries are not removed from the list. If a Dispose call changes
        /// the list mid-walk, the enumerator throws on the next MoveNext.
        /// </summary>
        private void CleanUp()
        {
            IDisposable disposable;
            LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    disposable = (enumerator.Current as IDisposable);
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                while (enumerator.MoveNext());
            }
        }

        /// <summary>
        /// Only the true path runs CleanUp; with false, nothing is released.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Tells the GC not to run a finalizer for this object once it has been disposed
            // explicitly.
            GC.SuppressFinalize(this);
        }
    }

    internal class NativeBuffer : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void FreeBuffer()
        {
            Module1.sjb(_ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches pass _ptr to Module1.sjb, the else branch by way of FreeBuffer.
            // Disposing and non-disposing calls therefore have the same effect.
            if (disposing)
            {
                Module1.sjb(_ptr);
            }
            else
            {
                FreeBuffer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    internal class UnicodeStringHandle : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// Copies _from_object into unmanaged memory as a zero-terminated UTF-16 string and writes
        /// the address into the caller's char* slot. The caller's pointer stays valid only until
        /// this handle frees that memory. A null string gives IntPtr.Zero, so the slot receives
        /// null.
        /// </summary>
        public unsafe UnicodeStringHandle(char** _to_object, string _from_object)
        {
            IntPtr nativeString = Marshal.StringToHGlobalUni(_from_object);
            this._ip = nativeString;
            *_to_object = (char*)this._ip.ToPointer();
        }

        private void FreeString()
        {
            // The zero check covers the null-string case, where no memory was allocated.
            if (this._ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this._ip);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call FreeString, so the memory is released whether or not disposing is
            // true.
            if (disposing)
            {
                FreeString();
            }
            else
            {
                FreeString();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
