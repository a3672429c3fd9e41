/*
 * Writes a PersistenceObject to a file with BinaryFormatter and reads it back. When no path is
 * passed, the user picks one in a save or open dialog, and cancelling writes nothing or returns
 * null. Loading sets a nested binder that is asked about each type name in the stream before
 * objects are built. It admits only this assembly's types, primitives, strings, and arrays or
 * List<> of those. Errors while opening or deserializing surface as FileLoadException naming the
 * path.
 */
using HPermissionManagement.Base;
using System.Windows.Forms;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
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
            // A null path means the user chooses the file; a cancelled dialog leaves the method
            // without serializing.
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
            // FileMode.Create truncates an existing file, so an earlier backup at the same path is
            // fully replaced.
            using (Stream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                bingaryFormatter.Serialize(fileStream, obj);
            }
        }
        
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

            // The binder must be set before Deserialize so every type name read from the stream
            // passes BackupBinder.BindToType first.
            BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new BackupBinder() };

            try
            {
                using (Stream objectStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // If the root object is an admitted type other than PersistenceObject, 'as'
                    // yields null, and the caller gets null just as after a cancelled dialog.
                    result = binaryFormatter.Deserialize(objectStream) as PersistenceObject;
                }
            }
            catch (Exception)
            {
                // Open failures and types refused by the binder both end up as this one exception
                // type.
                throw new FileLoadException("Can't load valid user rights backup from " + fileName);
            }
            return result;
        }

        /// <summary>
        /// Admits only the types a permission backup holds: this assembly's own types, lists of
        /// them or of strings, and plain primitives and strings; any other type named in the file
        /// is refused.
        /// </summary>
        private class BackupBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a name it can't resolve, and that case is refused
                // like a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAdmitted(type))
                    throw new SerializationException("The type " + typeName + " of " + assemblyName + " is not one that a permission backup holds.");
                return type;
            }

            private static bool IsAdmitted(Type type)
            {
                // Arrays and lists are judged by their element type: string[] and List<string>
                // pass, object[] and List<object> fail.
                if (type.HasElementType)
                    return IsAdmitted(type.GetElementType());
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    return IsAdmitted(type.GetGenericArguments()[0]);
                return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(PersistenceObject).Assembly;
            }
        }
    }
}
