/*
 * Writes a PersistenceObject to disk with BinaryFormatter and reads one back. Both methods take a
 * path; when it is null they ask the user for a .perm file through a standard file dialog and
 * return without doing anything if the user cancels.
 */
using HPermissionManagement.Base;
using System.Windows.Forms;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace HPermissionManagement.Persistence
{
    /// <summary>
    /// Save permissions to file or load them from file
    /// </summary>
    public class PersistenceManager
    {
        /// <summary>
        /// Save current permissions in file
        /// </summary>
        public void SavePermission(PersistenceObject obj, string file = null)
        {
            String fileName;
            if (file == null)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = ".perm";
                sfd.Filter = "Permission backup file (.perm)|*.perm";
                if (sfd.ShowDialog() == DialogResult.OK)
                    fileName = sfd.FileName;
                else
                    return;
            }
            else
                fileName = file;
            BinaryFormatter bingaryFormatter = new BinaryFormatter();
            // FileMode.Create replaces any existing file, and FileShare.None keeps other processes
            // out while it is written.
            using (Stream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                bingaryFormatter.Serialize(fileStream, obj);
            }
        }
        
        /// <summary>
        /// Returns null when the user cancels, and also when the file holds some other serialized
        /// type, because the as cast yields null.
        /// </summary>
        public PersistenceObject LoadPermission(string file)
        {
            PersistenceObject result = null;
            string fileName;
            if (file == null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".perm";
                ofd.Filter = "Permission backup file (.perm)|*.perm";
                if (ofd.ShowDialog() == DialogResult.OK)
                    fileName = ofd.FileName;
                else 
                    return null; 
            }
            else
                fileName = file;

            BinaryFormatter binaryFormatter = new BinaryFormatter();

            // Any failure here, such as a missing file, a lock or unreadable data, is rethrown as
            // FileLoadException naming the file; the original exception is not kept as the inner
            // exception.
            try
            {
                using (Stream objectStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    result = binaryFormatter.Deserialize(objectStream) as PersistenceObject;
                }
            }
            catch (Exception)
            {
                throw new FileLoadException("Can't load valid user rights backup from " + fileName);
            }
            return result;
        }
    }
}
