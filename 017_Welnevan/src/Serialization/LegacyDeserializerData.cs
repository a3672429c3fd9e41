/*
 * Describes legacy deserializers declared with UseLegacyDeserializer attributes. Each entry
 * records the old type name, the current type, a deserializer instance and version checks parsed
 * from constraint strings. AppliesOnVersion requires every check to pass. FindAll builds one entry
 * per attribute found on an assembly's types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization
{
    internal class VersionChecker: IVersionChecker
    {
        private Version _refVersion;
        private Func<Version, Version, bool> _check;

        public VersionChecker(Version refVersion, Func<Version, Version, bool> check)
        {
            _refVersion = refVersion;
            _check = check;
        }

        public bool Check(Version v)
        {
            // A null version fails every comparison check. The assembly version is passed as v1,
            // so "<2.0" means that version < 2.0.
            return (v != null) && _check(v, _refVersion);
        }
    }

    internal class DetectUnknownVersionChecker : IVersionChecker
    {
        public bool Check(Version v)
        {
            // "?" matches only an unknown, null version.
            return (v == null);
        }
    }

    /// <summary>
    /// LegacyDeserializer-hez szükséges adatok (név, Type, Deserializer, Assembly verzió)
    /// </summary>
    internal class LegacyDeserializerData
    {
        public string OldTypeName { get; private set; }
        public Type Type { get; private set; }
        public XmlSerializer Deserializer { get; private set; }
        private IVersionChecker[] _versionCheckers;

        /// <summary>
        /// The deserializer type is instantiated with Activator.CreateInstance, so it needs a
        /// public parameterless constructor and must be an XmlSerializer for the cast to work.
        /// </summary>
        public LegacyDeserializerData(Type type, UseLegacyDeserializerAttribute att)
            : this(type, att.OldTypeName, ((XmlSerializer)Activator.CreateInstance(att.DeserializerType)), att.VersionConstraints)
        { }

        public LegacyDeserializerData(Type type, string oldTypeName, 
            XmlSerializer deserializer, string[] versionConstraints)
        {
            Type = type;
            OldTypeName = oldTypeName;
            Deserializer = deserializer;
            _versionCheckers = versionConstraints.Select(c => {
                // "<=" is tested before "<", and ">=" before ">". Otherwise "<=2.1" would take the
                // "<" branch and try to parse "=2.1". For "<=2.1", Substring(2) gives "2.1" and
                // the check is v <= 2.1. Text with no operator means equality, and Version throws
                // on text it cannot parse.
                if (c.StartsWith("<="))
                    return VC(c, 2, (v1, v2) => v1 <= v2);
                else if (c.StartsWith("<"))
                    return VC(c, 1, (v1, v2) => v1 < v2);
                else if (c.StartsWith(">="))
                    return VC(c, 2, (v1, v2) => v1 >= v2);
                else if (c.StartsWith(">"))
                    return VC(c, 1, (v1, v2) => v1 > v2);
                else if (c == "?")
                    return (IVersionChecker)new DetectUnknownVersionChecker();
                else
                    return VC(c, 0, (v1, v2) => v1 == v2);
            }).ToArray();
        }

        static VersionChecker VC(string s, int startIdx, Func<Version, Version, bool> check)
        {
            return new VersionChecker(new Version(s.Substring(startIdx)), check);
        }

        public bool AppliesOnVersion(Version assemblyVersion)
        {
            // An empty constraint list makes All return true, even for a null version. "?"
            // combined with any comparison can never pass, because "?" needs null and every
            // comparison needs a non-null version.
            return _versionCheckers.All(vc => vc.Check(assemblyVersion));
        }

        /// <summary>
        /// Az assembly típusain található UseLegacyDeserializer attribútumok összegyűjtése
        /// </summary>
        /// <param name="assembly">Aktuális assembly</param>
        /// <returns>Az assembly összes UseLegacyDeserializer attribútumából képzett adatok</returns>
        public static IEnumerable<LegacyDeserializerData> FindAll(Assembly assembly)
        {
            List<LegacyDeserializerData> list = new List<LegacyDeserializerData>();

            foreach (Type type in assembly.GetTypes())
            {
                // inherit is false, so only attributes declared on the type itself are read.
                // Several attributes on one type give several entries.
                foreach (UseLegacyDeserializerAttribute att in type.GetCustomAttributes(typeof(UseLegacyDeserializerAttribute), false))
                {
                    LegacyDeserializerData nuj = new LegacyDeserializerData(type, att);
                    list.Add(nuj);
                }
            }

            return list;
        }
    }
}
