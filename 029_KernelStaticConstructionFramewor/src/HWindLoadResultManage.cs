/*
 * Wraps a native wind-load result serializer and gives managed callers the highest wind and snow
 * loads and per-direction load arrays. In static, non-manual mode the public getters run Calculate
 * once and then read the cached _windLoads and _snowLoads lists. In every other case wind comes
 * from GetH_WindLoad, which reduces the serializer's data to worst values and writes the first of
 * them into the native _windAndSnowResults block. Initialize reads the manual flag from the
 * serializer, allocates that block and translates the direction labels, so it has to run before
 * any getter that touches them. Dispose(true) hands cleanup to ReleaseNativeResources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Kernel.StaticConstruction;
using Presentation.Winforms.Translation;
using RenviRen.Structure;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    public partial class HWindLoadResultManage : IDisposable
    {
        /// <summary>
        /// Holds one load with its Cpe and Cpi values. It is a mutable class, so GetMinMax can
        /// overwrite the Load of its seed objects and then swap in references to list entries.
        /// </summary>
        private class LoadAndCpeCpiValues
        {
            public double Load;
            public double Cpe;

            public double Cpi;
            public LoadAndCpeCpiValues(double load, double cpe, double cpi)
            {
                Load = load;
                Cpe = cpe;
                Cpi = cpi;
            }
        }
        /// <summary>
        /// The bool conversion of this serializer gives the manual flag; Size, PanNumber and its
        /// indexer give the stored entries.
        /// </summary>
        private unsafe WindLoad.H_WindLoadResultSerializer* _HWindLoadResultSerializer;
        private StaticWindLoadData _StaticWindLoadData;
        private unsafe NativeWindLoadBuffer* _WindLoadData;
        private bool _staticMode;
        /// <summary>
        /// Set once Calculate has run, so the cached lists are filled only once; Initialize clears
        /// it.
        /// </summary>
        private bool _calculated;
        /// <summary>
        /// A copy of the serializer's manual flag, taken in Initialize.
        /// </summary>
        private bool _manual;
        private List<double> _windLoads;
        private List<double> _snowLoads;
        /// <summary>
        /// Unmanaged block allocated in Initialize; GetH_WindLoad overwrites its wind, cpe_cpi and
        /// snow fields.
        /// </summary>
        private unsafe HWindAndSnowResults* _windAndSnowResults;
        /// <summary>
        /// These start as placeholder keys and are replaced by Translate.
        /// </summary>
        private string _trLeft;
        private string _trRight;
        private string _trFront;
        private string _trBack;
        /// <summary>
        /// Starts from 0.0, so an empty list or only negative loads return 0. For example, the -1
        /// sentinel from GetH_WindLoad gives 0.
        /// </summary>
        public double GetHighestWindLoad()
        {
            double highestWindLoad = 0.0;
            if (_staticMode && !_manual)
            {
                if (!_calculated)
                {
                    Calculate();
                }
                foreach (double windLoad in _windLoads)
                {
                    if (windLoad > highestWindLoad)
                    {
                        highestWindLoad = windLoad;
                    }
                }
                return highestWindLoad;
            }
            // Non-static or manual mode. This call also updates the native results block as a side
            // effect.
            foreach (double windLoad in GetH_WindLoad(directionOriented: false))
            {
                if (windLoad > highestWindLoad)
                {
                    highestWindLoad = windLoad;
                }
            }
            return highestWindLoad;
        }

        /// <summary>
        /// Uses the same lazy Calculate path as the wind getter; manual or non-static mode falls
        /// back to GetManualSnowLoad.
        /// </summary>
        public double GetHighestSnowLoad()
        {
            if (_staticMode && !_manual)
            {
                if (!_calculated)
                {
                    Calculate();
                }
                double highestSnowLoad = 0.0;
                foreach (double snowLoad in _snowLoads)
                {
                    if (snowLoad > highestSnowLoad)
                    {
                        highestSnowLoad = snowLoad;
                    }
                }

                return highestSnowLoad;
            }
            return GetManualSnowLoad();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsManual()
        {
            return _manual;
        }

        public double[] GetWindLoads()
        {
            if (_staticMode && !_manual)
            {
                if (!_calculated)
                {
                    Calculate();
                }
                // ToArray returns a new array, so callers cannot change the cached list.
                return _windLoads.ToArray();
            }
            return GetH_WindLoad(directionOriented: false);
        }

        /// <summary>
        /// Unlike the wind getter, manual mode here returns three copies of the manual value, and
        /// non-static mode returns an empty array instead of a fallback.
        /// </summary>
        public double[] GetSnowLoads()
        {
            if (_staticMode)
            {
                if (_manual)
                {
                    double manualSnowLoad = GetManualSnowLoad();
                    return new double[3] { manualSnowLoad, manualSnowLoad, manualSnowLoad };
                }
                if (!_calculated)
                {
                    Calculate();
                }
                return _snowLoads.ToArray();
            }
            return new double[0];
        }

        public unsafe StaticWindAndSnowResults GetWindAndSnowResults()
        {
            // Wraps the native block, so it reflects whatever GetH_WindLoad last wrote, or the
            // initial value if that has not run yet.
            return new StaticWindAndSnowResults(_windAndSnowResults);
        }

        private unsafe void Initialize()
        {
            _calculated = false;
            _manual = (bool)*_HWindLoadResultSerializer;
            _windLoads = new List<double>();
            _snowLoads = new List<double>();
            // AllocHGlobal memory is not initialized, so the next line stores a fresh value before
            // the pointer is kept.
            HWindAndSnowResults* windAndSnowResults = (HWindAndSnowResults*)Marshal.AllocHGlobal(sizeof(HWindAndSnowResults)).ToPointer();
            *windAndSnowResults = new HWindAndSnowResults();

            _windAndSnowResults = windAndSnowResults;
            _trLeft = "__Left";
            _trRight = "__Right";
            _trFront = "__Front";
            _trBack = "__Back";
            // The placeholders are passed as the default text, so a label keeps its key when no
            // translation is returned.
            Translate();
        }

        private void Translate()
        {
            Translation amadeusTranslationInterface = Translation.amadeusTranslationInterface;
            // Begin and End bracket the four lookups made in this message context.
            amadeusTranslationInterface.Begin("STT_CSR");
            _trLeft = amadeusTranslationInterface.TranslateMessage(150, _trLeft);
            _trRight = amadeusTranslationInterface.TranslateMessage(151, _trRight);
            _trFront = amadeusTranslationInterface.TranslateMessage(152, _trFront);
            _trBack = amadeusTranslationInterface.TranslateMessage(153, _trBack);
            amadeusTranslationInterface.End();
        }

        private unsafe double[] GetH_WindLoad([MarshalAs(UnmanagedType.U1)] bool directionOriented)
        {
            // Five null slots are added first so that indexes 0 to 4 can be assigned directly
            // below.
            List<LoadAndCpeCpiValues> list = new List<LoadAndCpeCpiValues>(5);
            LoadAndCpeCpiValues[] worstValues = new LoadAndCpeCpiValues[0];
            list.Add(null);
            list.Add(null);
            list.Add(null);
            list.Add(null);
            list.Add(null);
            // Zone results are used only when the serializer is not manual and holds no entries. A
            // non-manual serializer with entries yields a single sentinel entry with load -1.
            if (!(bool)*_HWindLoadResultSerializer && _HWindLoadResultSerializer->Size == 0)
            {
                // Front fills slots 0 and 3 and right fills slots 1 and 4, so the five-slot layout
                // repeats those two elevations; rear fills only slot 2.
                List<LoadAndCpeCpiValues> frontZoneResults = GetHZoneLoadResults(WindLoad.E_ELEVATION_NAME.E_FRONT_ELEVATION);
                list[0] = GetWorstValue(frontZoneResults);
                list[3] = list[0];
                List<LoadAndCpeCpiValues> rightZoneResults = GetHZoneLoadResults(WindLoad.E_ELEVATION_NAME.E_RIGHT_ELEVATION);
                list[1] = GetWorstValue(rightZoneResults);
                list[4] = list[1];
                List<LoadAndCpeCpiValues> rearZoneResults = GetHZoneLoadResults(WindLoad.E_ELEVATION_NAME.E_REAR_ELEVATION);
                list[2] = GetWorstValue(rearZoneResults);
                if (directionOriented)
                {
                    worstValues = list.ToArray();
                }
                else
                {
                    // Reduces the five elevation worsts to the single highest load.
                    worstValues = new LoadAndCpeCpiValues[1] { GetWorstValue(list) };
                }
            }
            else if ((bool)*_HWindLoadResultSerializer)
            {
                // Builds one entry per pan with Cpe and Cpi set to zero, so cpe_cpi ends up 0 on
                // this path. With zero pans, GetWorstValue returns its seed with load 0.
                int panCount = (int)_HWindLoadResultSerializer->PanNumber;
                List<LoadAndCpeCpiValues> manualValues = new List<LoadAndCpeCpiValues>();
                for (int i = 0; i < panCount; i++)
                {
                    manualValues.Add(new LoadAndCpeCpiValues((*_HWindLoadResultSerializer)[i], 0.0, 0.0));
                }

                LoadAndCpeCpiValues worstValue = GetWorstValue(manualValues);
                if (directionOriented)
                {
                    worstValues = new LoadAndCpeCpiValues[5] { worstValue, worstValue, worstValue, worstValue, worstValue };
                }
                else
                {
                    worstValues = new LoadAndCpeCpiValues[1] { worstValue };
                }
            }
            else if (_HWindLoadResultSerializer->Size != 0)
            {
                // This branch ignores directionOriented and always yields one element.
                worstValues = new LoadAndCpeCpiValues[1] { new LoadAndCpeCpiValues(-1.0, 0.0, 0.0) };
            }

            if (worstValues.Length != 0)
            {
                // Only the first worst value reaches the native block.
                _windAndSnowResults->wind = worstValues[0].Load;
                LoadAndCpeCpiValues loadAndCpeCpiValues = worstValues[0];
                // For example, Cpe 0.8 and Cpi -0.3 store 1.1.
                _windAndSnowResults->cpe_cpi = loadAndCpeCpiValues.Cpe - loadAndCpeCpiValues.Cpi;
            }

            // Snow is reset to 0 on every wind query.
            _windAndSnowResults->snow = 0.0;
            int valueCount = worstValues.Length;
            double[] result = new double[valueCount];
            for (int j = 0; j < valueCount; j++)
            {
                result[j] = worstValues[j].Load;
            }

            return result;
        }

        private double[] GetH_WindLoad()
        {
            return GetH_WindLoad(directionOriented: false);
        }

        /// <summary>
        /// For a non-empty list, the seeds' Load fields are first set to the extreme doubles. The
        /// first element then replaces both seeds with references to list entries. Strict
        /// comparisons keep the first of equal loads. For example, loads {3, 7, 5} give min 3 and
        /// max 7. An empty list leaves the seeds unchanged.
        /// </summary>
        private void GetMinMax(List<LoadAndCpeCpiValues> list, ref LoadAndCpeCpiValues min, ref LoadAndCpeCpiValues max)
        {
            if (list.Count != 0)
            {
                min.Load = double.MaxValue;
                max.Load = double.MinValue;
            }

            foreach (LoadAndCpeCpiValues current in list)
            {
                double load = current.Load;
                if (load > max.Load)
                {
                    max = current;
                }

                if (load < min.Load)
                {
                    min = current;
                }
            }
        }

        /// <summary>
        /// Returns the list element itself, not a copy, or a new zero-load seed when the list is
        /// empty.
        /// </summary>
        private LoadAndCpeCpiValues GetWorstValue(List<LoadAndCpeCpiValues> values)
        {
            LoadAndCpeCpiValues min = new LoadAndCpeCpiValues(0.0, 0.0, 0.0);
            LoadAndCpeCpiValues max = new LoadAndCpeCpiValues(0.0, 0.0, 0.0);
            GetMinMax(values, ref min, ref max);
            return max;
        }

        /// <summary>
        /// Ids 0 to 4 map in order; any other id falls back to Category0, the same as id 0.
        /// </summary>
        private icClimaticRoofSystem.FranceECWindTerrainCategory IdToTerrainCategory(int id)
        {
            switch (id)
            {
                case 0:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.Category0;
                case 1:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.CategoryII;
                case 2:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.CategoryIIIa;
                case 3:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.CategoryIIIb;
                case 4:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.CategoryIV;
                default:
                    return icClimaticRoofSystem.FranceECWindTerrainCategory.Category0;
            }
        }

        /// <summary>
        /// Ids 1 to 8 map to Zone1 through Zone8; 0, negative and larger ids fall back to Zone1.
        /// </summary>
        private icClimaticRoofSystem.FranceECWindZone IdToWindZone(int id)
        {
            switch (id)
            {
                case 1:
                    return icClimaticRoofSystem.FranceECWindZone.Zone1;
                case 2:
                    return icClimaticRoofSystem.FranceECWindZone.Zone2;
                case 3:
                    return icClimaticRoofSystem.FranceECWindZone.Zone3;
                case 4:
                    return icClimaticRoofSystem.FranceECWindZone.Zone4;
                case 5:
                    return icClimaticRoofSystem.FranceECWindZone.Zone5;
                case 6:
                    return icClimaticRoofSystem.FranceECWindZone.Zone6;
                case 7:
                    return icClimaticRoofSystem.FranceECWindZone.Zone7;
                case 8:
                    return icClimaticRoofSystem.FranceECWindZone.Zone8;
                default:
                    return icClimaticRoofSystem.FranceECWindZone.Zone1;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool TryIdToSnowZone(int id, icClimaticRoofSystem.FranceECSnowZone* outZone)
        {
            switch (id)
            {
                case 1:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.A1;
                    return true;
                case 2:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.A2;
                    return true;
                case 3:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.B1;
                    return true;
                case 4:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.B2;
                    return true;
                case 5:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.C1;
                    return true;
                case 6:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.C2;
                    return true;
                case 7:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.D;
                    return true;
                case 8:
                    *outZone = icClimaticRoofSystem.FranceECSnowZone.E;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Releases native resources only when disposing is true; a call with false does nothing
        /// here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Tells the runtime not to finalize the object, since cleanup has already run.
            GC.SuppressFinalize(this);
        }
    }

}
