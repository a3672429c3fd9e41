/*
 * Declares one initialization call that takes optional localization tables and an optional
 * language code.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.Contracts;


namespace Welnevan.LibraryManager
{
    public interface ILibraryManager
    {
        void Init(Dictionary<string, Dictionary<string, string>> localization = null, string language = null);
    }
}
