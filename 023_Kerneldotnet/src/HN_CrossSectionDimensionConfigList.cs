/*
 * Wraps a native list of cross-section dimension configurations that also carries list-wide view
 * flags. Flag getters call dedicated NativeKernel getters while setters write through the flag
 * addresses, so reading and writing go through different native entry points.
 * GetDimensionConfiguration casts its integer index to E_DimensionType and wraps whatever native
 * entry comes back.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public class HN_CrossSectionDimensionConfigList : NativeListBase, IDisposable
    {
        public unsafe HN_CrossSectionDimensionConfigList(H_CrossSectionDimensionConfigList* t) : base(t)
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                this.ReleaseOnFinalize();
                return;
            }
            // Detaches the pointer only; the native list itself is left alone.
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
                return NativeKernel.CrossSectionDimensionConfigList_GetViewInside(this.pointer) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagValue = value ? 1 : 0;
                NativeKernel.Flag_Set(NativeKernel.CrossSectionDimensionConfigList_ViewInside(this.pointer), flagValue);
            }
        }

        public unsafe bool ViewOutside
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return NativeKernel.CrossSectionDimensionConfigList_GetViewOutside(this.pointer) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                int flagValue = value ? 1 : 0;
                NativeKernel.Flag_Set(NativeKernel.CrossSectionDimensionConfigList_ViewOutside(this.pointer), flagValue);
            }
        }

        public unsafe HN_CrossSectionDimensionConfig GetDimensionConfiguration(int i)
        {
            // Each call builds a fresh wrapper over the same native entry, so two calls with the
            // same i return distinct objects sharing one pointer, and disposing one leaves the
            // other usable.
            H_CrossSectionDimensionConfig* ptr = NativeKernel.CrossSectionDimensionConfigList_Get(this.pointer, (E_DimensionType)i);
            // A null native result yields null rather than a wrapper around a null pointer.
            if (ptr == null)
            {
                return null;
            }
            return new HN_CrossSectionDimensionConfig(ptr);
        }
    }
}
