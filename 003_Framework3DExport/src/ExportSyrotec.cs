/*
 * Root object that BrataDexerBase.DoSerialize serializes. It groups the source application's name
 * and version, the structure, a construction ID, global variables, and the edge and infill type
 * lists.
 */
using System.Collections.Generic;
using Welnevan.Serialization;
using RenviRen.Structure;
using System.Xml.Serialization;
using System.Xml;

namespace Framework3D.Export
{
    public class ExportSyrotec
    {
        public string SourceApplicationName;
        public string SourceApplicationVersion;

        public RenviRen.Structure.Structure Structure;

        public ExportDefaultConstructionID ConstructionID = new ExportDefaultConstructionID();

        public List<ExportParameter> ExportGlobalVariables = new List<ExportParameter>();

        public ExportEdgeTypesList ExportEdgeTypes = new ExportEdgeTypesList();
        public ExportInfillTypesList ExportInfillTypes = new ExportInfillTypesList();
    }

    public class ExportDefaultConstructionID
    {
        [XmlAttribute("ID")]
        public string ID = "";
    }

    public class ExportGlobalVariableParameter : ExportParameter
    {
        [XmlAttribute("Value")]
        public string Value;

        /// <summary>
        /// MemberwiseClone gives an independent copy because Value is the only field besides Name
        /// and both are strings; setVariable leaves the parameter unchanged.
        /// </summary>
        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }
        public override void setVariable(string name)
        {
            //no value to make variable.
        }
    }
}
