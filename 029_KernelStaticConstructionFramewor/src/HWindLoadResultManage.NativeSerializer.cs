using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    public partial class HWindLoadResultManage
    {
        /// <summary>
        /// Reads the wind-load results (or settings) text of the wind-load control.
        /// </summary>
        public unsafe HWindLoadResultManage(string windLoadResults)
        {
            _HWindLoadResultSerializer = WindLoad.H_WindLoadResultSerializer.New(windLoadResults);
            _staticMode = false;
            Initialize();
        }

        /// <summary>
        /// Static mode: the loads are worked out for the construction's sizes and zones.
        /// </summary>
        public unsafe HWindLoadResultManage(string windLoadResults, StaticWindLoadData staticWindLoadData)
            : this(windLoadResults)
        {
            _staticMode = true;
            _StaticWindLoadData = staticWindLoadData;
            NativeWindLoadBuffer* buffer = NativeHeap.New<NativeWindLoadBuffer>();
            buffer->Shape = staticWindLoadData.shape;
            buffer->Length = staticWindLoadData.length;
            buffer->Height1 = staticWindLoadData.height1;
            buffer->Height2 = staticWindLoadData.height2;
            buffer->Depth1 = staticWindLoadData.depth1;
            buffer->Depth2 = staticWindLoadData.depth2;
            buffer->ZoneWind = staticWindLoadData.zoneWind;
            buffer->ZoneSnow = staticWindLoadData.zoneSnow;
            _WindLoadData = buffer;
        }

        /// <summary>The building's width in metres, as the settings give it.</summary>
        public unsafe double GetWidthBuilding()
        {
            return _HWindLoadResultSerializer->Width;
        }

        /// <summary>The building's height in metres, as the settings give it.</summary>
        public unsafe double GetHeightBuilding()
        {
            return _HWindLoadResultSerializer->Height;
        }

        /// <summary>
        /// The wind load from each side of the construction and the snow loads on its roof.
        /// </summary>
        private unsafe void Calculate()
        {
            _windLoads = new List<double>(GetH_WindLoad(directionOriented: true));
            _snowLoads = _HWindLoadResultSerializer->GetSnowLoads();
            _calculated = true;
        }

        private unsafe double GetManualSnowLoad()
        {
            return _HWindLoadResultSerializer->GetManualSnowLoad();
        }

        private unsafe List<LoadAndCpeCpiValues> GetHZoneLoadResults(WindLoad.E_ELEVATION_NAME elevation)
        {
            List<LoadAndCpeCpiValues> results = new List<LoadAndCpeCpiValues>();
            foreach (double[] zone in _HWindLoadResultSerializer->GetZoneResults(elevation))
            {
                results.Add(new LoadAndCpeCpiValues(zone[0], zone[1], zone[2]));
            }
            return results;
        }

        private unsafe void ReleaseNativeResources()
        {
            if (_HWindLoadResultSerializer != null)
            {
                WindLoad.H_WindLoadResultSerializer.Delete(_HWindLoadResultSerializer);
                _HWindLoadResultSerializer = null;
            }
            if (_WindLoadData != null)
            {
                NativeHeap.Free(_WindLoadData);
                _WindLoadData = null;
            }
            if (_windAndSnowResults != null)
            {
                Marshal.FreeHGlobal((System.IntPtr)_windAndSnowResults);
                _windAndSnowResults = null;
            }
        }
    }
}
