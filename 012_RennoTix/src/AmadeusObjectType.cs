   
namespace RennoTix
{
    /// <summary>
    /// Diese enum spezifiziert den Objekttyp
    /// </summary>
    public enum AmadeusObjectType
    {
        /// <summary>
        /// Each entry names the class it marks, shown in the comments beside it.
        /// </summary>
        DRAVATROType_Null = 0, // null
        DRAVATROType_Project = 1, // DRAVATROProject
        DRAVATROType_Contruction = 2,// DRAVATROConstruction
        DRAVATROType_Node = 3,// DRAVATRONode
        DRAVATROType_Edge = 4, // DRAVATROEdge
        DRAVATROType_Filler = 5, // DRAVATROFillerExtrusion
    }

}
