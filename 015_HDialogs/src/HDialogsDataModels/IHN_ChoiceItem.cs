namespace HDialogsDataModels
{
    /// <summary>
    /// One entry of a choice table (Psi, Ug, Alpha, spacer, armour class ...).
    /// </summary>
    public interface IHN_ChoiceItem
    {
        int ChoiceIndex { get; set; }
        object Value { get; set; }
        string Description { get; set; }
    }
}
