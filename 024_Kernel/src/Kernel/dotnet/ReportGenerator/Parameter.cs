using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// A parameter of a report: a value the user sets before the report is generated (a text, a
    /// number, yes or no, a permanent data id, an image), with its label per language. Parameters
    /// form a tree: a yes/no parameter or a group holds the parameters shown under it, listed in
    /// ChildrenParametersNames; a root parameter has no ParentName and is placed by ParentIndex.
    /// </summary>
    public class Parameter
    {
        public enum eParameterType
        {
            eptString,
            eptText,
            eptNumber,
            eptDouble,
            eptBoolean,
            eptChoice,
            eptImage,
            eptGroup,
            IMAGE = eptImage,
            PARAMETER_GROUP = eptGroup
        }

        public string Name { get; set; }
        public eParameterType Type { get; set; }
        public string ParentName { get; set; }
        public int ParentIndex { get; set; }
        public List<string> ChildrenParametersNames { get; set; } = new List<string>();

        /// <summary>
        /// The value as text: the text, the number in the invariant culture, "1" or "0", or the
        /// chosen id; an image parameter keeps its bytes in Image.
        /// </summary>
        public string Value { get; set; }
        public byte[] Image { get; set; }

        /// <summary>
        /// A protected parameter keeps the value the report gives it; the user cannot change it.
        /// </summary>
        public bool IsProtected { get; set; }

        public Dictionary<eLanguageCode, string> Translations { get; set; } = new Dictionary<eLanguageCode, string>();

        public Parameter()
        {
        }

        public Parameter(string name, eParameterType type)
        {
            Name = name;
            Type = type;
        }

        /// <summary>
        /// True for a name that script code can use: a letter or '_' followed by letters, digits
        /// or '_'.
        /// </summary>
        public static bool IsParameterNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && (char.IsLetter(name[0]) || name[0] == '_') && name.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        /// <summary>
        /// The parameters saved for a user (as WriteUserParameters writes them), by name.
        /// </summary>
        public static SortedDictionary<string, Parameter> ReadUserParameters(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                return ReadAll(reader);
            }
        }

        public static byte[] WriteUserParameters(SortedDictionary<string, Parameter> parameters)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                WriteAll(writer, parameters);
                writer.Flush();
                return stream.ToArray();
            }
        }

        internal static SortedDictionary<string, Parameter> ReadAll(BinaryReader reader)
        {
            SortedDictionary<string, Parameter> parameters = new SortedDictionary<string, Parameter>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Parameter parameter = new Parameter(reader.ReadString(), (eParameterType)reader.ReadInt32());
                parameter.ParentName = reader.ReadString();
                parameter.ParentIndex = reader.ReadInt32();
                int children = reader.ReadInt32();
                for (int c = 0; c < children; c++)
                    parameter.ChildrenParametersNames.Add(reader.ReadString());
                parameter.Value = reader.ReadBoolean() ? reader.ReadString() : null;
                int image = reader.ReadInt32();
                parameter.Image = image < 0 ? null : reader.ReadBytes(image);
                parameter.IsProtected = reader.ReadBoolean();
                int translations = reader.ReadInt32();
                for (int t = 0; t < translations; t++)
                    parameter.Translations[(eLanguageCode)reader.ReadInt32()] = reader.ReadString();
                parameters[parameter.Name] = parameter;
            }
            return parameters;
        }

        internal static void WriteAll(BinaryWriter writer, SortedDictionary<string, Parameter> parameters)
        {
            writer.Write(parameters.Count);
            foreach (Parameter parameter in parameters.Values)
            {
                writer.Write(parameter.Name);
                writer.Write((int)parameter.Type);
                writer.Write(parameter.ParentName ?? string.Empty);
                writer.Write(parameter.ParentIndex);
                writer.Write(parameter.ChildrenParametersNames.Count);
                foreach (string child in parameter.ChildrenParametersNames)
                    writer.Write(child);
                writer.Write(parameter.Value != null);
                if (parameter.Value != null)
                    writer.Write(parameter.Value);
                writer.Write(parameter.Image == null ? -1 : parameter.Image.Length);
                if (parameter.Image != null)
                    writer.Write(parameter.Image);
                writer.Write(parameter.IsProtected);
                writer.Write(parameter.Translations.Count);
                foreach (KeyValuePair<eLanguageCode, string> translation in parameter.Translations)
                {
                    writer.Write((int)translation.Key);
                    writer.Write(translation.Value ?? string.Empty);
                }
            }
        }
    }
}
