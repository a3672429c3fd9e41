/*
 * Exposes the fields of a native dimensioning configuration as managed properties. Each numeric
 * getter and setter goes through a native accessor that returns a pointer into the configuration,
 * so reads and writes act directly on native memory and no managed copy is kept. Boolean flags are
 * stored natively as integers and converted at the boundary. Three cross-section configuration
 * lists are wrapped lazily from the base pointer and cached. Disposal in either mode ends up
 * clearing the base pointer.
 */
namespace Kernel.dotnet
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Security;

    using Kernel.dotnet;

    public unsafe partial class HN_DimensionConfiguration : DimensioningConfigBase, IDisposable
    {
        /// <summary>
        /// State of Dimension Configuration
        /// </summary>
        private H_DimensioningConfig* _configuration;

        /// <summary>
        /// CrossSectionDimensionConfigs for Framework
        /// </summary>
        private HN_CrossSectionDimensionConfigList _crossSectionDimConfigForFramework;

        /// <summary>
        /// CrossSectionDimensionConfigs for Infill1
        /// </summary>
        private HN_CrossSectionDimensionConfigList _crossSectionDimConfigForInfill1;

        /// <summary>
        /// CrossSectionDimensionConfigs for Infill2
        /// </summary>
        private HN_CrossSectionDimensionConfigList _crossSectionDimConfigForInfill2;

        /// <summary>
        /// On the finalizer path this calls the public Dispose, which runs Dispose(true) and so
        /// clears the pointer. That means both paths end in ClearPointer, followed by
        /// SuppressFinalize.
        /// </summary>
        private void DisposeOnFinalize()
        {
            this.Dispose();
        }
        /// <summary>
        /// Clearing the base pointer only drops this wrapper's reference; nothing here frees native
        /// memory.
        /// </summary>
        private void ClearPointer()
        {
            this.pointer = null;
        }

        /// <summary>
        /// 外部寸法線のしきい値
        /// </summary>
        public double DistanceDimensionLineOutside
        {
            get
            {
                // Dereferences the returned pointer, so the value is read live from the native
                // configuration at each access.
                return *Module1.fyn(_configuration);
            }
            // Writing through the same pointer changes the native configuration in place, so other
            // holders of that configuration see the new value.
            set
            {
                *Module1.fyn(_configuration) = value;
            }
        }

        /// <summary>
        /// 内部寸法線のしきい値
        /// </summary>
        public double DistanceDimensionLineInside
        {
            get
            {
                return *Module1.fym(_configuration);
            }
            set
            {
                *Module1.fym(_configuration) = value;
            }
        }

        /// <summary>
        /// 寸法線同士の間隔
        /// </summary>
        public double DistanceDimensionLines
        {
            get
            {
                return *Module1.fyl(_configuration);
            }
            set
            {
                *Module1.fyl(_configuration) = value;
            }
        }

        /// <summary>
        /// 標柱-ミリオン間のしきい値
        /// </summary>
        public double Distance1Standard
        {
            get
            {
                return *Module1.fyk(_configuration);
            }
            set
            {
                *Module1.fyk(_configuration) = value;
            }
        }

        /// <summary>
        /// 連窓（カドミリオン）間のしきい値
        /// </summary>
        public double Distance2CornerMulion
        {
            get
            {
                return *Module1.fyj(_configuration);
            }
            set
            {
                *Module1.fyj(_configuration) = value;
            }
        }

        public double Distance4bDrawing
        {
            get
            {
                return *Module1.fyi(_configuration);
            }
            set
            {
                *Module1.fyi(_configuration) = value;
            }
        }
        public double Distance4wWorld
        {
            get
            {
                return *Module1.fyh(_configuration);
            }
            set
            {
                *Module1.fyh(_configuration) = value;
            }
        }

        /// <summary>
        /// 左横矩線の表示
        /// </summary>
        public bool WithSideDimensionLeft
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any non-zero stored integer reads as true, so a stored 2 also yields true.
                return (Module1.fxq(Module1.fyg(_configuration)) != 0);
            }
            // U1 marshals the bool as a single byte. The setter always stores exactly 1 or 0, so
            // writing true and reading back returns true.
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fxp(Module1.fyg(_configuration), value ? 1 : 0);
            }
        }

        /// <summary>
        /// 右横矩線の表示
        /// </summary>
        public bool WithSideDimensionRight
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Module1.fxq(Module1.fyf(_configuration)) != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fxp(Module1.fyf(_configuration), value ? 1 : 0);
            }
        }

        /// <summary>
        /// 接合部寸法線の一括ON・OFF
        /// </summary>
        public bool WithGlassDimension
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Module1.fxq(Module1.fye(_configuration)) != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fxp(Module1.fye(_configuration), value ? 1 : 0);
            }
        }

        /// <summary>
        /// 図面背景の表示
        /// </summary>
        public bool WithBackground
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (Module1.fxq(Module1.fyd(_configuration)) != 0);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fxp(Module1.fyd(_configuration), value ? 1 : 0);
            }
        }

        /// <summary>
        /// returns CrossSectionDimensionConfig for framework setting
        /// </summary>
        /// <returns></returns>
        public HN_CrossSectionDimensionConfigList CrossSectionDimConfigForFramework()
        {
            // Built on the first call and cached, so later calls return the same wrapper without
            // calling the native accessor again, even if the base pointer changes later.
            if (_crossSectionDimConfigForFramework == null)
            {
                _crossSectionDimConfigForFramework = new HN_CrossSectionDimensionConfigList(Module1.fxy(pointer));
            }
            return _crossSectionDimConfigForFramework;
        }

        /// <summary>
        /// returns CrossSectionDimensionConfig for infill1 setting
        /// </summary>
        /// <returns></returns>
        public HN_CrossSectionDimensionConfigList CrossSectionDimConfigForInfill1()
        {
            // Same lazy cache as the framework list, but built from the infill1 accessor.
            if (_crossSectionDimConfigForInfill1 == null)
            {
                _crossSectionDimConfigForInfill1 = new HN_CrossSectionDimensionConfigList(Module1.fxz(pointer));
            }
            return _crossSectionDimConfigForInfill1;
        }

        /// <summary>
        /// returns CrossSectionDimensionConfig for infill2 setting
        /// </summary>
        /// <returns></returns>
        public HN_CrossSectionDimensionConfigList CrossSectionDimConfigForInfill2()
        {
            // Same lazy cache, built from the infill2 accessor.
            if (_crossSectionDimConfigForInfill2 == null)
            {
                _crossSectionDimConfigForInfill2 = new HN_CrossSectionDimensionConfigList(Module1.fya(pointer));
            }
            return _crossSectionDimConfigForInfill2;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true comes from the public Dispose. false is the finalizer route, which re-enters
            // Dispose() and so also reaches ClearPointer.
            if (disposing)
            {
                // C++ Destructor
                this.ClearPointer();
            }
            else
            {
                // C++ Finalizer
                this.DisposeOnFinalize();
            }
        }

        /// <summary>
        /// Calls Dispose(true) first, so the pointer is cleared before finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
