/*
 * Equal-split menu choices and the orientation they use.
 */
namespace FwkEditor3D.Tools
{
    public enum InfillEqualMenu
    {
        Wireframe_Height = 0,
        Wireframe_Width = 1,
        Glazing_Height = 2,
        /// <summary>
        /// The menu values run as the wireframe pair, then the glazing pair.
        /// </summary>
        Glazing_Witdh = 3
    }

    public enum InfillEqualOrientation
    {
        Height = 0, 
        Width = 1
    }
}
