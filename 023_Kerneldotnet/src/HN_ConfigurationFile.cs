/*
 * Reads typed values from the configuration file through the native ConfigurationFile_Get. Section
 * and key are copied to unmanaged UTF-16 strings for the call and freed afterwards. The typed
 * getters fall back to the given default when the entry is missing or does not parse.
 */
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Values of the program's configuration file, by section and key, with the default for a
    /// missing or unreadable entry.
    /// </summary>
    public static class HN_ConfigurationFile
    {
        public static string GetINIString(string section, string key, string defaultValue)
        {
            string value = read(section, key);
            // Only a missing entry (null) gives the default; an empty value is returned as empty.
            return value ?? defaultValue;
        }

        public static int GetINIInt(string section, string key, int defaultValue)
        {
            int value;
            // A null or unparsable value, such as "12a", makes TryParse fail, and the default is
            // returned.
            return int.TryParse(read(section, key), out value) ? value : defaultValue;
        }

        /// <summary>
        /// "1" and "true" (any case) read as true, "0" and "false" as false.
        /// </summary>
        public static bool GetINIBool(string section, string key, bool defaultValue)
        {
            string value = read(section, key);
            if (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // Anything else, such as "yes" or a missing entry, returns the default.
            if (value == "0" || string.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return defaultValue;
        }

        private static unsafe string read(string section, string key)
        {
            // Both copies are freed in the finally block, even if the native call throws. The
            // returned characters are copied into a managed string before that and are not freed
            // here.
            IntPtr sectionChars = Marshal.StringToHGlobalUni(section);
            IntPtr keyChars = Marshal.StringToHGlobalUni(key);
            try
            {
                char* value = Module1.ConfigurationFile_Get((char*)sectionChars.ToPointer(), (char*)keyChars.ToPointer());
                return value == null ? null : new string(value);
            }
            finally
            {
                Marshal.FreeHGlobal(sectionChars);
                Marshal.FreeHGlobal(keyChars);
            }
        }
    }
}
