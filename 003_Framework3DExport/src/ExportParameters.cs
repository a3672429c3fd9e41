/*
 * Defines the export parameters that XML serialization writes as attributes and elements. Every
 * ExportParameter has a Name, can be cloned, and can be pointed at a named variable through
 * setVariable. Types holding only strings clone with MemberwiseClone, while the list-holding types
 * build a new list and clone each entry, so a copy shares no list with its original.
 * ExportVariablesParameter and ExportFixedGlazingParameter are containers whose XmlElement
 * attributes tie each element name to a concrete subclass. Fixed-glazing entries form a separate
 * hierarchy rooted at ExportFixedGlazingValueParameter.
 */
using System.Collections.Generic;
using Welnevan.Wireframe;
using System.Xml.Serialization;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

namespace Framework3D.Export
{
    /// <summary>
    /// Base of the parameter types, with Name written as an XML attribute. Clone must return a copy
    /// that can be edited without touching the original. setVariable(name) points the parameter at
    /// the variable called name, or does nothing where a type has no value to replace.
    /// </summary>
    public abstract class ExportParameter
    {
        [XmlAttribute("Name")]
        public string Name;

        public abstract ExportParameter Clone();

        public abstract void setVariable(string name);
    }

    public class ExportIntegerParameter : ExportParameter
    {
        [XmlAttribute("Value")]
        public string Value;

        /// <summary>
        /// A memberwise copy is independent here because every field is a string, and strings are
        /// immutable.
        /// </summary>
        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        /// <summary>
        /// The variable name goes straight into Value, and no other field records that Value now
        /// holds a name rather than a number.
        /// </summary>
        public override void setVariable(string name)
        {
            this.Value = name;
        }
    }

    public class ExportRealParameter : ExportParameter
    {
        [XmlAttribute("Value")]
        public string Value;

        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            this.Value = name;
        }
    }

    public class ExportBooleanParameter : ExportParameter
    {
        [XmlAttribute("Value")]
        public string Value;

        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            this.Value = name;
        }
    }

    public class ExportChoiceParameter : ExportParameter
    {
        [XmlAttribute("ID")]
        public string ID;

        [XmlAttribute("Parameter")]
        public string Parameter;

        [XmlAttribute("Value")]
        public string Value;

        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        /// <summary>
        /// Choice, database code and article parameters record the change in Parameter. For
        /// example, Parameter X with Value 2 becomes Parameter Variable with Value W after
        /// setVariable("W"), and ID is left unchanged.
        /// </summary>
        public override void setVariable(string name)
        {
            this.Parameter = "Variable";
            this.Value = name;
        }
    }

    public class ExportDatabaseCodeParameter : ExportParameter
    {
        [XmlAttribute("Parameter")]
        public string Parameter;

        [XmlAttribute("Value")]
        public string Value;

        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            this.Parameter = "Variable";
            this.Value = name;
        }
    }

    /// <summary>
    /// Holds a list of plain numbers; ExportRealValueParameter is not itself an ExportParameter.
    /// </summary>
    public class ExportRealValuesParameter : ExportParameter
    {
        [XmlElement("ExportRealValueParameter", typeof(ExportRealValueParameter))]
        public List<ExportRealValueParameter> RealParameters = new List<ExportRealValueParameter>();

        /// <summary>
        /// Builds a new list and copies each number through the copy constructor, keeping the
        /// order, so editing the clone's entries leaves the original's untouched.
        /// </summary>
        public override ExportParameter Clone()
        {
            ExportRealValuesParameter p = new ExportRealValuesParameter();
            p.Name = this.Name;
            foreach (ExportRealValueParameter e in this.RealParameters)
            {
                p.RealParameters.Add(new ExportRealValueParameter(e));
            }
            return p;
        }

        public override void setVariable(string name)
        {
            //value list. nothing to make variable.
        }
    }

    /// <summary>
    /// A single number written as a Value attribute. The parameterless constructor, which starts at
    /// 0, is the one XmlSerializer needs to rebuild it.
    /// </summary>
    public class ExportRealValueParameter
    {
        [XmlAttribute("Value")]
        public double Value;

        public ExportRealValueParameter()
        {
            Value = 0;
        }

        public ExportRealValueParameter(double v)
        {
            Value = v;
        }

        public ExportRealValueParameter(ExportRealValueParameter erp)
        {
            this.Value = erp.Value;
        }

    }

    public class ExportArticleParameter : ExportParameter
    {
        [XmlAttribute("Parameter")]
        public string Parameter;

        [XmlAttribute("Value")]
        public string Value;

        public override ExportParameter Clone()
        {
            return (ExportParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            this.Parameter = "Variable";
            this.Value = name;
        }
    }

    /// <summary>
    /// A named group whose list accepts every subclass named in the XmlElement attributes,
    /// including ExportVariablesParameter itself, so groups can nest.
    /// </summary>
    public class ExportVariablesParameter : ExportParameter
    {
        [XmlElement("ExportIntegerParameter", typeof(ExportIntegerParameter))]
        [XmlElement("ExportRealParameter", typeof(ExportRealParameter))]
        [XmlElement("ExportBooleanParameter", typeof(ExportBooleanParameter))]
        [XmlElement("ExportChoiceParameter", typeof(ExportChoiceParameter))]
        [XmlElement("ExportDatabaseCodeParameter", typeof(ExportDatabaseCodeParameter))]
        [XmlElement("ExportRealValuesParameter", typeof(ExportRealValuesParameter))]
        [XmlElement("ExportArticleParameter", typeof(ExportArticleParameter))]
        [XmlElement("ExportVariablesParameter", typeof(ExportVariablesParameter))]
        [XmlElement("ExportFixedGlazingParameter", typeof(ExportFixedGlazingParameter))]
        public List<ExportParameter> ExportParameters = new List<ExportParameter>();

        /// <summary>
        /// Clones recursively by calling Clone on each entry, so nested groups and list-holding
        /// entries are copied at every depth.
        /// </summary>
        public override ExportParameter Clone()
        {
            ExportVariablesParameter p = new ExportVariablesParameter();
            p.Name = this.Name;
            foreach (ExportParameter e in this.ExportParameters)
            {
                p.ExportParameters.Add(e.Clone());
            }
            return p;
        }

        public override void setVariable(string name)
        {
            //nothing to make variable.
        }
    }

    public class ExportFixedGlazingParameter : ExportParameter
    {
        [XmlElement("ExportGlassParameter", typeof(ExportGlassParameter))]
        [XmlElement("ExportPanelParameter", typeof(ExportPanelParameter))]
        [XmlElement("ExportVarParameter", typeof(ExportVarParameter))]
        [XmlElement("ExportTableParameter", typeof(ExportTableParameter))]
        public List<ExportFixedGlazingValueParameter> ExportParameters = new List<ExportFixedGlazingValueParameter>();

        public override ExportParameter Clone()
        {
            ExportFixedGlazingParameter p = new ExportFixedGlazingParameter();
            p.Name = this.Name;
            foreach (ExportFixedGlazingValueParameter e in this.ExportParameters)
            {
                p.ExportParameters.Add(e.Clone());
            }
            return p;
        }

        /// <summary>
        /// Discards every entry and leaves one ExportVarParameter whose Name is the given name. For
        /// example, a list holding a glass and a panel entry becomes a single variable entry.
        /// </summary>
        public override void setVariable(string name)
        {
            this.ExportParameters.Clear();
            ExportVarParameter var = new ExportVarParameter();
            var.Name = name;
            this.ExportParameters.Add(var);
        }
    }

    /// <summary>
    /// Base of the fixed-glazing entries. Unlike ExportParameter it has no Name, and each subclass
    /// carries its own attributes.
    /// </summary>
    public abstract class ExportFixedGlazingValueParameter
    {
        public abstract ExportFixedGlazingValueParameter Clone();

        /// <summary>
        /// Each subclass here implements this as a no-op. Turning glazing into a variable is done
        /// by ExportFixedGlazingParameter.setVariable, which swaps in an ExportVarParameter.
        /// </summary>
        public abstract void setVariable(string name);
    }

    public class ExportGlassParameter : ExportFixedGlazingValueParameter
    {
        [XmlAttribute("Thickness")]
        public string Thickness;

        /// <summary>
        /// Memberwise copies are independent because glass, panel, variable and table entries hold
        /// only strings.
        /// </summary>
        public override ExportFixedGlazingValueParameter Clone()
        {
            return (ExportFixedGlazingValueParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            //no value to make variable.
        }

    }

    public class ExportPanelParameter : ExportFixedGlazingValueParameter
    {
        [XmlAttribute("Thickness")]
        public string Thickness;

        [XmlAttribute("Color")]
        public string Color;

        public override ExportFixedGlazingValueParameter Clone()
        {
            return (ExportFixedGlazingValueParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            //no value to make variable.
        }

    }
    /// <summary>
    /// Refers to a variable through its own Name attribute, which is separate from any
    /// ExportParameter Name.
    /// </summary>
    public class ExportVarParameter : ExportFixedGlazingValueParameter
    {
        [XmlAttribute("Name")]
        public string Name;

        public override ExportFixedGlazingValueParameter Clone()
        {
            return (ExportFixedGlazingValueParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            //no value to make variable.
        }
    }

    public class ExportTableParameter : ExportFixedGlazingValueParameter
    {
        [XmlAttribute("ID")]
        public string ID;

        public override ExportFixedGlazingValueParameter Clone()
        {
            return (ExportFixedGlazingValueParameter)this.MemberwiseClone();
        }

        public override void setVariable(string name)
        {
            //no value to make variable.
        }
    }
}
