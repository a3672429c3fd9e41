/*
 * Carries a construction's brand, building type, label, comment and metadata, where each metadata
 * key maps to sorted string pairs.
 */
using System.Collections.Generic;

namespace ConstructionExport.IFC
{
    public class ConstructionInfo
    {
        public string Brand;
        public TempBuildingTypeEnum Type;
        public string Label;
        public string Comment;
        public Dictionary<string, SortedDictionary<string, string>> MetaData;
    }
}
