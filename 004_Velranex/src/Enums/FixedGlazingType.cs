/// <summary>
/// The kind of a fixed glazing. The variable page lists general (0), the types 3, 4 and 5 and
/// keeps the chosen id; an order's fixed glazing is a standard or a lettering one.
/// </summary>
public enum FixedGlazingType
{
    GENERAL = 0,
    FixedGlazingStandard = 1,
    FixedGlazingLettering = 2,
    DREIFACH = 3,
    KUIENSEL_SINGLE_GLAZING = 4,
    AIR = 5,
}
