using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Kernel.dotnet.wrapper;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// How far the generation of a report has come: Current of Total steps.
    /// </summary>
    public class ReportProgress
    {
        public int Current { get; internal set; }
        public int Total { get; internal set; }
    }

    /// <summary>
    /// Generates a report: on a copy of the template's structure, every field gets its value. A
    /// context field reads the path of properties from the entry point named first in it, a
    /// parameter field the value the viewer set (or the definition's), a script field what its
    /// script returns, a translation field the label of the current language. A field that cannot
    /// be filled is an error on its id.
    /// </summary>
    public class Executer
    {
        private readonly Dictionary<string, IEntryPoint> _objects;
        private readonly M_Error _errors;
        private SortedDictionary<string, Parameter> _parameters;
        private readonly ReportProgress _progress = new ReportProgress();
        private readonly ReportProgress _subProgress = new ReportProgress();

        public TextStructure Structure { get; private set; }
        public Stopwatch ExecutionTime { get; } = new Stopwatch();

        public Executer(byte[] text, TextStructure template, Dictionary<string, IEntryPoint> objects, M_Error errors)
        {
            _objects = objects;
            _errors = errors;
            Structure = new TextStructure(text, template.WriteGlobal(), template.WriteReport(), errors);
            Structure.SetCurrentLanguage(template.CurrentLanguage);
            if (template.CurrentStartingLocation != null)
                Structure.InitializeEntryPoint(template.CurrentStartingLocation.Name);
            Structure.SelectedCulture = template.SelectedCulture;
            Structure.ApplyNumberOfDigitsByDefault = template.ApplyNumberOfDigitsByDefault;
            _parameters = Structure.ParametersDefinitions;
        }

        /// <summary>
        /// The parameters as the viewer set them.
        /// </summary>
        public void InitializeViewerParameters(SortedDictionary<string, Parameter> parameters)
        {
            if (parameters != null)
                _parameters = parameters;
        }

        public ReportProgress GetReportProgress()
        {
            return _progress;
        }

        public ReportProgress GetSubReportProgress()
        {
            return _subProgress;
        }

        /// <summary>
        /// Fills every field; the scripts run from the compiled code given, or compiled now when
        /// none is given and the report has scripts. True when no error was found.
        /// </summary>
        public bool ExecuteAll(byte[] dll)
        {
            ExecutionTime.Start();
            int errorCount = _errors.Count;
            Structure.ParseAll();
            List<ReportField> fields = Structure.Fields.ToList();
            _progress.Total = fields.Count;
            object report = null;
            if (fields.OfType<ScriptField>().Any() || !string.IsNullOrWhiteSpace(Structure.ScriptReport))
            {
                report = createReport(dll ?? CodeCompiler.CompileStructure(Structure, _errors));
                if (report != null)
                    invoke(report, "Run", 0);
            }
            foreach (ReportField field in fields)
            {
                try
                {
                    fill(field, report);
                }
                catch (Exception e)
                {
                    _errors.AppendError(field.ID, (e.InnerException ?? e).Message);
                }
                _progress.Current++;
            }
            ExecutionTime.Stop();
            return _errors.Count == errorCount;
        }

        public byte[] ExtractText()
        {
            return Structure.ExtractBinary();
        }

        public void Release()
        {
            Structure.TextControl.Dispose();
        }

        private void fill(ReportField field, object report)
        {
            if (field is ContextTextField)
            {
                field.Text = format(read(((ContextField)field).Info.VariablePath));
            }
            else if (field is ParameterField)
            {
                Parameter parameter;
                if (!_parameters.TryGetValue(((ParameterField)field).Name, out parameter))
                    throw new KeyNotFoundException(string.Format("Parameter '{0}' is not defined", ((ParameterField)field).Name));
                field.Text = parameter.Value ?? string.Empty;
            }
            else if (field is ScriptField)
            {
                if (report != null)
                    field.Text = format(invoke(report, "Script_" + ((ScriptField)field).ScriptName, field.ID));
            }
            else if (field is TranslationField)
            {
                string text;
                if (((TranslationField)field).Translations.TryGetValue(Structure.CurrentLanguage, out text))
                    field.Text = text;
            }
        }

        /// <summary>
        /// The value at the end of a path such as "Job.CustomerAddress.Name": the first name is an
        /// entry point, the others properties; a null on the way gives null.
        /// </summary>
        private object read(string path)
        {
            string[] names = path.Split('.');
            IEntryPoint entryPoint;
            if (!_objects.TryGetValue(names[0], out entryPoint))
                throw new KeyNotFoundException(string.Format("No object '{0}' is given to the report", names[0]));
            object value = entryPoint;
            foreach (string name in names.Skip(1))
            {
                if (value == null)
                    return null;
                PropertyInfo property = value.GetType().GetProperty(name);
                if (property == null)
                    throw new MissingMemberException(value.GetType().Name, name);
                value = property.GetValue(value);
            }
            return value;
        }

        /// <summary>
        /// A number in the report's culture, with its number of decimals when they are applied;
        /// a list as its items, one per line.
        /// </summary>
        private string format(object value)
        {
            CultureInfo culture = Structure.SelectedCulture ?? CultureInfo.CurrentCulture;
            if (value == null)
                return string.Empty;
            if (value is double || value is float || value is decimal)
                return Structure.ApplyNumberOfDigitsByDefault ? ((IFormattable)value).ToString("N", culture) : ((IFormattable)value).ToString(null, culture);
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, culture);
            if (value is IEnumerable && !(value is string))
                return string.Join(Environment.NewLine, ((IEnumerable)value).Cast<object>().Select(format));
            return value.ToString();
        }

        private object createReport(byte[] dll)
        {
            if (dll == null)
                return null;
            Type type = Assembly.Load(dll).GetType(ReportCodeGenerator.ClassName);
            Dictionary<string, object> objects = _objects.ToDictionary(o => o.Key, o => (object)o.Value);
            Dictionary<string, string> parameters = _parameters.ToDictionary(p => p.Key, p => p.Value.Value);
            return Activator.CreateInstance(type, objects, parameters);
        }

        private object invoke(object report, string method, int fieldID)
        {
            try
            {
                return report.GetType().GetMethod(method).Invoke(report, null);
            }
            catch (TargetInvocationException e)
            {
                _errors.AppendError(fieldID, e.InnerException.Message);
                return null;
            }
        }
    }
}
