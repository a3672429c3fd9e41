/*
 * Wraps a native cross-section dimension configuration pointer held by NativeObjectBase and
 * exposes its fields as properties. Each accessor asks NativeKernel for the address of the field
 * inside the native object on every call and reads or writes through that address, so no value is
 * cached on the managed side. Boolean flags are stored as 0 or 1 through Flag_Get and Flag_Set,
 * and any nonzero native value reads as true.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class HN_CrossSectionDimensionConfig : NativeObjectBase, IDisposable
    {
        public unsafe HN_CrossSectionDimensionConfig(H_CrossSectionDimensionConfig* t) : base(t)
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On the finalizer path (disposing false) this calls the public Dispose, which runs
            // Dispose(true) and so also just clears the pointer.
            if (!disposing)
            {
                this.ReleaseOnFinalize();
                return;
            }
            // Disposing only detaches the pointer and frees nothing native here, so any property
            // access afterwards passes a null pointer to NativeKernel.
            this.pointer = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseOnFinalize()
        {
            ((IDisposable)this).Dispose();
        }

        public unsafe bool ViewInside
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return NativeKernel.Flag_Get(NativeKernel.CrossSectionDimensionConfig_ViewInside(this.pointer)) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagValue = value ? 1 : 0;
                NativeKernel.Flag_Set(NativeKernel.CrossSectionDimensionConfig_ViewInside(this.pointer), flagValue);
            }
        }

        public unsafe bool ViewOutside
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return NativeKernel.Flag_Get(NativeKernel.CrossSectionDimensionConfig_ViewOutside(this.pointer)) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagValue = value ? 1 : 0;
                NativeKernel.Flag_Set(NativeKernel.CrossSectionDimensionConfig_ViewOutside(this.pointer), flagValue);
            }
        }

        public unsafe short Rank
        {
            get
            {
                return *NativeKernel.CrossSectionDimensionConfig_Rank(this.pointer);
            }
            set
            {
                *NativeKernel.CrossSectionDimensionConfig_Rank(this.pointer) = value;
            }
        }

        public unsafe string Prefix
        {
            get
            {
                // Copies the native C string into a new managed string.
                return new string(NativeKernel.String_CStr(NativeKernel.CrossSectionDimensionConfig_Prefix(this.pointer)));
            }
            set
            {
                // Pinning the string gives the native assign a stable pointer to its UTF-16
                // characters for the duration of the call; a null value pins to a null pointer.
                fixed (char* text = value)
                {
                    Module1.StdString_Assign(NativeKernel.CrossSectionDimensionConfig_Prefix(this.pointer), text);
                }
            }
        }

        public unsafe double Distance
        {
            get
            {
                return *NativeKernel.CrossSectionDimensionConfig_Distance(this.pointer);
            }
            set
            {
                *NativeKernel.CrossSectionDimensionConfig_Distance(this.pointer) = value;
            }
        }
    }
}
