/*
 * Exposes a native beam load, held as a raw pointer, through managed properties that forward each
 * get and set to a matching Module1 function. FandX reads the native data in two passes and pairs
 * the results by index. Its setter calls two functions and then adds each pair. Dispose calls
 * FreeNativeLoad only when disposing is true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class StaticBeamLoad : IDisposable
    {
        /// <summary>
        /// Every accessor below passes this pointer, and ToNative returns the pointer itself rather
        /// than a copy of the load.
        /// </summary>
        private unsafe H_BeamLoad* _nativeLoad;

        /// <summary>
        /// get native pointer
        /// </summary>
        public unsafe H_BeamLoad* ToNative()
        {
            return _nativeLoad;
        }

        public unsafe int SegmentId
        {
            get { return ModelWrapper.Module1.nxv(this._nativeLoad); }
            set { ModelWrapper.Module1.nxy(this._nativeLoad, value); }
        }

        /// <summary>
        /// Mutable holder for one force and the position it acts at; FandX builds and consumes
        /// these.
        /// </summary>
        public class F_And_X_Pair
        {
            public double Force;
            public double Position;
            public F_And_X_Pair(double f, double x)
            {
                this.Force = f;
                this.Position = x;
            }
        };

        public unsafe List<F_And_X_Pair> FandX
        {
            get
            {
                List<double> xList = new List<double>();
                List<F_And_X_Pair> fxList = new List<F_And_X_Pair>();

                double* x;
                // Runs before each of the two passes; each loop reads pointers until one is null
                // and dereferences each value immediately.
                ModelWrapper.Module1.nxu(this._nativeLoad);
                while ((x = ModelWrapper.Module1.nxt(this._nativeLoad)) != null)
                {
                    xList.Add(*x);
                }
                int count = 0;
                ModelWrapper.Module1.nxu(this._nativeLoad);
                double* f;
                // Forces are paired with positions by index: positions 0.0, 2.5 and forces 10, 20
                // give (10, 0.0) and (20, 2.5). A force with no matching position makes
                // xList[count] throw ArgumentOutOfRangeException.
                while ((f = ModelWrapper.Module1.nxs(this._nativeLoad)) != null)
                {
                    fxList.Add(new F_And_X_Pair(*f, xList[count]));
                    count++;
                }
                return fxList;
            }
            set
            {
                // Both calls run before any pair is added, so a null value throws in the foreach
                // only after they have run.
                ModelWrapper.Module1.nxr(this._nativeLoad);
                ModelWrapper.Module1.nxq(this._nativeLoad);

                foreach (F_And_X_Pair pair in value) 
                {
                    ModelWrapper.Module1.nxp(this._nativeLoad, pair.Force, pair.Position);
                }
            }
        }

        public unsafe bool IsVertical
        {
            // U1 marshals the bool as a single byte across the native boundary.
            [return: MarshalAs(UnmanagedType.U1)] get { return ModelWrapper.Module1.nxo(this._nativeLoad);  }
            [param: MarshalAs(UnmanagedType.U1)] set { ModelWrapper.Module1.nxn(this._nativeLoad, value);  }
        }

        public unsafe bool IsPlain
        {
            [return: MarshalAs(UnmanagedType.U1)] get { return ModelWrapper.Module1.nxm(this._nativeLoad); }
            [param: MarshalAs(UnmanagedType.U1)] set { ModelWrapper.Module1.nxl(this._nativeLoad, value); }
        }

        public unsafe double StartLoad
        {
            get { return ModelWrapper.Module1.nxk(this._nativeLoad); }
            set { ModelWrapper.Module1.nxj(this._nativeLoad, value); }
        }

        public unsafe double EndLoad
        {
            get { return ModelWrapper.Module1.nxi(this._nativeLoad); }
            set { ModelWrapper.Module1.nxh(this._nativeLoad, value); }
        }

        public unsafe double StartX
        {
            get { return ModelWrapper.Module1.nxg(this._nativeLoad); }
            set { ModelWrapper.Module1.nxf(this._nativeLoad, value); }
        }

        public unsafe double EndX
        {
            get { return ModelWrapper.Module1.nxe(this._nativeLoad); }
            set { ModelWrapper.Module1.nxd(this._nativeLoad, value); }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // FreeNativeLoad runs only on the disposing path; a false argument does nothing.
            if (disposing)
            {
                this.FreeNativeLoad();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Runs after Dispose(true), so the GC skips finalizing this object.
            System.GC.SuppressFinalize(this);
        }
    }
}
