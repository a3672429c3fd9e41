/*
 * A surcharge value tied to a level, both plain numbers.
 */
namespace HDialogsDataModels
{
    public class HN_SurchargeLevel : IHN_SurchargeLevel
    {
        public double Level { get; set; }
        public double Value { get; set; }
    }
}
