/*
 * Manages per-user folders under the local application data directory, split into a TempFiles area
 * for throwaway files and a root area for persistent files. Local points at
 * CompanyName\ProductName and VDLocal at a further subfolder named after the product version; each
 * is created on first access. Path helpers create any folder they return, but the file names they
 * build are not created. Static helpers delete paths and turn absolute paths into paths relative
 * to the startup folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Welnevan.Utils.Obsolete
{
    [Obsolete("Very poor design! Do not use. Bertram should go back into 2008 to kill the past himself!")]
    public class AppData
    {
        static AppData()
        {
            GetBasePath();
          
        }
        private static string GetBasePath()
        {

            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                Application.CompanyName), Application.ProductName);
        }
        #region STATICS
            private static AppData mLocal;
            private static AppData mVDLocal;

            public static AppData Local
            {
                get 
                {
                    if (mLocal == null) mLocal = new AppData(GetBasePath());
                    return mLocal; 
                }
            }

            public static AppData VDLocal
            {
                get
                {
                    // The version subfolder keeps each product version's data apart from the
                    // others.
                    if (mVDLocal == null) mVDLocal = new AppData(Path.Combine(GetBasePath(), Application.ProductVersion));
                    return mVDLocal; 
                }
            }
        #endregion

        private string AppDataPath;

        public AppData(string pBasePath)
        {
            AppDataPath = pBasePath;
            // make sure it is always there
            if (!Directory.Exists(AppDataPath)) Directory.CreateDirectory(AppDataPath);
        }
        #region TempData

            #region Gets
                /// <summary>
                /// Recreates TempFiles on each read if it has been deleted, so callers never get a
                /// missing folder.
                /// </summary>
                public string TempRoot
                {
                    get
                    {
                        string res = Path.Combine(AppDataPath, "TempFiles");
                        // create temp directory if it doesnt already exist
                        if(!Directory.Exists(res)) Directory.CreateDirectory(res);
                        return res;
                    }
                }
            #endregion
            #region NewTemporal
                /// <summary>
                /// Only builds a name: a new GUID plus the extension, so "xml" gives
                /// "&lt;guid&gt;.xml" in the named subfolder of TempFiles, which is created if
                /// needed. The extension is expected without a dot, since a leading dot yields two.
                /// </summary>
                public string NewTemporal(string pDirName, string pExtension)
                {
                    string desired = string.Format("{0}.{1}", Guid.NewGuid(), pExtension);
                    return Path.Combine(GetTempDirectory(pDirName), desired);
                }
                public string NewTemporal(string pExtension)
                {
                    string desired = string.Format("{0}.{1}", Guid.NewGuid(), pExtension);
                    return Path.Combine(TempRoot, desired);

                }

                /// <summary>
                /// Bare GUID name with no extension, placed directly in TempFiles.
                /// </summary>
                public string NewTemporal()
                {
                    string desired = Guid.NewGuid().ToString();
                    return Path.Combine(TempRoot, desired);
                }
            #endregion

            #region Delete Temporals
            /// <summary>
            /// Deletes the named temp subfolder together with everything in it.
            /// </summary>
            public bool ClearTemporalDir(string pDirName)
            {
                string temp = GetTempDirectory(pDirName);
                if (Directory.Exists(temp))
                {
                    Directory.Delete(temp, true);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Directory.GetFiles returns full paths, and Path.Combine returns its second argument
            /// when that is rooted, so each file is deleted by its own path.
            /// </summary>
            public void ClearTemporalRootDir()
            {
                // no recursivity
                foreach (string s in Directory.GetFiles(TempRoot))
                    File.Delete(Path.Combine(TempRoot, s));
            }

            /// <summary>
            /// The folder stays gone until the next TempRoot read recreates it.
            /// </summary>
            public void DeleteAllTemporal()
            {
                Directory.Delete(TempRoot, true);
            }
            #endregion
        #endregion
        #region Persistent Data
            #region Gets
            /// <summary>
            /// Returns a path without checking that the file exists; only the subfolder is created
            /// if missing.
            /// </summary>
            public string GetPersistent(string pDirName, string pFileName)
            {
                return Path.Combine(GetPersistentDirectory(pDirName), pFileName);
            }
            public string GetPersistent(string pFileName)
            {
                return Path.Combine(AppDataPath, pFileName);
            }
            #endregion

            #region NewPersistent
            /// <summary>
            /// Unlike GetPersistent, this picks a name that no existing file uses, through
            /// GenerateFileName.
            /// </summary>
            public string NewPersistent(string pDirName, string pDesiredFileName)
            {
                string path = Path.Combine(GetPersistentDirectory(pDirName), pDesiredFileName);
                return GenerateFileName(path);
            }
            public string NewPersistent(string pDesiredFileName)
            {
                string path = Path.Combine(AppDataPath, pDesiredFileName);
                return GenerateFileName(path);
            }

            #endregion
            #region Delete Persistents
            /// <summary>
            /// Deletes the subfolder recursively, then calls GetPersistentDirectory again to leave
            /// an empty folder in its place.
            /// </summary>
            public void ClearPersistentDir(string pDirName)
            {
                Directory.Delete(GetPersistentDirectory(pDirName), true);
                GetPersistentDirectory(pDirName);
            }
            #endregion
        #endregion
        #region Privates

            /// <summary>
            /// Appends -0, -1 and so on before the extension until the name is free: if report.txt
            /// and report-0.txt exist, it returns report-1.txt. The file is not created, so two
            /// calls before any write return the same name.
            /// </summary>
            private string GenerateFileName(string full)
            {
                if (File.Exists(full))
                {
                    string dirname = Path.GetDirectoryName(full);
                    string filename = Path.GetFileNameWithoutExtension(full);
                    string ext = Path.GetExtension(full);
                    int i = 0;
                    while (File.Exists(full))
                    {
                        full = dirname + "\\" + string.Format("{0}-{1}{2}", filename, i, ext);
                        i++;
                    }

                }
                return full;
            }
            public string GetTempDirectory(string pDirName)
            {
                string path = Path.Combine(TempRoot, pDirName);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
            public string GetPersistentDirectory(string pDirName)
            {
                string path = Path.Combine(AppDataPath, pDirName);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
        #endregion
        #region Publics

            /// <summary>
            /// Checks for a file first, then for a directory, which is deleted with its contents;
            /// returns false when neither exists.
            /// </summary>
            public static bool Delete(string pPath)
            {
                if (File.Exists(pPath))
                {
                    File.Delete(pPath);
                    return true;
                }
                else if (Directory.Exists(pPath))
                {
                    Directory.Delete(pPath, true);
                    return true;
                }
                return false;
            }


        #endregion

            /// <summary>
            /// Removes the whole root, TempFiles included. Nothing here recreates it, though
            /// TempRoot and the directory helpers create it again as part of their own paths.
            /// </summary>
            public void DeleteAll()
            {
                Directory.Delete(AppDataPath, true);
            }


            // Convert the absolute path to relative path
            public static string GetRelativePath(string pFullPath)
            {
                return GetRelativePath(pFullPath, Application.StartupPath);
            }

            /// <summary>
            /// Works on lowercased copies with trailing backslashes removed, so the result is
            /// lowercase too. Inside the base, base c:\app and c:\app\data\x.xml give .\data\x.xml,
            /// and equal paths give ".".
            /// </summary>
            public static string GetRelativePath(string pFullPath, string pBasePath)
            {
                pFullPath = pFullPath.ToLower();
                pBasePath = pBasePath.ToLower();
                if (pBasePath.EndsWith("\\")) pBasePath = pBasePath.Substring(0, pBasePath.Length - 1);
                if (pFullPath.EndsWith("\\")) pFullPath = pFullPath.Substring(0, pFullPath.Length - 1);
                if (pFullPath == pBasePath || pFullPath.StartsWith(pBasePath + "\\", StringComparison.Ordinal)) return "." + pFullPath.Substring(pBasePath.Length);

                string relPath = "";
                string  curentBasePath = pBasePath;
                int i = curentBasePath.LastIndexOf("\\");
                // Otherwise climbs the base one folder at a time, adding ..\ per level, until the
                // full path contains the current ancestor anywhere in it. With base c:\app\bin,
                // c:\app\data\f.txt gives ..\data\f.txt, and c:\app itself gives "..".
                while (i > 0)
                {
                    curentBasePath = curentBasePath.Substring(0, i);
                    relPath += "..\\";
                    if (pFullPath.IndexOf(curentBasePath) > -1)
                    {
                        if (pFullPath == curentBasePath)
                            return pFullPath.Replace(curentBasePath, relPath.Substring(0, relPath.Length - 1));
                        else
                            return pFullPath.Replace(curentBasePath + (pFullPath == curentBasePath ? "" : "\\"), relPath);
                    }
                    // The loop ends when no backslash is left in the current ancestor; if no
                    // ancestor down to the drive appears in the full path, the lowercased full
                    // path comes back, e.g. d:\x from base c:\app.
                    i = curentBasePath.LastIndexOf("\\", curentBasePath.Length - 1);
                }
                return pFullPath;
            }



    }
}
