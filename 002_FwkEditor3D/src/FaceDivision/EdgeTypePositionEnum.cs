/*
 * Edge position kinds; zero is Undefined, the default of an unset field.
 */
namespace FwkEditor3D.FaceDivision
{
    public enum EdgeTypePositionEnum
    {
        Undefined = 0,
        DontKnowWhatIsThis = 1,
        DogsAndCatsAreFriends = 2,
        YetAnotherBlah = 3
    }
}
