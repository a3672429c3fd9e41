/*
 * Packs user accessory and material folders into zip archives and unpacks such archives back into
 * a destination folder, resolving name clashes with the user. Export collects files by extension
 * and writes each one under its path relative to the exported folder. Import extracts into a fresh
 * temp folder, asks once through MessagePrompt whether to rename, overwrite or cancel when clashes
 * exist, copies the files and then deletes the temp folder. For materials, the destination
 * Materials.xml is read before the archive's copy so that ReadXml fills the shared lookup fields
 * in the order Merge needs. Merge then folds categories, materials and groups into the destination
 * XML before the textures are copied.
 */
using System;
using System.Linq;
using MessagePrompt = Welnevan.ProductConfigurator.Assembling.Forms.MessagePrompt;
using System.Text;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Welnevan.Utils;
using ICSharpCode.SharpZipLib.Zip;

namespace Welnevan.ProductConfigurator.Assembling.Utils
{
    public class UserContent
    {
        private static UserContent _instance;
        /// <summary>
        /// Created on first use and shared by all static entry points, so the collections ReadXml
        /// fills stay available to the later Merge call.
        /// </summary>
        private static UserContent Instance { get { return _instance ?? (_instance = new UserContent()); } }

        /// <summary>
        /// Category IDs and material names from the destination Materials.xml. The matching
        /// dictionaries below hold the archive's elements keyed by those same values.
        /// </summary>
        private List<string> _existingCategories;
        private Dictionary<string, XElement> _importedCategories;
        private List<string> _existingMaterials;
        private Dictionary<string, XElement> _importedMaterials;
        private Dictionary<string, XElement> _importedGroups;

        #region Export
        public static void ExportAccessories(string filename, string path)
        {
            var di = new DirectoryInfo(path);

            if (!di.Exists)
                return;

            Instance.CreateZipFile(filename, di);
        }

        public static void ExportMaterials(string filename, string path)
        {
            var di = new DirectoryInfo(path);

            if (!di.Exists)
                return;

            // Materials.xml is passed as an extra file because CreateZipFile only collects texture
            // images from the Textures subfolder in material mode.
            var mat = System.IO.Path.Combine(di.FullName, "Materials.xml");

            Instance.CreateZipFile(filename, di, true, mat);
        } 
        #endregion

        private void CreateZipFile(string filename, DirectoryInfo di, bool materials = false, params string[] files)
        {
            var filenames = new List<string>();
            // Files passed in explicitly come first, ahead of those found by the extension search.
            filenames.AddRange(files);

            try
            {
                // Clears any previous archive, so every export starts from an empty zip.
                if (File.Exists(filename))
                    File.Delete(filename);

                if (materials == false)
                    filenames.AddRange(GetFiles(di, "*.h3d,*.png", ',').Select(e => e.FullName));
                else
                    filenames.AddRange(GetFiles(new DirectoryInfo(Path.Combine(di.FullName, "Textures")),
                        "*.jpg,*.png", ',').Select(e => e.FullName));

                // Entry names are made relative to di, e.g. "<di>\Textures\wood.jpg" becomes
                // "Textures\wood.jpg", which keeps the folder layout for import.
                ZipFiles(filename, filenames, di.FullName);
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine(ex.Message);
            }
        }

        private void ZipFiles(string filename, IEnumerable<string> files, string folderToZip = null)
        {
            string oldFolder = folderToZip;
            var zipStream = new ZipOutputStream(File.Create(filename));
            // Level 9 is the highest compression SharpZipLib offers.
            zipStream.SetLevel(9);

            foreach (var file in files)
            {
                // Removing the folder and its trailing separator leaves a relative entry name. A
                // file outside that folder would keep its full path.
                var newEntry = new ZipEntry(file.Replace(oldFolder + Path.DirectorySeparatorChar, ""))
                {
                    DateTime = DateTime.Now
                };

                using (var input = File.OpenRead(file))
                {
                    // The size is set before PutNextEntry so the entry header carries the length
                    // of the copied data.
                    newEntry.Size = input.Length;
                    zipStream.PutNextEntry(newEntry);
                    IOUtils.ReadWriteStream(input, zipStream);
                }
            }

            zipStream.Finish();
            zipStream.Close();
        }

        #region Import
        public static bool ImportAccessories(string filename, string destinationPath)
        {
            var di = ExtractZipFile(filename);

            if (di == null)
                return false;

            // Everything extracted is collected recursively. Only .h3d files in the destination
            // are checked for clashes, and the trailing ";" yields an empty pattern that GetFiles
            // skips.
            var files = GetFiles(di, "*.h3d;*.png", ';');
            var fileNames = files.Select(e => e.Name);

            var existingFilenames = GetFiles(new DirectoryInfo(destinationPath), "*.h3d;", ';').Select(e => e.Name);

            bool overwrite = false;
            Dictionary<string, string> newNames = null;

            // Clashes are found by bare file name, so a file counts as conflicting whatever
            // subfolder it sits in.
            var conflictingFiles = fileNames.Intersect(existingFilenames).ToArray();

            if (conflictingFiles.Length != 0)
            {
                var res = MessagePrompt.Show(string.Format(
                    "{0} conflicting file(s)!\n\nHow do you want to proceed ?",
                    conflictingFiles.Length), "Import user accessories");

                if (res != MessagePrompt.Result.Cancel)
                {
                    if (res == MessagePrompt.Result.Rename)
                    {
                        newNames = new Dictionary<string, string>();

                        conflictingFiles.ToList().ForEach(e =>
                        {
                            // The rename map is keyed and valued without extensions because
                            // CopyFile looks names up that way for files that have no subfolder.
                            newNames[Path.GetFileNameWithoutExtension(e)] =
                                Path.GetFileNameWithoutExtension(IOUtils.GetNewName(existingFilenames, e));
                        });
                    }

                    // Any answer other than Overwrite and Rename copies without overwrite and
                    // without renames.
                    overwrite = res == MessagePrompt.Result.Overwrite;
                }
                else
                    return false;
            }

            CopyFiles(di.FullName, files.Select(e => e.FullName), destinationPath, overwrite, newNames);

            DeleteDir(di.FullName);

            return true;
        }

        public static bool ImportMaterials(string filename, string destinationPath)
        {
            var di = ExtractZipFile(filename);

            if (di == null)
                return false;

            var xmlPath = Path.Combine(destinationPath, "Materials.xml");
            // The destination is read first with existing set to true. If it can't be loaded, the
            // archive is copied over as-is in the else branch and no merge is done.
            var res = Instance.ReadXml(xmlPath, true);

            if (res)
            {
                // Fills the imported dictionaries that Merge reads.
                if (!Instance.ReadXml(Path.Combine(di.FullName, "Materials.xml"), false))
                {
                    DeleteDir(di.FullName);
                    return false;
                }

                var existing = GetFiles(new DirectoryInfo(destinationPath), "*.png;*.jpg", ';');
                var imported = GetFiles(di, "*.png;*.jpg", ';');

                // Texture paths are made relative by removing the root and its leading separator,
                // e.g. "Textures\wood.png", so existing and imported files compare by relative
                // path.
                var existingFiles = existing.Select(e => e.FullName.Replace(destinationPath, "").Remove(0, 1));

                var conflictingFiles = imported.Select(e => e.FullName.Replace(di.FullName, "").Remove(0, 1))
                    .Intersect(existingFiles).ToArray();

                // When Merge returns false (the user cancelled), this returns false before
                // DeleteDir is reached.
                if (!Instance.Merge(xmlPath, di.FullName, existing, imported, conflictingFiles))
                    return false;
            }
            else
                CopyUserMaterialsFiles(di, destinationPath);

            DeleteDir(di.FullName);

            return true;
        } 
        #endregion

        private static DirectoryInfo ExtractZipFile(string filename)
        {
            // A random name under the system temp path gives each import its own extraction
            // folder.
            var dirName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var tmpDi = new DirectoryInfo(dirName);

            if (!tmpDi.Exists)
                Directory.CreateDirectory(tmpDi.FullName);

            try
            {
                using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // An empty password makes ExtractZipStream leave the archive's password unset.
                    ExtractZipStream(stream, "", tmpDi.FullName);
                }
            }
            catch (Exception)
            {
                // Any failure opening or extracting the archive is reported to callers as null,
                // which the import methods turn into a false result.
                return null;
            }
            return tmpDi;
        }

        private static void ExtractZipStream(Stream stream, string password, string outFolder)
        {
            ZipFile zf = null;
            try
            {
                // ZipFile needs random access to read the central directory, so a stream that
                // cannot seek is first buffered into memory.
                if (stream.CanSeek)
                {
                    zf = new ZipFile(stream);
                }
                else
                {
                    var msi = new MemoryStream();
                    CopyStream(stream, msi);
                    zf = new ZipFile(msi);
                }

                if (!String.IsNullOrEmpty(password))
                    zf.Password = password;

                // The trailing separator makes the prefix check below exact, so a sibling folder
                // such as "...\abc2" does not pass as being inside "...\abc".
                var outRoot = Path.GetFullPath(outFolder);
                if (!outRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    outRoot += Path.DirectorySeparatorChar;

                foreach (ZipEntry zipEntry in zf)
                {
                    if (!zipEntry.IsFile)
                        continue;

                    var entryFileName = zipEntry.Name;
                    var buffer = new byte[4096];

                    String fullZipToPath = Path.GetFullPath(Path.Combine(outRoot, entryFileName));

                    // Entries whose resolved path falls outside the extraction folder, for example
                    // names containing ".." segments, are skipped.
                    if (!fullZipToPath.StartsWith(outRoot, StringComparison.OrdinalIgnoreCase))
                        continue;

                    var zipStream = zf.GetInputStream(zipEntry);

                    string directoryName = Path.GetDirectoryName(fullZipToPath);

                    // Parent folders are created for entries stored in subfolders before the file
                    // is written.
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    using (FileStream streamWriter = File.Create(fullZipToPath))
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
                }
            }
            finally
            {
                if (zf != null)
                {
                    // Owning the stream makes Close also close the underlying file or memory
                    // stream.
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
        }

        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[32768];
            // Copies in 32 KB chunks until Read reports zero bytes, meaning the end of the input.
            while (true)
            {
                int read = input.Read(buffer, 0, buffer.Length);
                if (read <= 0)
                    return;
                output.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Splits searchPatterns on the separator and searches the whole tree once per pattern.
        /// Empty pieces are skipped, and a file matching two patterns is returned twice.
        /// </summary>
        private static FileInfo[] GetFiles(DirectoryInfo di, string searchPatterns, params char[] separator)
        {
            var searchedFiles = new ArrayList();

            foreach (var pattern in searchPatterns.Split(separator))
            {
                if (pattern.Length != 0)
                    searchedFiles.AddRange(di.GetFiles(pattern, SearchOption.AllDirectories));
            }

            return (FileInfo[])searchedFiles.ToArray(typeof(FileInfo));
        }

        private static void CopyUserMaterialsFiles(DirectoryInfo di, string path)
        {
            var files = di.GetFiles("*.*", SearchOption.AllDirectories);

            foreach (var file in files)
            {
                // Gives the file's subfolder relative to the extraction root, e.g.
                // "\Textures\a.jpg" gives "Textures", and an empty string for files at the root.
                string folder = Path.GetDirectoryName(file.FullName.Replace(di.FullName, "")).Remove(0, 1);

                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(Path.Combine(path, folder)))
                    Directory.CreateDirectory(Path.Combine(path, folder));

                CopyFile(file.FullName, path, folder);
            }
        }

        private static void CopyFiles(string tmpPath, IEnumerable<string> files, string path,
                bool overwrite = false, Dictionary<string, string> newNames = null)
        {
            foreach (var file in files)
            {
                // Same relative-folder derivation as CopyUserMaterialsFiles, used to recreate the
                // archive's folder layout under path.
                string folder = Path.GetDirectoryName(file.Replace(tmpPath, "")).Remove(0, 1);

                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(Path.Combine(path, folder)))
                    Directory.CreateDirectory(Path.Combine(path, folder));

                CopyFile(file, path, folder, overwrite, newNames);
            }
        }

        private static void CopyFile(string file, string path, string folder, 
                bool overwrite = false, Dictionary<string, string> newNames = null)
        {
            // The lookup key is the bare name when folder is empty, e.g. "chair" for "chair.h3d".
            // Otherwise it is the relative path with extension, e.g. "Textures\wood.png", which
            // matches the keys Merge builds for renamed textures.
            var fileName = Path.GetFileNameWithoutExtension(file);
            var ext = Path.GetExtension(file);

            if (!string.IsNullOrEmpty(folder))
            {
                fileName = Path.Combine(folder, fileName + ext);
                ext = ""; // as extension already included in filename
            }

            string filenameKey = fileName;

            try
            {
                // Overwrite takes precedence: when it is set, the rename map is ignored and the
                // copy replaces the target.
                fileName = !overwrite && newNames != null &&
                    newNames.ContainsKey(filenameKey) ?
                    newNames[filenameKey] : fileName;

                // With overwrite false, copying onto an existing file throws. The catch below
                // handles it, so that file is left out and the remaining files are still copied.
                File.Copy(file, Path.Combine(path, fileName) + ext, overwrite);
            }
            catch (Exception ex)
            {
                ShowDebugErrorMsg(ex.Message);
            }
        }

        /// <summary>
        /// Loading failures return false. The three readers run only on a loaded document, and what
        /// they fill depends on the existing flag.
        /// </summary>
        private bool ReadXml(string path, bool existing)
        {
            XDocument doc;

            try
            {
                doc = XDocument.Load(path);
            }
            catch
            {
                return false;
            }

            ReadMaterialCategories(doc, existing);
            ReadMaterials(doc, existing);
            ReadMaterialGroups(doc, existing);

            return true;
        }

        private void ReadMaterialCategories(XDocument doc, bool existing)
        {
            // Every element below a MaterialCategories element is considered, and only those with
            // an ID attribute are kept.
            var categories = doc.Descendants("MaterialCategories").Descendants();
            var filtered = categories.Where(el => el.Attribute("ID") != null);

            if (existing)
                _existingCategories = filtered.Select(el => el.Attribute("ID").Value).ToList();
            else
                _importedCategories = filtered.ToDictionary(e => e.Attribute("ID").Value, e => e);
        }

        private void ReadMaterials(XDocument doc, bool existing)
        {
            // Only descendants named Material that carry a Name attribute are used, e.g.
            // `<Material Name="Oak" .../>`.
            var materials = doc.Descendants("Materials").Descendants()
                .Where(el => el.Name.LocalName == "Material");
            var filtered = materials.Where(el => el.Attribute("Name") != null);

            if (existing)
                _existingMaterials = filtered.Select(el => el.Attribute("Name").Value).ToList();
            else
                _importedMaterials = filtered.ToDictionary(e => e.Attribute("Name").Value, e => e);
        }

        private void ReadMaterialGroups(XDocument doc, bool existing)
        {
            var groups = doc.Descendants("Materials").Descendants()
                .Where(el => el.Name.LocalName == "MaterialGroup");

            // Fills _importedGroups whatever the flag is, so in ImportMaterials the second call,
            // on the archive's XML, decides its content. A group without a Name attribute throws
            // here.
            _importedGroups = groups.ToDictionary(e => e.Attribute("Name").Value, e => e);
        }

        private bool Merge(string xmlPath, string tmpPath,
            FileInfo[] existingFiles, FileInfo[] importedFiles, string[] conflictingFiles)
        {
            bool overwrite = false;

            Dictionary<string, string> newCategoryNames = null;
            Dictionary<string, string> newMaterialNames = null;
            Dictionary<string, string> newFileNames = null;

            // Clashes are the category IDs and material names present in both the destination and
            // the archive XML.
            var conflictingCategories = _importedCategories.Keys.Intersect(_existingCategories).ToArray();
            var conflictingMaterials = _importedMaterials.Keys.Intersect(_existingMaterials).ToArray();

            MessagePrompt.Result dlgRes;

            // One dialog covers all three kinds of clash. When none exist, overwrite stays false
            // and no rename maps are built.
            if (CheckConflicts(conflictingCategories, conflictingMaterials, conflictingFiles, out dlgRes))
            {
                if (dlgRes != MessagePrompt.Result.Cancel)
                {
                    if (dlgRes == MessagePrompt.Result.Rename)
                    {
                        if (conflictingCategories.Length != 0)
                            newCategoryNames = GetNewNames(conflictingCategories, _existingCategories);

                        if (conflictingMaterials.Length != 0)
                            newMaterialNames = GetNewNames(conflictingMaterials, _existingMaterials);

                        if (conflictingFiles.Length != 0)
                        {
                            newFileNames = new Dictionary<string, string>();
                            var existingFilenames = existingFiles.Select(e => e.Name).ToList();
                            foreach (var conflictingFilename in conflictingFiles)
                            {
                                // Each new name is added to the list before the next one is
                                // derived, so two renamed textures cannot get the same name. The
                                // stored value keeps the original subfolder.
                                var newFilename = IOUtils.GetNewName(existingFilenames, conflictingFilename);
                                newFileNames[conflictingFilename] = Path.Combine(
                                    Path.GetDirectoryName(conflictingFilename), newFilename);
                                existingFilenames.Add(newFilename);
                            }
                        }
                    }

                    overwrite = dlgRes == MessagePrompt.Result.Overwrite;
                }
                else return false;
            }

            var doc = XDocument.Load(xmlPath);

            // Materials are merged before groups so the material rename map is already fixed when
            // group MaterialRef names are rewritten.
            MergeMaterialCategories(doc, _importedCategories, overwrite, newCategoryNames);
            MergeMaterials(doc, _importedMaterials, overwrite, newMaterialNames, newFileNames);
            MergeMaterialGroups(doc, _importedGroups, overwrite, newMaterialNames);

            doc.Save(xmlPath);
            // Textures are copied into the folder that holds Materials.xml, using the same
            // overwrite flag and texture rename map that were applied to the TexImage attributes.
            CopyFiles(tmpPath, importedFiles.Select(e => e.FullName),
                Path.Combine(Path.GetDirectoryName(xmlPath)), overwrite, newFileNames);

            return true;
        }

        private bool CheckConflicts(string[] conflictingCategories, string[] conflictingMaterials,
            string[] conflictingFiles, out MessagePrompt.Result dlgRes)
        {
            // The out value must be assigned even when nothing clashes. The caller reads it only
            // when this returns true.
            dlgRes = MessagePrompt.Result.Cancel;

            bool conflict = conflictingCategories.Length != 0 ||
                conflictingMaterials.Length != 0 || conflictingFiles.Length != 0;

            if (conflict)
            {
                var sb = new StringBuilder();

                if (conflictingCategories.Length != 0)
                    sb.AppendLine(string.Format("{0} conflicting material category !", conflictingCategories.Length));

                if (conflictingMaterials.Length != 0)
                    sb.AppendLine(string.Format("{0} conflicting material !", conflictingMaterials.Length));

                if (conflictingFiles.Length != 0)
                    sb.AppendLine(string.Format("{0} conflicting texture file !", conflictingFiles.Length));

                sb.AppendLine("\nHow do you want to proceed ?");

                dlgRes = MessagePrompt.Show(sb.ToString(), "Import user materials");
            }

            return conflict;
        }

        private Dictionary<string, string> GetNewNames(IEnumerable<string> conflictingNames, 
            IEnumerable<string> existingNames)
        {
            // The working list grows with each generated name so later names avoid both the
            // existing names and earlier renames.
            var dict = new Dictionary<string, string>();
            var names = existingNames.ToList();

            foreach (var name in conflictingNames)
            {
                var newName = IOUtils.GetNewName(names, name);
                dict[name] = newName;
                names.Add(newName);
            }

            return dict;
        }

        private void MergeMaterialCategories(XDocument doc, Dictionary<string, XElement> importedCategories,
            bool overwrite, Dictionary<string, string> newCategoryNames)
        {
            // Categories are merged only when the destination already has a MaterialCategories
            // element. Otherwise the imported categories are not added.
            var xparent = doc.Root.Descendants("MaterialCategories").FirstOrDefault();

            if (xparent == null)
                return;

            MergeXmlElements(xparent, "MaterialCategory", "ID", importedCategories, overwrite, newCategoryNames);
        }

        private void MergeMaterials(XDocument doc, Dictionary<string, XElement> importedMaterials,
            bool overwrite, Dictionary<string, string> newMaterialNames, Dictionary<string, string> newFileNames)
        {
            // Materials are searched anywhere in the document, and imported ones that are new or
            // renamed are appended directly under the root.
            MergeXmlElements(doc.Root, "Material", "Name", importedMaterials, overwrite, newMaterialNames, newFileNames);
        }

        private void MergeMaterialGroups(XDocument doc, Dictionary<string, XElement> importedGroups,
            bool overwrite, Dictionary<string, string> newMaterialNames)
        {
            var xparent = doc.Root;
            var name = "MaterialGroup";
            var attrName = "Name";

            foreach (var entry in importedGroups)
            {
                var xelem = xparent.Descendants(name).Where(e =>
                    e.Attribute(attrName).Value == entry.Key).FirstOrDefault();

                if (xelem == null)
                    xparent.Add(entry.Value);
                else
                {
                    if (overwrite)
                        xelem.ReplaceWith(entry.Value);
                    else if (newMaterialNames != null)
                    {
                        // MaterialRef names are first pointed at renamed materials, so a reference
                        // to a clashing "Oak" now names its renamed copy.
                        foreach (var mr in entry.Value.Descendants("MaterialRef").Where(e =>
                            newMaterialNames.ContainsKey(e.Attribute("Name").Value)))
                        {
                            mr.SetAttributeValue("Name", newMaterialNames[mr.Attribute("Name").Value]);
                        }

                        // XNode.EqualityComparer compares structure and values, so only references
                        // that are not already in the existing group are added. Example: existing
                        // refs A and B, and imported refs B and C, give an added C.
                        var missingRefs = entry.Value.Descendants("MaterialRef").Except(
                            xelem.Descendants("MaterialRef"), XNode.EqualityComparer).ToArray();

                        xelem.Add(missingRefs.ToArray());
                    }
                    else
                        ShowDebugErrorMsg(string.Format("{0} rename error: new name not defined !", name));
                }
            }
        }

        private static void MergeXmlElements(XElement xParent, string name, string attrName,
            Dictionary<string, XElement> importedElements, bool overwrite, 
            Dictionary<string, string> newNames, Dictionary<string, string> newFileNames = null)
        {
            foreach (var entry in importedElements)
            {
                // The attribute is read through a string cast, so elements that lack it compare as
                // null instead of throwing.
                var xelem = xParent.Descendants(name).Where(e =>
                    (string)e.Attribute(attrName) == entry.Key).FirstOrDefault();

                if (xelem == null)
                {
                    if (newFileNames != null)
                    {
                        // A new element still gets its TexImage pointed at a renamed texture,
                        // because texture clashes are independent of name clashes.
                        var texAttr = entry.Value.Attribute("TexImage");
                        if (texAttr != null && newFileNames.ContainsKey(texAttr.Value))
                            entry.Value.SetAttributeValue("TexImage", newFileNames[texAttr.Value]);
                    }

                    xParent.Add(entry.Value);
                }
                else
                {
                    if (overwrite)
                        xelem.ReplaceWith(entry.Value);
                    else if (newNames != null && newNames.ContainsKey(entry.Key))
                    {
                        // The renamed copy is added next to the existing element, so both versions
                        // remain in the document.
                        entry.Value.SetAttributeValue(attrName, newNames[entry.Key]);

                        if (newFileNames != null)
                        {
                            var srcAttr = entry.Value.Attribute("TexImage");
                            if (srcAttr != null && newFileNames.ContainsKey(srcAttr.Value))
                                entry.Value.SetAttributeValue("TexImage", newFileNames[srcAttr.Value]);
                        }

                        xParent.Add(entry.Value);
                    }
                    else
                        ShowDebugErrorMsg(string.Format("{0} rename error: new name not defined !", name));
                }
            }
        }

        private static void DeleteDir(string path)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (System.Exception ex)
            {
                ShowDebugErrorMsg(ex.Message);
            }
        }

        private static void ShowDebugErrorMsg(string msg)
        {
        }
    }
}
