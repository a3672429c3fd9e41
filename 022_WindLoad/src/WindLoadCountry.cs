namespace WindLoad
{
    /// <summary>
    /// The country or standard whose wind and snow rules apply. The German views report 1 for DIN
    /// and 2 for EC through CountryControlEventArgs, and the settings string stores the number
    /// under COUNTRY, France (0) being the default.
    /// </summary>
    public enum WindLoadCountry
    {
        FrankoF = 0,
        GermanDIN = 1,
        AllemagneEC = 2,
        Espagne,
        Portugal,
        GreatBritain,
        SwitzerCH,
        Belgium,
        Netherlands,
        Sweden,
        Norway,
        Denmark,
        Austria,
        Czech,
        Slovenia,
        Hungary,
        Romania
    }
}
