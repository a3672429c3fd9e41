using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Kernel.dotnet.wrapper;
using TXTextControl;
using TXTextControl.DataVisualization;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// A report template: its text (a text control holding the document, whose fields, images,
    /// barcodes, tables and text frames are the report fields), and its definitions: the
    /// parameters, the scripts with their header, the labels of the translation fields per
    /// language, the starting location, the culture numbers are written in and whether it is a
    /// labels report. WriteGlobal and WriteReport give the definitions and the fields' data as the
    /// permanent data stores them; ExtractBinary gives the text.
    /// </summary>
    public class TextStructure
    {
        private const int Version = 0;

        private readonly List<ReportField> _fields = new List<ReportField>();
        private readonly Dictionary<int, FieldData> _fieldData = new Dictionary<int, FieldData>();
        private readonly M_Error _errors;

        /// <summary>
        /// What a field keeps beyond the name of its document object.
        /// </summary>
        private class FieldData
        {
            public string TypePath = string.Empty;
            public int TranslateID;
            public string CodeList;
        }

        public TextControl TextControl { get; private set; }
        public eLanguageCode CurrentLanguage { get; private set; }
        public StartingLocation CurrentStartingLocation { get; private set; }
        public SortedDictionary<string, Parameter> ParametersDefinitions { get; private set; } = new SortedDictionary<string, Parameter>();
        public Dictionary<string, Script> ScriptsDefinitions { get; } = new Dictionary<string, Script>();

        /// <summary>
        /// Code the generated report class starts with: usings are not allowed, members are.
        /// </summary>
        public string ScriptHeader { get; set; } = string.Empty;

        /// <summary>
        /// Statements run once before the fields are filled.
        /// </summary>
        public string ScriptReport { get; set; } = string.Empty;

        /// <summary>
        /// The labels of each translation field, by field id.
        /// </summary>
        public Dictionary<int, Dictionary<eLanguageCode, string>> TranslationsData { get; } = new Dictionary<int, Dictionary<eLanguageCode, string>>();

        /// <summary>
        /// The culture numbers and dates are written in; null for the user's.
        /// </summary>
        public CultureInfo SelectedCulture { get; set; }

        /// <summary>
        /// True when numbers are written with the culture's number of decimals.
        /// </summary>
        public bool ApplyNumberOfDigitsByDefault { get; set; }

        public bool IsLabelsReport { get; set; }

        public IEnumerable<ReportField> Fields => _fields;

        public IEnumerable<TranslationField> TranslationFields => _fields.OfType<TranslationField>();

        /// <summary>
        /// The languages the labels are written in, the current one included.
        /// </summary>
        public IEnumerable<eLanguageCode> AvailableTranslations
        {
            get { return TranslationsData.Values.SelectMany(t => t.Keys).Concat(new[] { CurrentLanguage }).Distinct().OrderBy(l => l).ToList(); }
        }

        /// <summary>
        /// A structure over a new text control that is not shown, with the given text and data.
        /// </summary>
        public TextStructure(byte[] text, byte[] global, byte[] report, M_Error errors)
            : this(new TextControl(), global, report, errors)
        {
            SetText(text);
        }

        /// <summary>
        /// A structure over the given text control, which holds or will hold the text.
        /// </summary>
        public TextStructure(TextControl textControl, byte[] global, byte[] report, M_Error errors)
        {
            TextControl = textControl;
            _errors = errors;
            CurrentLanguage = HN_UserConfiguration.GetInstance().GetDataLanguage();
            ReadGlobal(global);
            ReadReport(report);
            CurrentStartingLocation = CurrentStartingLocation ?? GetStartingLocations().FirstOrDefault();
        }

        #region Starting locations and languages

        /// <summary>
        /// The entry points a report can start from: the report objects the generator is given
        /// (IEntryPoint) other than Global, which every report reads.
        /// </summary>
        public IEnumerable<StartingLocation> GetStartingLocations()
        {
            return typeof(IEntryPoint).Assembly.GetTypes()
                .Where(t => typeof(IEntryPoint).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t != typeof(Global))
                .OrderBy(t => t.Name)
                .Select(t => new StartingLocation(t.Name, t));
        }

        public void InitializeEntryPoint(string name)
        {
            CurrentStartingLocation = GetStartingLocations().First(l => l.Name == name);
        }

        /// <summary>
        /// Shows the labels of the translation fields in the language.
        /// </summary>
        public void SetCurrentLanguage(eLanguageCode language)
        {
            CurrentLanguage = language;
            foreach (TranslationField field in TranslationFields)
            {
                string text;
                if (field.Translations.TryGetValue(language, out text))
                    field.Text = text;
            }
        }

        public void RemoveLanguage(eLanguageCode language)
        {
            foreach (Dictionary<eLanguageCode, string> translations in TranslationsData.Values)
                translations.Remove(language);
            foreach (TranslationField field in TranslationFields)
                field.Translations.Remove(language);
        }

        #endregion

        #region Text and fields

        /// <summary>
        /// Replaces the text (null empties it) and binds the fields it holds.
        /// </summary>
        public void SetText(byte[] text)
        {
            if (text == null)
            {
                TextControl.Text = string.Empty;
                foreach (TextField field in TextControl.TextFields.ToList())
                    TextControl.TextFields.Remove(field);
            }
            else
            {
                TextControl.Load(text, BinaryStreamType.InternalUnicodeFormat);
            }
            bindFields(null);
        }

        /// <summary>
        /// A new template starts with an empty text.
        /// </summary>
        public void InitializeOnNewText()
        {
            SetText(null);
        }

        public byte[] ExtractBinary()
        {
            byte[] data;
            TextControl.Save(out data, BinaryStreamType.InternalUnicodeFormat);
            return data;
        }

        /// <summary>
        /// Binds the fields again and checks them: a parameter field needs its parameter, a linked
        /// script field its script, a context field a path from a starting location or Global.
        /// Each fault is an error on the field's id; false when there is one.
        /// </summary>
        public bool ParseAll()
        {
            return bindFields(_errors);
        }

        private bool bindFields(M_Error errors)
        {
            _fields.Clear();
            bool valid = true;
            foreach (TextField textField in TextControl.TextFields)
            {
                ReportField field = createField(textField.Name, textField);
                if (field == null)
                    continue;
                string fault = check(field);
                if (fault != null)
                {
                    valid = false;
                    errors?.AppendError(field.ID, fault);
                }
                _fields.Add(field);
            }
            foreach (Image image in TextControl.Images)
                add(createField(image.Name, image));
            foreach (BarcodeFrame barcode in TextControl.Barcodes)
                add(createField(barcode.Name, barcode));
            foreach (Table table in TextControl.Tables)
                add(new TableField { ID = table.ID, Field = table, Structure = this });
            foreach (TextFrame frame in TextControl.TextFrames)
                { ReportField textFrameField = new TextFrameField { ID = frame.ID, Structure = this }; textFrameField.Field = frame; add(textFrameField); }
            foreach (LoopableField loopable in _fields.OfType<LoopableField>())
            {
                FieldData data;
                if (_fieldData.TryGetValue(loopable.ID, out data) && !string.IsNullOrEmpty(data.CodeList))
                    loopable.CodeListLoop = new CodeListLoop(data.CodeList);
            }
            return valid;
        }

        private void add(ReportField field)
        {
            if (field != null)
                _fields.Add(field);
        }

        private string check(ReportField field)
        {
            if (field is ParameterField && ((ParameterField)field).Parameter == null)
                return string.Format("Parameter '{0}' is not defined", ((ParameterField)field).Name);
            if (field is ContextField)
            {
                string root = ((ContextField)field).Info.VariablePath.Split('.')[0];
                if (root != "Global" && (CurrentStartingLocation == null || root != CurrentStartingLocation.Name))
                    return string.Format("'{0}' is not read from the starting location", ((ContextField)field).Info.VariablePath);
            }
            return null;
        }

        /// <summary>
        /// The report field of a document object, from the prefix of its name; null for an object
        /// that is not a field.
        /// </summary>
        private ReportField createField(string name, object documentObject)
        {
            int id = (documentObject as TextField)?.ID ?? (documentObject as FrameBase)?.ID ?? 0;
            FieldData data;
            _fieldData.TryGetValue(id, out data);
            data = data ?? new FieldData();
            ReportField field;
            string key;
            if ((key = ReportField.KeyOf(name, ContextField.Prefix)) != null)
            {
                ContextField context = documentObject is TextField ? new ContextTextField()
                    : documentObject is BarcodeFrame ? new ContextBarcodeField() : new ContextImageField();
                context.Info = new ContextInfo(key, data.TypePath);
                context.TranslateID = data.TranslateID;
                field = context;
            }
            else if ((key = ParameterField.IsParameter(name)) != null)
            {
                Parameter parameter;
                ParametersDefinitions.TryGetValue(key, out parameter);
                field = new ParameterField { Parameter = parameter };
            }
            else if ((key = ScriptField.IsScript(name)) != null)
            {
                field = new ScriptField { ScriptName = key };
            }
            else if (TranslationField.IsTranslation(name))
            {
                TranslationField translation = new TranslationField();
                Dictionary<eLanguageCode, string> translations;
                if (TranslationsData.TryGetValue(id, out translations))
                    translation.ReadFrom(translations);
                field = translation;
            }
            else
            {
                return null;
            }
            field.ID = id;
            field.Field = documentObject;
            field.Structure = this;
            return field;
        }

        /// <summary>
        /// The field of the document object with the id.
        /// </summary>
        public ReportField GetFieldByID(int id)
        {
            return _fields.FirstOrDefault(f => f.ID == id);
        }

        /// <summary>
        /// The field with the id whose document object is of the kind the type names (a text
        /// field, an image, a table, a frame); null when the object with the id is another kind.
        /// </summary>
        public ReportField GetFieldByID(int id, ReportField.eFieldType type)
        {
            return _fields.FirstOrDefault(f => f.ID == id && sameObjectKind(f.FieldType, type));
        }

        private static bool sameObjectKind(ReportField.eFieldType a, ReportField.eFieldType b)
        {
            Func<ReportField.eFieldType, int> kind = t =>
                t == ReportField.eFieldType.Table ? 1 : t == ReportField.eFieldType.TextFrame ? 2 : t == ReportField.eFieldType.ContextGraphic || t == ReportField.eFieldType.ParameterGraphic ? 3 : 0;
            return kind(a) == kind(b);
        }

        /// <summary>
        /// The field an error with the id is about.
        /// </summary>
        public ReportField GetErrorFieldByID(int id)
        {
            return GetFieldByID(id);
        }

        private TextField insert(string name, string text)
        {
            TextField field = new TextField(text) { Name = name };
            TextControl.TextFields.Add(field);
            bindFields(null);
            return field;
        }

        public ContextTextField CreateContextTextField(IFormattedText part, ContextInfo info, int translateID)
        {
            if (part == null)
                return null;
            TextField textField = new TextField("«" + info.Variable + "»") { Name = ContextField.Prefix + info.VariablePath };
            TextControl.TextFields.Add(textField);
            _fieldData[textField.ID] = new FieldData { TypePath = info.TypePath, TranslateID = translateID };
            bindFields(null);
            return GetFieldByID(textField.ID) as ContextTextField;
        }

        public ContextImageField CreateContextImageField(IFormattedText part, int width, ContextInfo info, int translateID)
        {
            if (part == null)
                return null;
            Image image = new Image { ID = nextID(), Name = ContextField.Prefix + info.VariablePath, Size = new System.Drawing.Size(width, width) };
            TextControl.Images.Add(image);
            _fieldData[image.ID] = new FieldData { TypePath = info.TypePath, TranslateID = translateID };
            bindFields(null);
            return GetFieldByID(image.ID) as ContextImageField;
        }

        public ContextBarcodeField CreateBarcodeField(IFormattedText part, BarcodeFrame barcode, ContextInfo info, int translateID)
        {
            if (part == null)
                return null;
            barcode.ID = nextID();
            barcode.Name = ContextField.Prefix + info.VariablePath;
            TextControl.Barcodes.Add(barcode);
            _fieldData[barcode.ID] = new FieldData { TypePath = info.TypePath, TranslateID = translateID };
            bindFields(null);
            return GetFieldByID(barcode.ID) as ContextBarcodeField;
        }

        public ScriptField CreateScriptField(IFormattedText part, string name, Script script)
        {
            if (part == null)
                return null;
            return GetFieldByID(insert(ScriptField.Prefix + name, "«" + name + "»").ID) as ScriptField;
        }

        public ParameterField CreateParameterField(IFormattedText part, Parameter parameter)
        {
            if (part == null)
                return null;
            return GetFieldByID(insert(ParameterField.Prefix + parameter.Name, "«" + parameter.Name + "»").ID) as ParameterField;
        }

        private int nextID()
        {
            return TextControl.TextFields.Select(f => f.ID)
                .Concat(TextControl.Images.Select(i => i.ID)).Concat(TextControl.Barcodes.Select(b => b.ID))
                .Concat(TextControl.Tables.Select(t => t.ID)).Concat(TextControl.TextFrames.Select(f => f.ID))
                .DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// Takes a text field the user inserted into the document as a report field.
        /// </summary>
        public void AddTextField(TextField textField, IFormattedText part, int index)
        {
            bindFields(null);
        }

        public void AddImageField(Image image, IFormattedText part, int index)
        {
            bindFields(null);
        }

        public void AddBarcodeField(BarcodeFrame barcode, IFormattedText part, int index)
        {
            bindFields(null);
        }

        public void AddTable(Table table, IFormattedText part, int index)
        {
            bindFields(null);
        }

        public void AddTextFrame(TextFrame frame, IFormattedText part, int index)
        {
            bindFields(null);
        }

        public void RemoveTextField(TextField textField)
        {
            TranslationsData.Remove(textField.ID);
            Forget(textField.ID, textField);
        }

        public void RemoveImageField(Image image) => Forget(image.ID, image);

        public void RemoveBarcodeField(BarcodeFrame barcode) => Forget(barcode.ID, barcode);

        /// <summary>
        /// Forgets the table as a field; its content stays.
        /// </summary>
        public void RemoveTableSimple(Table table) => Forget(table.ID, table);

        public void RemoveTextFrame(TextFrame frame) => Forget(frame.ID, frame);

        private void Forget(int id, object field)
        {
            _fieldData.Remove(id);
            _fields.RemoveAll(f => f.Field == field);
        }

        #endregion

        #region Parameters

        public void UpdateDefinitions(SortedDictionary<string, Parameter> parameters)
        {
            ParametersDefinitions = parameters ?? new SortedDictionary<string, Parameter>();
            foreach (ParameterField field in _fields.OfType<ParameterField>())
            {
                Parameter parameter;
                ParametersDefinitions.TryGetValue(field.Name, out parameter);
                field.Parameter = parameter;
            }
        }

        /// <summary>
        /// Renames a parameter, and the fields that show it.
        /// </summary>
        public void UpdateTextControlParametersName(string oldName, string newName)
        {
            foreach (TextField field in TextControl.TextFields.Where(f => ParameterField.IsParameter(f.Name) == oldName))
                field.Name = ParameterField.Prefix + newName;
            foreach (Image image in TextControl.Images.Where(i => ParameterField.IsParameter(i.Name) == oldName))
                image.Name = ParameterField.Prefix + newName;
            Parameter parameter;
            if (ParametersDefinitions.TryGetValue(oldName, out parameter))
            {
                ParametersDefinitions.Remove(oldName);
                parameter.Name = newName;
                ParametersDefinitions[newName] = parameter;
            }
            bindFields(null);
        }

        #endregion

        #region Data

        /// <summary>
        /// Takes what was edited in the text into the data: the labels typed into the translation
        /// fields become those of the current language.
        /// </summary>
        public void DataToBuffer()
        {
            foreach (TranslationField field in TranslationFields)
                field.UpdateCurrent();
        }

        public byte[] WriteGlobal()
        {
            return write(writer =>
            {
                writer.Write(Version);
                writer.Write(CurrentStartingLocation?.Name ?? string.Empty);
                Parameter.WriteAll(writer, ParametersDefinitions);
                writer.Write(ScriptsDefinitions.Count);
                foreach (Script script in ScriptsDefinitions.Values)
                {
                    writer.Write(script.Name);
                    writer.Write(script.Code ?? string.Empty);
                }
                writer.Write(ScriptHeader ?? string.Empty);
                writer.Write(ScriptReport ?? string.Empty);
                writer.Write(TranslationsData.Count);
                foreach (KeyValuePair<int, Dictionary<eLanguageCode, string>> field in TranslationsData)
                {
                    writer.Write(field.Key);
                    writer.Write(field.Value.Count);
                    foreach (KeyValuePair<eLanguageCode, string> translation in field.Value)
                    {
                        writer.Write((int)translation.Key);
                        writer.Write(translation.Value ?? string.Empty);
                    }
                }
                writer.Write(SelectedCulture?.Name ?? "?");
                NumberFormatInfo format = (SelectedCulture ?? CultureInfo.InvariantCulture).NumberFormat;
                writer.Write(format.NumberDecimalDigits);
                writer.Write(format.NumberDecimalSeparator);
                writer.Write(format.NumberGroupSeparator);
                writer.Write(ApplyNumberOfDigitsByDefault);
                writer.Write(IsLabelsReport);
            });
        }

        public byte[] WriteReport()
        {
            foreach (LoopableField loopable in _fields.OfType<LoopableField>())
            {
                FieldData data;
                if (!_fieldData.TryGetValue(loopable.ID, out data))
                    _fieldData[loopable.ID] = data = new FieldData();
                data.CodeList = loopable.CodeListLoop?.CodeList;
            }
            return write(writer =>
            {
                writer.Write(Version);
                writer.Write(_fieldData.Count);
                foreach (KeyValuePair<int, FieldData> field in _fieldData)
                {
                    writer.Write(field.Key);
                    writer.Write(field.Value.TypePath ?? string.Empty);
                    writer.Write(field.Value.TranslateID);
                    writer.Write(field.Value.CodeList ?? string.Empty);
                }
            });
        }

        private void ReadGlobal(byte[] global)
        {
            read(global, reader =>
            {
                reader.ReadInt32();
                string location = reader.ReadString();
                CurrentStartingLocation = GetStartingLocations().FirstOrDefault(l => l.Name == location);
                ParametersDefinitions = Parameter.ReadAll(reader);
                int scripts = reader.ReadInt32();
                for (int i = 0; i < scripts; i++)
                {
                    Script script = new Script(reader.ReadString(), reader.ReadString());
                    ScriptsDefinitions[script.Name] = script;
                }
                ScriptHeader = reader.ReadString();
                ScriptReport = reader.ReadString();
                int fields = reader.ReadInt32();
                for (int i = 0; i < fields; i++)
                {
                    int id = reader.ReadInt32();
                    Dictionary<eLanguageCode, string> translations = new Dictionary<eLanguageCode, string>();
                    int count = reader.ReadInt32();
                    for (int t = 0; t < count; t++)
                        translations[(eLanguageCode)reader.ReadInt32()] = reader.ReadString();
                    TranslationsData[id] = translations;
                }
                string culture = reader.ReadString();
                int digits = reader.ReadInt32();
                string decimalSeparator = reader.ReadString();
                string groupSeparator = reader.ReadString();
                if (culture != "?")
                {
                    SelectedCulture = (CultureInfo)CultureInfo.GetCultureInfo(culture).Clone();
                    SelectedCulture.NumberFormat.NumberDecimalDigits = digits;
                    SelectedCulture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                    SelectedCulture.NumberFormat.NumberGroupSeparator = groupSeparator;
                }
                ApplyNumberOfDigitsByDefault = reader.ReadBoolean();
                IsLabelsReport = reader.ReadBoolean();
            });
        }

        private void ReadReport(byte[] report)
        {
            read(report, reader =>
            {
                reader.ReadInt32();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                    _fieldData[reader.ReadInt32()] = new FieldData { TypePath = reader.ReadString(), TranslateID = reader.ReadInt32(), CodeList = reader.ReadString() };
            });
        }

        private static byte[] write(Action<BinaryWriter> body)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                body(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static void read(byte[] data, Action<BinaryReader> body)
        {
            if (data == null || data.Length == 0)
                return;
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
                body(reader);
        }

        #endregion
    }
}
