/*
 * Export edge and infill types and the lists that hold them. Both types compare by value: Equals
 * serializes each side once through a Welnevan SerializationContext, caches the result in a field
 * marked to be skipped, and compares the two documents' InnerXml strings. The lists' FindByValue
 * methods use this to locate a stored entry with the same content as a given type. The two types
 * are built the same way and differ only in their class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

namespace Framework3D.Export
{
    /// <summary>
    /// Common shape of edge and infill types: three string attributes plus a parameter list that
    /// the interface exposes without a setter.
    /// </summary>
    public interface IExportType
    {
        string Name { get; set; }
        string ID { get; set; }
        string Type { get; set; }
        List<ExportParameter> ExportParameters { get; }
    }

    public class ExportEdgeType : IExportType
    {
        /// <summary>
        /// Cache of this object's serialized form; the skip attribute keeps the cache out of the
        /// object's own serialization.
        /// </summary>
        [SkipAttribute]
        private SerializationContext _ser = null;


        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("ID")]
        public string ID { get; set; }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlElement("ExportIntegerParameter", typeof(ExportIntegerParameter))]
        [XmlElement("ExportRealParameter", typeof(ExportRealParameter))]
        [XmlElement("ExportBooleanParameter", typeof(ExportBooleanParameter))]
        [XmlElement("ExportChoiceParameter", typeof(ExportChoiceParameter))]
        [XmlElement("ExportDatabaseCodeParameter", typeof(ExportDatabaseCodeParameter))]
        [XmlElement("ExportRealValuesParameter", typeof(ExportRealValuesParameter))]
        [XmlElement("ExportArticleParameter", typeof(ExportArticleParameter))]
        [XmlElement("ExportVariablesParameter", typeof(ExportVariablesParameter))]
        [XmlElement("ExportFixedGlazingParameter", typeof(ExportFixedGlazingParameter))]
        public List<ExportParameter> ExportParameters { get; set; }

        public ExportEdgeType()
        {
            ExportParameters = new List<ExportParameter>();
        }

        /// <summary>
        /// Serializes on first access and reuses that document afterwards, so Equals sees the
        /// object's contents as they were at its first comparison; later changes do not alter the
        /// result.
        /// </summary>
        private SerializationContext SerializationContext
        {
            get
            {
                if (_ser == null)
                {
                    _ser = new SerializationContext(null);
                    _ser.Serialize(this);
                }
                return _ser;
            }
        }

        /// <summary>
        /// Null or another class gives false. Otherwise the two cached XML strings must match
        /// exactly, so any difference that shows up in the XML text makes the types unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (!(obj is ExportEdgeType)) { return false; }
            ExportEdgeType e = obj as ExportEdgeType;
            string one = (SerializationContext.Document.InnerXml);
            string two = (e.SerializationContext.Document.InnerXml);
            if (one == two) { return true; }
            return false; 
        }

        /// <summary>
        /// Combines the hashes of Name, ID and Type with XOR, so all three must be non-null. The
        /// parameter list does not affect the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode()
                ^ ID.GetHashCode()
                ^ Type.GetHashCode();
        }
    }


    public class ExportEdgeTypesList
    {
        [XmlElement("ExportEdgeType", typeof(ExportEdgeType))]
        public List<ExportEdgeType> ExportEdgeTypes = new List<ExportEdgeType>();

        /// <summary>
        /// Linear search that returns the first stored entry equal in value to edgeType, or null
        /// when none is. Calling Equals on the argument builds its cached XML once, and each
        /// entry's XML is built on its first comparison.
        /// </summary>
        public ExportEdgeType FindByValue(ExportEdgeType edgeType)
        {
            foreach (ExportEdgeType et in this.ExportEdgeTypes)
            {
                if (edgeType.Equals(et))
                {
                    return et;
                }
            }
            return null;
        }
    }

    public class ExportInfillType : IExportType
    {
        [Skip]
        private SerializationContext _ser = null;

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("ID")]
        public string ID { get; set; }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlElement("ExportIntegerParameter", typeof(ExportIntegerParameter))]
        [XmlElement("ExportRealParameter", typeof(ExportRealParameter))]
        [XmlElement("ExportBooleanParameter", typeof(ExportBooleanParameter))]
        [XmlElement("ExportChoiceParameter", typeof(ExportChoiceParameter))]
        [XmlElement("ExportDatabaseCodeParameter", typeof(ExportDatabaseCodeParameter))]
        [XmlElement("ExportRealValuesParameter", typeof(ExportRealValuesParameter))]
        [XmlElement("ExportArticleParameter", typeof(ExportArticleParameter))]
        [XmlElement("ExportVariablesParameter", typeof(ExportVariablesParameter))]
        [XmlElement("ExportFixedGlazingParameter", typeof(ExportFixedGlazingParameter))]
        public List<ExportParameter> ExportParameters { get; set; }

        public ExportInfillType()
        {
            ExportParameters = new List<ExportParameter>();
        }

        private SerializationContext SerializationContext
        {
            get
            {
                if (_ser == null)
                {
                    _ser = new SerializationContext(null);
                    _ser.Serialize(this);
                }
                return _ser;
            }
        }

        /// <summary>
        /// Same comparison as ExportEdgeType.Equals: null or another class gives false, and
        /// otherwise the cached XML strings must match exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (!(obj is ExportInfillType)) { return false; }
            ExportInfillType e = obj as ExportInfillType;
            string one = (SerializationContext.Document.InnerXml);
            string two = (e.SerializationContext.Document.InnerXml);

            if (one == two) { return true; }
            return false;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode()
                ^ ID.GetHashCode()
                ^ Type.GetHashCode();
        }
    }

    public class ExportInfillTypesList
    {
        [XmlElement("ExportInfillType", typeof(ExportInfillType))]
        public List<ExportInfillType> ExportInfillTypes = new List<ExportInfillType>();

        /// <summary>
        /// Same search as ExportEdgeTypesList.FindByValue, returning the first matching infill type
        /// or null.
        /// </summary>
        public ExportInfillType FindByValue(ExportInfillType infillType)
        {
            foreach (ExportInfillType et in this.ExportInfillTypes)
            {
                if (infillType.Equals(et))
                {
                    return et;
                }
            }
            return null;
        }
    }
}
