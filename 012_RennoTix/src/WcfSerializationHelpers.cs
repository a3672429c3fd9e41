/*
 * Converts objects to and from XML with DataContractSerializer and stores projects and profile
 * types as UTF-16 files. The write methods check the target directory and the DataContract
 * attribute, serialize to a string and then write it; the read methods return null for a missing
 * file and otherwise deserialize the whole file. The GetProfileTypes overloads walk a
 * construction's filler constructions and edges down to their extrusions and collect each distinct
 * profile item number into a caller-supplied dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RennoTix
{
    using System.IO;
    using System.Xml;
    using System.Runtime.Serialization;


    public static class WcfSerializationHelpers
    {
        /// <summary>
        /// The serializer is created for the declared type T, not the runtime type. Writing into a
        /// StringBuilder makes XmlWriter declare UTF-16, matching the Unicode encoding used for the
        /// files.
        /// </summary>
        public static string WcfSerializeToString<T>(T instance)
        {
            if (instance == null) throw new ArgumentNullException("instance");

            StringBuilder result = new StringBuilder();

            using (XmlWriter xmlWriter = XmlWriter.Create(result))
            using (XmlDictionaryWriter dictionaryWriter = XmlDictionaryWriter.CreateDictionaryWriter(xmlWriter))
            {
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                dataContractSerializer.WriteObject(dictionaryWriter, instance);
            }

            // Reading the builder only after both writers are disposed ensures their buffered
            // output has been flushed into it.
            return result.ToString();
        }

        public static T WcfDeserializeFromStream<T>(StreamReader streamReader)
        {
            T result;

            // Comments and whitespace are skipped while processing instructions are kept; the
            // reader does not close streamReader, so the caller disposes it.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = false;
            settings.IgnoreWhitespace = true;

            using (XmlReader xmlReader = XmlReader.Create(streamReader, settings))
            using (XmlDictionaryReader dictionaryReader = XmlDictionaryReader.CreateDictionaryReader(xmlReader))
            {
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                result = (T)dataContractSerializer.ReadObject(dictionaryReader);
            }

            return result;
        }

        public static bool IsWcfSerializable(object check)
        {
            if (check == null) throw new ArgumentNullException("check");

            // The runtime type of check is inspected, and the loop stops at the first
            // DataContractAttribute found.
            Type type = check.GetType();
            Attribute[] attributes = Attribute.GetCustomAttributes(type);

            bool isSerializable = false;

            foreach (Attribute attribute in attributes)
                if (attribute is DataContractAttribute)
                {
                    isSerializable = true;
                    break;
                }

            return isSerializable;
        }

        public static bool WriteProjectToFile(DRAVATROProject project, string path)
        {
            // Returns false when the directory of path does not exist, when project has no
            // DataContract attribute, or when any exception occurs; an existing file is
            // overwritten.
            bool success = false;
            try
            {
                string path_named = Path.GetDirectoryName(path);

                if (System.IO.Directory.Exists(path_named))
                {
                    if (WcfSerializationHelpers.IsWcfSerializable(project))
                    {
                        String content = WcfSerializationHelpers.WcfSerializeToString(project);

                        // Text zu Datei schreiben.

                        TextWriter textWriter = new StreamWriter(path, false, System.Text.Encoding.Unicode);
                        textWriter.Write(content);
                        textWriter.Close();
                        success = true;
                    }
                }
            }
            catch (Exception)
            { }
            return success;
        }

        public static DRAVATROProject ReadProjectFromFile(string path)
        {

            DRAVATROProject result = null;
            // A missing file gives null, while errors from reading or deserializing an existing
            // file are not caught and reach the caller.
            if ( File.Exists (path))
            {
                using (StreamReader sr  = new StreamReader(path,System.Text.Encoding.Unicode))
                {
                    result = WcfSerializationHelpers.WcfDeserializeFromStream<DRAVATROProject>(sr);
                }
                
            }

            return result;
        }

        public static void GetProfileType(DRAVATROProfileInstanceWithClippings extrusion, Dictionary<string, string> profileTypes)
        {
          // The dictionary serves as a set of item numbers, with each number stored as both key
          // and value; a number already present is skipped, and a null number makes ContainsKey
          // throw.
          string profile = extrusion.ProfileItemNumber;
          if ( !profileTypes.ContainsKey(profile))
          {
              profileTypes.Add(profile,profile);
          } 
        }

        public static void GetProfileTypes(DRAVATROEdge edge, Dictionary<string, string> profileTypes)
        {

          for (int i = 0 ; i < edge.CountExtrusions(); i++ )
          {
              GetProfileType(edge.GetExtrusionsAt(i), profileTypes);
          }

        }

        public static void GetProfileTypes(DRAVATROConstruction constr, Dictionary<string, string> profileTypes)
        {
           // Filler constructions are visited first through the matching GetProfileTypes overload,
           // then every edge; since duplicates are skipped, the collected set does not depend on
           // this order.
           for (int i = 0 ; i < constr.CountFillerConstructions(); i ++)
           {
               GetProfileTypes(constr.GetFillerConstructionAt(i),profileTypes);
           }
           for (int i = 0; i < constr.CountEdges() ; i++ )
           {
               GetProfileTypes(constr.GetEdgeAt(i), profileTypes);
           }
        }

        public static bool WriteProfileToFile(DRAVATROProfileType profile, string path, bool overwriteExisting)
        {
            bool success = false;
            try
            {
                string path_named = Path.GetDirectoryName(path);

                if (System.IO.Directory.Exists(path_named))
                {
                    // Preset so that with overwriteExisting false and an existing file the method
                    // returns true and leaves that file untouched.
                    success = true;

                    if (overwriteExisting == true || !File.Exists(path))
                    {
                        // Reset before writing, so only a completed write turns the result back to
                        // true.
                        success = false;
                        if (WcfSerializationHelpers.IsWcfSerializable(profile))
                        {
                            String content = WcfSerializationHelpers.WcfSerializeToString(profile);

                            // Text zu Datei schreiben.

                            TextWriter textWriter = new StreamWriter(path, false, System.Text.Encoding.Unicode);
                            textWriter.Write(content);
                            textWriter.Close();
                            success = true;
                        }
                    }
                }
            }

            catch (Exception)
            { }
            return success;
        }

        public static DRAVATROProfileType ReadProfileFromFile(string path)
        {

            DRAVATROProfileType result = null;

            // Mirrors ReadProjectFromFile: null for a missing file, uncaught exceptions otherwise.
            if (File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path, System.Text.Encoding.Unicode))
                {
                    result = WcfSerializationHelpers.WcfDeserializeFromStream<DRAVATROProfileType>(sr);
                }

            }
            return result;
        }

        /// <summary>
        /// For example, directory "C:\\p" and item number "A1" give "C:\\p\\DRAVATRO_PROFIL_A1.xml".
        /// </summary>
        public static string ProfileFileName(string directory, string profileItemNumber)
        {
            string path = "DRAVATRO_PROFIL_";
            path += profileItemNumber;
            path += ".xml";

             string fullpath = Path.Combine(directory, path);

            return fullpath;
        }
    }
}
