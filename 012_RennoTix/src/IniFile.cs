using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RennoTix
{
	/// <summary>
	/// Wrapper over the Win32 GetPrivateProfileString call.
	/// </summary>
	class IniFile
	{
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW",
               SetLastError = true,
               CharSet = CharSet.Unicode, ExactSpelling = true,
               CallingConvention = CallingConvention.StdCall)]
        private static extern int GetPrivateProfileString(string 	lpAppName,
                            string 	lpKeyName,
                            string 	lpDefault,
                            string 	lpReturnString,
                            int 		nSize,
                            string 	lpFilename);


        /// <summary>
        /// Get specific string from specific .ini file.
        /// </summary>
        /// <param name="iniFile">Specified string</param>
        /// <param name="category">Category in .ini file</param>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value of result.</param>
        /// <returns>IniString</returns>
        public static string GetIniFileString(string iniFile, string category, string key, string defaultValue)
        {
            // The API writes into this 1024-char buffer, so longer values come back truncated. The
            // result ends at the first NUL, which drops the space padding. A missing file, section
            // or key returns defaultValue.
            string returnStr = new string(' ', 1024);
            GetPrivateProfileString(category, key, defaultValue, returnStr, 1024, iniFile);
            return returnStr.Split('\0')[0];
        }

        /// <summary>
        /// Get all keys from specific .ini file.
        /// </summary>
        /// <param name="iniFile">Specified string</param>
        /// <param name="category">Category in .ini file</param>
        /// <returns>Key List</returns>
        private static List<string> GetKeys(string iniFile, string category)
        {
            string returnStr = new string(' ', 32768);
            // With a null key the API writes every key name NUL-terminated, plus one extra NUL.
            // For keys A and B the buffer holds "A\0B\0\0" and then padding. Splitting gives A, B,
            // "" and the padding, and the last two pieces are dropped.
            GetPrivateProfileString(category, null, null, returnStr, 32768, iniFile);
            List<string> result = new List<string>(returnStr.Split('\0'));
            result.RemoveRange(result.Count - 2, 2);
            return result;
        }


        /// <summary>
        /// Read all categories from file
        /// </summary>
        private static List<string> GetCategories(string iniFile)
        {
            string returnStr = new string(' ', 65536);
            // Same layout as GetKeys, with a null section listing section names instead of keys.
            GetPrivateProfileString(null, null, null, returnStr, 65536, iniFile);
            List<string> result = new List<string>(returnStr.Split('\0'));
            result.RemoveRange(result.Count - 2, 2);
            return result;
        }
    }
}
