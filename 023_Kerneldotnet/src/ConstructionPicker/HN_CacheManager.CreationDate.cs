using System;
using System.Globalization;

namespace Kernel.dotnet.ConstructionPicker
{
    public partial class HN_CacheManager
    {
        /// <summary>
        /// True when the cached entry was made before the object's last modification, both given as
        /// "dd.MM.yyyy HH:mm:ss" (the form the cache stores); an unreadable date counts as older.
        /// </summary>
        private static bool isCreationOlder(string creationDate, string lastModification)
        {
            const string format = "dd.MM.yyyy HH:mm:ss";
            DateTime created, modified;
            if (!DateTime.TryParseExact(creationDate, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out created))
            {
                return true;
            }
            if (!DateTime.TryParseExact(lastModification, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out modified))
            {
                return false;
            }
            return created < modified;
        }
    }
}
