/*
 * Keeps a sorted map from material keys to Revit material names, saves and loads it as serialized
 * Unicode text, and records the last saved path under HKCU. Keys are built by ProfileMaterialKey
 * for profile polylines and by LayerMaterialKey for filler layers. MaterialCollector, as a
 * structure worker, gathers those keys from extrusions and fillers into its own sorted map, each
 * paired with the default Revit material name. Profile types come from files under a folder when a
 * path is given, otherwise from the service client, and each item number is loaded once.
 */
#region Namespaces
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.Serialization;
using Autodesk.Revit;
using Microsoft.Win32;
using RennoTix;
using static QuateRex.DRAVATRORevitApp;
#endregion // Namespaces

namespace QuateRex {
  #region MaterialMapping

  /// <summary>
  /// Only the field marked DataMember is part of the data contract used by WriteToFile and
  /// ReadMaterialMappingFromFile.
  /// </summary>
  [DataContract]
  public class MaterialMapping {
    /// <summary>
    /// Value MaterialCollector assigns to every key it collects.
    /// </summary>
    public const string RevitDefaultMaterialName = "_DefaultMaterial";

    /// <summary>
    /// Keys stay sorted, so the index used by GetEntryPairAt follows key order.
    /// </summary>
    [DataMember] private SortedDictionary<string, string> m_mapDRAVATROMaterialToRevitMaterial; // the main collection, mapping DRAVATRO material names to Revit material names

    // MaterialMapping constructor
    public MaterialMapping() {
      m_mapDRAVATROMaterialToRevitMaterial = new SortedDictionary<string, string>();
    }

    // add entries from another MaterialMapping to this MaterialMapping
    public void AddMapping(MaterialMapping mapping) {
      // Entries are copied in the source's key order; a key already present takes the source's
      // value, so A to X here and A to Y in the source leaves A to Y.
      int numEntries = mapping.NumEntries();
      for(int i = 0; i < numEntries; i++) {
        string dravatroMaterial, revitMaterial;
        mapping.GetEntryPairAt(i, out dravatroMaterial, out revitMaterial);
        m_mapDRAVATROMaterialToRevitMaterial[dravatroMaterial] = revitMaterial;
      }
    }

    // AddEntry
    public void AddEntry(string dravatroMaterial, string revitMaterial) {
      // The indexer overwrites an existing key instead of throwing, so repeated calls keep the
      // last value.
      m_mapDRAVATROMaterialToRevitMaterial[dravatroMaterial] = revitMaterial;
    }

    // GetEntry
    public string GetEntry(string dravatroMaterial) {
      // Leaves null when the key is absent, so callers must check the result for null.
      string revitMaterial = null;
      m_mapDRAVATROMaterialToRevitMaterial.TryGetValue(dravatroMaterial, out revitMaterial);
      return revitMaterial;
    }

    // NumEntries
    public int NumEntries() {
      return m_mapDRAVATROMaterialToRevitMaterial.Count;
    }

    // GetEntryPairAt
    public void GetEntryPairAt(int index, out string dravatroMaterial, out string revitMaterial) {
      // ElementAt walks the sorted entries from the start, so each call costs time linear in
      // index, and this method walks twice; an index outside 0 to NumEntries minus one throws.
      dravatroMaterial = m_mapDRAVATROMaterialToRevitMaterial.ElementAt(index).Key;
      revitMaterial = m_mapDRAVATROMaterialToRevitMaterial.ElementAt(index).Value;
		}

    // WriteToFile
    public bool WriteToFile(string path) {
      // Stays false if the folder is missing, the serializability check fails, or any step throws,
      // since exceptions are swallowed below.
      bool bSucceeded = false;
      try {
        string folder = System.IO.Path.GetDirectoryName(path);
        if(System.IO.Directory.Exists(folder) && WcfSerializationHelpers.IsWcfSerializable(this)) {
          string materialMappingString = WcfSerializationHelpers.WcfSerializeToString(this);
          TextWriter profileFileWriter = new StreamWriter(path, false, Encoding.Unicode);
          profileFileWriter.Write(materialMappingString);
          profileFileWriter.Close();
          // The path is stored only after the file has been written and closed.
          WriteMaterialMappingFilenameToRegistry(path);
          bSucceeded = true;
        }
      } catch(Exception) {
      }
      return bSucceeded;
    }

    // ReadMaterialMappingFromFile
    public static MaterialMapping ReadMaterialMappingFromFile(string path) {
      // Returns null when the file does not exist; read or deserialization errors are not caught
      // here.
      MaterialMapping materialMapping = null;
      if(System.IO.File.Exists(path)) {
        StreamReader reader = new StreamReader(path, Encoding.Unicode);
        materialMapping = WcfSerializationHelpers.WcfDeserializeFromStream<MaterialMapping>(reader);
        reader.Close();
      }
      return materialMapping;
    }

    // WriteMaterialMappingFilenameToRegistry
    public static void WriteMaterialMappingFilenameToRegistry(string filename) {
      RegistryKey hkcu = Registry.CurrentUser;
      // Returns without writing if HKCU\Software cannot be opened; missing DRAVATRO subkeys are
      // created.
      RegistryKey hkcuSoftware = hkcu.OpenSubKey(@"Software", true);
      if(hkcuSoftware != null) {
        RegistryKey hkcuSoftwareDRAVATRO = hkcuSoftware.OpenSubKey(@"DRAVATRO", true);
        if(hkcuSoftwareDRAVATRO == null) {
          hkcuSoftwareDRAVATRO = hkcuSoftware.CreateSubKey(@"DRAVATRO");
        }
        RegistryKey hkcuSoftwareDRAVATRORevit = hkcuSoftwareDRAVATRO.OpenSubKey(@"DRAVATRORevit", true);
        if(hkcuSoftwareDRAVATRORevit == null) {
          hkcuSoftwareDRAVATRORevit = hkcuSoftwareDRAVATRO.CreateSubKey(@"DRAVATRORevit");
        }
        // MatMapFile under HKCU\Software\DRAVATRO\DRAVATRORevit is the value
        // ReadMaterialMappingFilenameFromRegistry reads back.
        hkcuSoftwareDRAVATRORevit.SetValue("MatMapFile", filename);
        hkcuSoftwareDRAVATRORevit.Close();
        hkcuSoftwareDRAVATRO.Close();
        hkcuSoftware.Close();
      }
      hkcu.Close();
    }

    // ReadMaterialMappingFilenameFromRegistry
    public static string ReadMaterialMappingFilenameFromRegistry() {
      // Stays empty if Software cannot be opened or any step throws, including a missing
      // MatMapFile value, where GetValue returns null and ToString throws.
      string filename = "";
      try {
        RegistryKey hkcu = Registry.CurrentUser;
        RegistryKey hkcuSoftware = hkcu.OpenSubKey(@"Software", true);
        if(hkcuSoftware != null) {
          RegistryKey hkcuSoftwareDRAVATRO = hkcuSoftware.OpenSubKey(@"DRAVATRO", true);
          if(hkcuSoftwareDRAVATRO == null) {
            hkcuSoftwareDRAVATRO = hkcuSoftware.CreateSubKey(@"DRAVATRO");
          }
          RegistryKey hkcuSoftwareDRAVATRORevit = hkcuSoftwareDRAVATRO.OpenSubKey(@"DRAVATRORevit", true);
          if(hkcuSoftwareDRAVATRORevit == null) {
            hkcuSoftwareDRAVATRORevit = hkcuSoftwareDRAVATRO.CreateSubKey(@"DRAVATRORevit");
          }
          filename = hkcuSoftwareDRAVATRORevit.GetValue("MatMapFile").ToString();
          hkcuSoftwareDRAVATRORevit.Close();
          hkcuSoftwareDRAVATRO.Close();
          hkcuSoftware.Close();
        }
        hkcu.Close();
      } catch(Exception) {
      }
      return filename;
    }

    // ProfileMaterialKey
    public static string ProfileMaterialKey(DRAVATROMaterial material, string itemNumber) {
      // For item "P1" with color "Red", type "Steel" and name "S1" this gives "P1[Red, Steel,
      // S1]"; LayerMaterialKey orders its parts differently, as "S1[Steel, Red]".
      return itemNumber + @"[" + material.MaterialColor.Name + @", " + material.MaterialType + @", " + material.MaterialName + @"]";
    }

    // LayerMaterialKey
    public static string LayerMaterialKey(DRAVATROMaterialLayer layer) {
      return layer.MaterialName + @"[" + layer.MaterialType + @", " + layer.MaterialColor.Name + @"]";
    }

	} // class MaterialMapping

  #endregion // MaterialMapping

  #region MaterialCollector

  // MaterialCollector
  public class MaterialCollector : DRAVATROStructureWorker {
    /// <summary>
    /// Folder of profile files; null or empty means profile types come from the service client.
    /// </summary>
    string m_Path;
    SortedDictionary<string, string> m_MaterialNames;
    /// <summary>
    /// Used as a set of item numbers already handled; every value is an empty string.
    /// </summary>
    Dictionary<string, string> m_ProfileTypes;

    // MaterialCollector
    public MaterialCollector(string path) {
      m_Path = path;
      m_MaterialNames = new SortedDictionary<string, string>();
      m_ProfileTypes = new Dictionary<string, string>();
    }

    // MaterialNames
    public SortedDictionary<string, string> MaterialNames() {
      // Returns the live dictionary, so changes by the caller affect the collector.
      return m_MaterialNames;
    }

    // WorkExtrusion
    public override bool WorkExtrusion(DRAVATROProfileInstanceWithClippings extrusion) {
      DRAVATROProfileType profileType = null;
      // Each item number is loaded and scanned once; later extrusions with the same number skip
      // straight to returning true.
      if(!m_ProfileTypes.ContainsKey(extrusion.ProfileItemNumber)) {
        if(!String.IsNullOrEmpty(m_Path)) {
          string profileFileName = WcfSerializationHelpers.ProfileFileName(m_Path, extrusion.ProfileItemNumber);
          profileType = WcfSerializationHelpers.ReadProfileFromFile(profileFileName);
        } else {
          profileType = DRAVATROService.DRAVATROServiceClient.GetDRAVATROProfileType(extrusion.ProfileItemNumber);
        }
        // The item number is not recorded on failure, so a later extrusion with it tries loading
        // again.
        if(profileType == null) {
          return false;
        }
        int numPolylines = profileType.Profile.Count();
        for(int i = 0; i < numPolylines; i++) {
          // The key uses the loaded type's ItemNumber, not the extrusion's item number.
          string profileMaterialKey = MaterialMapping.ProfileMaterialKey(profileType.Profile.GetPolylineAt(i).Material, profileType.ItemNumber);
          // Assigning through the indexer keeps one entry per distinct key when polylines share a
          // material.
          m_MaterialNames[profileMaterialKey] = MaterialMapping.RevitDefaultMaterialName;
        }
        m_ProfileTypes[extrusion.ProfileItemNumber] = "";
      }
      return true;
    }

    // WorkFiller
    public override bool WorkFiller(DRAVATROFiller filler) {
      // Fillers are not deduplicated; every call re-adds its layer keys, which the indexer makes
      // harmless.
      int numLayers = filler.CountLayers();
      for(int i = 0; i < numLayers; i++) {
        string fillerLayerMaterialKey = MaterialMapping.LayerMaterialKey(filler.GetLayer(i));
        m_MaterialNames[fillerLayerMaterialKey] = MaterialMapping.RevitDefaultMaterialName;
      }
      return true;
    }

  } // class MaterialCollector
  #endregion // MaterialCollector
}
