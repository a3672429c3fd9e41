using RenviRen.Common;

namespace RenviRen.App
{
    /// <summary>
    /// The product library of the Content folder beside the program, filtered by its Content.xml.
    /// </summary>
    public class RenviRenDatabase : CMFDatabase
    {
        public RenviRenDatabase() : base(string.Empty) { }
    }
}
