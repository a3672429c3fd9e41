namespace Kernel.dotnet.wrapper
{
    public unsafe partial class SurfaceFinish
    {
        /// <summary>
        /// The finish's database id as text, e.g. "SYS/Untreated".
        /// </summary>
        public string ID
        {
            get
            {
                return new string(Module1.SurfaceFinish_Id(pointer));
            }
        }

        /// <summary>
        /// True when the finish has different external and internal colours.
        /// </summary>
        public bool IsDualColor
        {
            get
            {
                return Module1.SurfaceFinish_IsDualColor(pointer);
            }
        }

        /// <summary>
        /// Releases the sides built for a dual-colour finish; a single-colour finish is its own
        /// sides.
        /// </summary>
        public void Release()
        {
            if (_external != null && _external != this)
            {
                _external.Release();
            }
            if (_internal != null && _internal != this)
            {
                _internal.Release();
            }
            _external = null;
            _internal = null;
        }

        /// <summary>
        /// The finish of the id from the kernel's permanent data, with its sides swapped when asked,
        /// and marked as having only one surface when asked; null when there is no such finish.
        /// </summary>
        public static SurfaceFinish RetrieveSurfaceFinish(NativeDbId* surfaceFinishId, bool switchInternalExternal, bool isOnlyOneSurface)
        {
            HM_SurfaceFinish* finish = Module1.SurfaceFinish_Get(surfaceFinishId);
            if (finish == null)
            {
                return null;
            }
            SurfaceFinish surfaceFinish = new SurfaceFinish(finish);
            surfaceFinish._switchInternalExternal = switchInternalExternal;
            surfaceFinish._isOnlyOneSurface = isOnlyOneSurface;
            return surfaceFinish;
        }
    }
}
