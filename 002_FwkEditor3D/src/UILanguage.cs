/*
 * Interface language choices with fixed numeric codes.
 */
namespace FwkEditor3D
{
    public enum UILanguage
    {
        L_GERMAN = 0,
        L_ENGLISH = 1,
        L_FRENCH = 2,
        /// <summary>
        /// The codes are not consecutive, so only the listed numbers are valid members.
        /// </summary>
        L_ITALIAN = 4,
        L_PORTUGUESE_PORTUGAL = 5,
        L_SPANISH = 12
    }
}
