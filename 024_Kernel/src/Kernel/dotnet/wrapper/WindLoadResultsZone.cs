namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// The wind load result of one zone of a wind load calculation.
    /// </summary>
    public class WindLoadResultsZone
    {
        protected unsafe WindLoad.H_WindLoadZoneResult* pointer;

        private WindLoadResults _results;

        private WindLoadZoneType _zoneType;

        public unsafe WindLoadResultsZone(WindLoad.H_WindLoadZoneResult* t, WindLoadResults results, WindLoadZoneType zoneType)
        {
            pointer = t;
            _results = results;
            _zoneType = zoneType;
        }

        public WindLoadZoneType ZoneType
        {
            get { return _zoneType; }
        }

        public void ReleaseComponents()
        {
        }
    }
}
