/*
 * Holds one shared set of default heights and the lower and upper limits for width, depth, eave
 * height and ridge height. The static constructor creates the single instance before first use,
 * and the private constructor fills in the defaults. Every property can be set, so a change made
 * through Instance is seen by every caller.
 */
namespace Welnevan.ParametricBlocks
{
    public sealed class BuildingBlockConfiguration
    {
        private static readonly BuildingBlockConfiguration instance;

        static BuildingBlockConfiguration()
        {
            instance = new BuildingBlockConfiguration();
        }

        private BuildingBlockConfiguration()
        {
            EveHeight = 2200.0;
            RidgeHeight = 3000.0;
            TotalHeight = 3135.0;
            MinimumWidth = 300.0;
            MaximumWidth = 10000.0;
            MinimumDepth = 300.0;
            MaximumDepth = 10000.0;
            // Eave and ridge share the same default range, 1000 to 10000. PergolaBlock uses
            // MaximumRidgeHeight as the upper limit for both of them.
            MinimumEveHeight = 1000.0;
            MaximumEveHeight = 10000.0;
            MinimumRidgeHeight = 1000.0;
            MaximumRidgeHeight = 10000.0;
        }

        public static BuildingBlockConfiguration Instance
        {
            get
            {
                return instance;
            }
        }

        public double EveHeight { get; set; }

        public double RidgeHeight { get; set; }

        public double TotalHeight { get; set; }

        public double MinimumWidth { get; set; }

        public double MaximumWidth { get; set; }

        public double MinimumDepth { get; set; }

        public double MaximumDepth { get; set; }

        public double MinimumEveHeight { get; set; }

        public double MaximumEveHeight { get; set; }

        public double MinimumRidgeHeight { get; set; }

        public double MaximumRidgeHeight { get; set; }
    }
}
