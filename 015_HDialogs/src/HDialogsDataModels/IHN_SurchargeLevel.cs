namespace HDialogsDataModels
{
    /// <summary>
    /// A surcharge step: up to Level (surface or height/width ratio) the surcharge Value applies.
    /// </summary>
    public interface IHN_SurchargeLevel
    {
        double Level { get; set; }
        double Value { get; set; }
    }
}
