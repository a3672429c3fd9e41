/*
 * Presents a native wind load result serializer to the context system: terrain, country, entry
 * mode, pressure coefficient types, building dimensions and the list of result zones. Simple
 * values are read from native code on each access. The translated country name and the zone list
 * are built once and cached. Release frees the cached child wrappers through ReleaseComponents
 * before the base class destroys the native serializer.
 */
using Kernel.dotnet.context;
using Kernel.dotnet.wrapper;
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 665, DefaultLabel = "Wind Load Results")]
    public partial class WindLoadResults : WindLoadResultsNative
    {
        public unsafe WindLoadResults(WindLoad.H_WindLoadResultSerializer* t) : base(t)
        {
        }

        /// <summary>
        /// Cached zone wrappers; null until Zones is first read.
        /// </summary>
        private List<WindLoadResultsZone> _zones;
        private List<ManualValue> _manualValues;
        private String _windZone;
        private String _terrain;
        private String _country;
        private String _area;
        private String _subArea;
        private String _calculationMethod;
        private String _areaPressure;
        private String _areaPressureCoefficient;
        private String _areaSelectedPressure;
        /// <summary>
        /// Image wrapper released by ReleaseComponents when set.
        /// </summary>
        private ImageBitmap _building;

        [ContextProperty(TranslateID = 840, DefaultLabel = "Terrain Category")]
        public WindLoadTerrainCategory TerrainCategory
        {
            get
            {
                unsafe
                {
                    // Native terrain codes 51 to 55 map to categories 0 to 4. Subtracting 51 and
                    // casting to uint makes any code below 51 wrap to a huge value, so one
                    // comparison rejects both sides. For example, 53 gives 2, while 50 or 56 give
                    // UNKNOWN.
                    if ((uint)(WN_WindLoadResultSerializer.GetTerrain(pointer) - 51) <= 4u)
                    {
                        return (WindLoadTerrainCategory)(WN_WindLoadResultSerializer.GetTerrain(pointer) - 51);
                    }
                    return WindLoadTerrainCategory.UNKNOWN;
                }
            }
        }

        [ContextProperty(TranslateID = 610, DefaultLabel = "Country")]
        public Country Country
        {
            get
            {
                unsafe
                {
                    return WN_WindLoadResultSerializer.GetCountry(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 842, DefaultLabel = "Country Name")]
        public string CountryName
        {
            get
            {
                if (_country == null)
                {
                    unsafe
                    {
                        // Translated once under ST_COUNTR, with the country code as the index and
                        // "???" as the third argument, then cached for later reads.
                        _country = HN_Localization.Translate("ST_COUNTR", (int)WN_WindLoadResultSerializer.GetCountry(pointer), "???");
                    }
                }
                return _country;
            }
        }

        [ContextProperty(TranslateID = 844, DefaultLabel = "Is Entry Manual")]
        public bool IsEntryManual
        {
            get
            {
                unsafe
                {
                    return WN_WindLoadResultSerializer.GetManualEntry(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 845, DefaultLabel = "CPE Type")]
        public CPEType CPEType
        {
            get
            {
                unsafe
                {
                    // The native CPE type is converted by a plain cast, with no range check like
                    // the one in TerrainCategory.
                    return (CPEType)WN_WindLoadResultSerializer.GetCpeType(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 846, DefaultLabel = "CPI Type")]
        public CPIType CPIType
        {
            get
            {
                unsafe
                {
                    return WN_WindLoadResultSerializer.GetCpiType(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 847, DefaultLabel = "Building Width (m)")]
        public double BuildingWidth
        {
            get
            {
                unsafe
                {
                    // The serializer's L1, H and B values are exposed as building width, height
                    // and depth respectively.
                    return WN_WindLoadResultSerializer.GetL1(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 848, DefaultLabel = "Building Height (m)")]
        public double BuildingHeight
        {
            get
            {
                unsafe
                {
                    return WN_WindLoadResultSerializer.GetH(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 849, DefaultLabel = "Building Depth (m)")]
        public double BuildingDepth
        {
            get
            {
                unsafe
                {
                    return WN_WindLoadResultSerializer.GetB(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 850, DefaultLabel = "Building Altitude (m)")]
        public double BuildingAltitude
        {
            get
            {
                unsafe
                {
                    // The native getter returns a pointer, and the value it points at is read
                    // directly.
                    return *WN_WindLoadResultSerializer.GetGrAltitude(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 439, DefaultLabel = "Zones")]
        public List<WindLoadResultsZone> Zones
        {
            get
            {
                unsafe
                {
                    if (_zones == null)
                    {
                        // Both selectors are 1 when the CPE type is pure wall and 0 otherwise. One
                        // picks the native result record set, and the other tags each zone
                        // wrapper.
                        WindLoad.E_Type_Record isPureWallMethod = (WindLoad.E_Type_Record)(WN_WindLoadResultSerializer.GetCpeType(pointer) == WindLoad.E_CPE_TYPE.E_CPE_PURE_WALL ? 1 : 0);
                        WindLoadZoneType isWallZone = (WindLoadZoneType)(WN_WindLoadResultSerializer.GetCpeType(pointer) == WindLoad.E_CPE_TYPE.E_CPE_PURE_WALL ? 1 : 0);
                        _zones = new List<WindLoadResultsZone>();
                        // Zones are fetched for the global elevation only, by index from 0 to n-1.
                        // Null zone pointers are skipped, so the list can hold fewer than n
                        // entries. The list is cached even when empty.
                        int i, n = WN_WindLoadResultSerializer.GetNbreZoneResult(pointer, isPureWallMethod);
                        for (i = 0; i < n; i++)
                        {
                            WindLoad.H_WindLoadZoneResult* wlZone = WN_WindLoadResultSerializer.GetH_WindResultZone(pointer, isPureWallMethod, WindLoad.E_ELEVATION_NAME.GLOBAL_ELEVATION, i);
                            if (wlZone != null)
                            {
                                // Each zone keeps a reference to this result object and to the
                                // wall or non-wall tag.
                                _zones.Add(new WindLoadResultsZone(wlZone, this, isWallZone));
                            }
                        }
                    }
                    return _zones;
                }
            }
        }

        public override void Release()
        {
            // Child wrappers are released while the serializer they were read from still exists.
            // base.Release then destroys the serializer and nulls the pointer.
            ReleaseComponents();
            base.Release();
        }

        /// <summary>
        /// Releases the building image and every cached zone, but leaves the cached lists and the
        /// native serializer in place.
        /// </summary>
        public void ReleaseComponents()
        {
            if (_building != null)
            {
                _building.Release();
            }
            if (_zones != null)
            {
                foreach (WindLoadResultsZone zone in _zones)
                {
                    zone.ReleaseComponents();
                }
            }
        }
    }
}
