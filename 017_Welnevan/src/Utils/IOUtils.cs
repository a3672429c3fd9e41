using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace Welnevan.Utils
{
    /// <summary>
    /// Stream, file and naming helpers.
    /// </summary>
    public static class IOUtils
    {
        /// <summary>
        /// Copies what is left of the input stream to the output stream.
        /// </summary>
        /// <summary>
        /// Whether the file lies in the directory or below it.
        /// </summary>
        public static bool IsInDirectory(this DirectoryInfo directory, FileInfo file)
        {
            return IsSameOrBelow(directory.FullName, file.DirectoryName);
        }

        public static bool IsSameDirectoryOrSubdirectory(this DirectoryInfo directory, DirectoryInfo other)
        {
            return IsSameOrBelow(directory.FullName, other.FullName);
        }

        private static bool IsSameOrBelow(string directory, string path)
        {
            directory = directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(directory, path, StringComparison.OrdinalIgnoreCase)
                   || (path.StartsWith(directory, StringComparison.OrdinalIgnoreCase)
                       && (path[directory.Length] == Path.DirectorySeparatorChar || path[directory.Length] == Path.AltDirectorySeparatorChar));
        }

        public static void ReadWriteStream(Stream readStream, Stream writeStream)
        {
            var buffer = new byte[4096];
            int read;
            while ((read = readStream.Read(buffer, 0, buffer.Length)) > 0)
                writeStream.Write(buffer, 0, read);
        }

        public static byte[] ConvertStreamToByteArray(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                ReadWriteStream(stream, memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The binary-serialized object as base64 text.
        /// </summary>
        public static string ToBase64String(object obj)
        {
            using (var memory = new MemoryStream())
            {
                new BinaryFormatter().Serialize(memory, obj);
                return Convert.ToBase64String(memory.ToArray());
            }
        }

        public static T FromBase64String<T>(string base64)
        {
            using (var memory = new MemoryStream(Convert.FromBase64String(base64)))
                return (T)new BinaryFormatter().Deserialize(memory);
        }

        private static readonly Regex AssemblyDetails = new Regex(@"(\[[^,\[\]]+,\s*[^,\[\]]+)(,[^\[\]]*)(\])");

        /// <summary>
        /// The full type name without the version, culture and key of the assemblies of generic
        /// arguments.
        /// </summary>
        public static string GetSimplifiedTypeName(string fullTypeName)
        {
            if (fullTypeName == null)
                return null;
            string previous;
            do
            {
                previous = fullTypeName;
                fullTypeName = AssemblyDetails.Replace(fullTypeName, "$1$3");
            } while (previous != fullTypeName);
            return fullTypeName;
        }

        /// <summary>
        /// The name, or the name with " (n)" before its extension for the lowest n not taken.
        /// </summary>
        public static string GetNewName(IEnumerable<string> existingNames, string name)
        {
            var existing = new HashSet<string>(existingNames, StringComparer.OrdinalIgnoreCase);
            if (!existing.Contains(name))
                return name;
            string extension = Path.GetExtension(name);
            string stem = name.Substring(0, name.Length - extension.Length);
            for (int i = 1; ; i++)
            {
                string candidate = string.Format("{0} ({1}){2}", stem, i, extension);
                if (!existing.Contains(candidate))
                    return candidate;
            }
        }

        /// <summary>
        /// The title followed by the lowest number not taken.
        /// </summary>
        public static string GetUniqueTitle(IEnumerable<string> existingTitles, string title)
        {
            var existing = new HashSet<string>(existingTitles);
            for (int i = 1; ; i++)
            {
                string candidate = title + i;
                if (!existing.Contains(candidate))
                    return candidate;
            }
        }

        public static IEnumerable<string> EnumerateFilesWithSpecificExtension(string directory, SearchOption searchOption, IEnumerable<string> extensions)
        {
            var wanted = new HashSet<string>(extensions.Select(e => e.StartsWith(".") ? e : "." + e), StringComparer.OrdinalIgnoreCase);
            return Directory.EnumerateFiles(directory, "*", searchOption).Where(f => wanted.Contains(Path.GetExtension(f)));
        }

        /// <summary>
        /// Whether the access rules of the directory grant the current user the right. Where the
        /// platform has no access rules to read (Mono), the right is tried on the directory.
        /// </summary>
        public static bool DirectoryHasPermission(string directory, FileSystemRights right)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                return false;
            try
            {
                var rules = Directory.GetAccessControl(directory).GetAccessRules(true, true, typeof(SecurityIdentifier));
                var identity = WindowsIdentity.GetCurrent();
                bool allowed = false;
                foreach (FileSystemAccessRule rule in rules)
                {
                    if (!identity.User.Equals(rule.IdentityReference) && !identity.Groups.Contains(rule.IdentityReference))
                        continue;
                    if ((rule.FileSystemRights & right) != right)
                        continue;
                    if (rule.AccessControlType == AccessControlType.Deny)
                        return false;
                    allowed = true;
                }
                return allowed;
            }
            catch (Exception ex) when (ex is PlatformNotSupportedException || ex is NotImplementedException)
            {
                return TryDirectoryRight(directory, right);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// A write right is tried by creating a file in the directory (deleted when closed), any
        /// other by listing it.
        /// </summary>
        private static bool TryDirectoryRight(string directory, FileSystemRights right)
        {
            try
            {
                if ((right & FileSystemRights.Write) != 0)
                    File.Create(Path.Combine(directory, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose).Dispose();
                else
                    Directory.EnumerateFileSystemEntries(directory).Any();
                return true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                return false;
            }
        }
    }
}
