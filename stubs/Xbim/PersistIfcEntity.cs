// Replacement for the xBIM toolkit's entity base: every IFC entity of the model has a STEP label, belongs to
// one model, and lists its explicit attributes in IFC 2x3 schema order for the STEP (ISO 10303-21) file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Xbim.IO;
using Xbim.XbimExtensions.Interfaces;
using Xbim.XbimExtensions.SelectTypes;

namespace Xbim.XbimExtensions.Interfaces
{
    public interface IPersistIfcEntity
    {
        int EntityLabel { get; }
        XbimModel ModelOf { get; }
    }
}

namespace Xbim.XbimExtensions
{
    /// <summary>Which checks XbimModel.Validate makes.</summary>
    [Flags]
    public enum ValidationFlags
    {
        None = 0,
        Inverses = 2
    }

    public abstract class PersistIfcEntity : IPersistIfcEntity
    {
        public int EntityLabel { get; internal set; }
        public XbimModel ModelOf { get; internal set; }

        /// <summary>The explicit attributes, in schema order, as STEP values.</summary>
        internal abstract void Attributes(List<object> values);

        /// <summary>Messages for inverse relations whose cardinality the model breaks.</summary>
        internal virtual IEnumerable<string> BrokenInverses()
        {
            yield break;
        }

        internal string ToStep()
        {
            var values = new List<object>();
            Attributes(values);
            var sb = new StringBuilder();
            sb.Append('#').Append(EntityLabel).Append('=').Append(GetType().Name.ToUpperInvariant()).Append('(');
            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0) sb.Append(',');
                Step.Write(sb, values[i]);
            }
            return sb.Append(");").ToString();
        }
    }

    /// <summary>The derived-attribute value, written as "*".</summary>
    internal sealed class Derived
    {
        public static readonly Derived Value = new Derived();
    }

    /// <summary>STEP encoding of attribute values.</summary>
    internal static class Step
    {
        public static void Write(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null:
                    sb.Append('$');
                    break;
                case Derived _:
                    sb.Append('*');
                    break;
                case IPersistIfcEntity e:
                    sb.Append('#').Append(e.EntityLabel);
                    break;
                case IfcValue value:
                    sb.Append(value.GetType().Name.ToUpperInvariant()).Append('(');
                    Write(sb, value.Value);
                    sb.Append(')');
                    break;
                case string s:
                    String(sb, s);
                    break;
                case bool b:
                    sb.Append(b ? ".T." : ".F.");
                    break;
                case Enum en:
                    sb.Append('.').Append(en.ToString()).Append('.');
                    break;
                case int n:
                    sb.Append(n.ToString(CultureInfo.InvariantCulture));
                    break;
                case long n:
                    sb.Append(n.ToString(CultureInfo.InvariantCulture));
                    break;
                case double d:
                    Real(sb, d);
                    break;
                case float f:
                    Real(sb, f);
                    break;
                case IEnumerable list:
                    sb.Append('(');
                    bool first = true;
                    foreach (var item in list)
                    {
                        if (!first) sb.Append(',');
                        Write(sb, item);
                        first = false;
                    }
                    sb.Append(')');
                    break;
                default:
                    throw new InvalidDataException("No STEP form for " + v.GetType().Name);
            }
        }

        private static void Real(StringBuilder sb, double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            int e = s.IndexOf('E');
            string mantissa = e < 0 ? s : s.Substring(0, e);
            if (mantissa.IndexOf('.') < 0)
                mantissa += ".";
            sb.Append(mantissa).Append(e < 0 ? "" : s.Substring(e));
        }

        /// <summary>A STEP string: quotes and backslashes doubled, characters outside printable ASCII as \X2\.</summary>
        public static void String(StringBuilder sb, string s)
        {
            sb.Append('\'');
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c >= 0x20 && c <= 0x7E)
                {
                    if (c == '\'' || c == '\\') sb.Append(c);
                    sb.Append(c);
                    i++;
                    continue;
                }
                sb.Append("\\X2\\");
                while (i < s.Length && (s[i] < 0x20 || s[i] > 0x7E))
                    sb.Append(((int)s[i++]).ToString("X4"));
                sb.Append("\\X0\\");
            }
            sb.Append('\'');
        }
    }
}
