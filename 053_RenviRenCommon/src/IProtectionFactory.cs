using System.Windows.Forms;

namespace RenviRen.Common
{
    /// <summary>
    /// Eine Factory zum Erstellen eines <see cref="IProtection"/> Objektes.
    /// </summary>
    public interface IProtectionFactory
    {
        /// <summary>
        /// Erstellung eines <see cref="IProtection"/> Objektes.
        /// </summary>
        /// <param name="lang">Die aktuelle aktuelle Sprach-Id mit zwei Buchstaben (z. B. de)</param>
        /// <param name="contentAppRoot">Der Pfad zum Programm, welches die Contents verwaltet. Kann null sein.</param>
        /// <param name="iconPath">Der Pfad, an dem die Icons des Programms liegen.</param>
        /// <returns>Ein <see cref="IProtection"/> Objekt</returns>
        IProtection CreateProtection(string lang, string contentAppRoot, string iconPath);
    }
}
