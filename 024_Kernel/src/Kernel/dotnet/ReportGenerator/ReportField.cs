using System.Collections.Generic;
using System.Drawing;
using TXTextControl;

namespace Kernel.dotnet.ReportGenerator
{
    /// <summary>
    /// An element of a report template that the generator fills or repeats: a field, image or
    /// barcode of the text, or a table or text frame. Its kind and key are in the name of the
    /// document object (a prefix such as "CTX:" and the path, parameter, script or id); the
    /// object's ID is the field's.
    /// </summary>
    public abstract class ReportField
    {
        public enum eFieldType
        {
            Context,
            ContextGraphic,
            Barcode,
            Parameter,
            ParameterGraphic,
            Script,
            Translation,
            Table,
            TextFrame,
            PARAMETER = Parameter,
            SCRIPT = Script,
            TRANSLATION = Translation,
            TABLE = Table,
            TEXT_FRAME = TextFrame
        }

        public int ID { get; internal set; }
        public abstract eFieldType FieldType { get; }

        /// <summary>
        /// The document object: a TextField, Image, BarcodeFrame, Table or TextFrame.
        /// </summary>
        public object Field { get; internal set; }

        internal TextStructure Structure { get; set; }

        public virtual string Text
        {
            get { return (Field as TextField)?.Text ?? string.Empty; }
            set
            {
                TextField textField = Field as TextField;
                if (textField != null)
                    textField.Text = value;
            }
        }

        /// <summary>
        /// Selects the field's text in the structure's text control.
        /// </summary>
        public void SelectField()
        {
            TextField field = Field as TextField;
            if (field != null && Structure?.TextControl != null)
                Structure.TextControl.Select(field.Start - 1, field.Length);
        }

        /// <summary>
        /// Gives the field's frame (an image or barcode placeholder) the size drawn.
        /// </summary>
        public void Regenerate(int width, int height)
        {
            FrameBase frame = Field as FrameBase;
            if (frame != null)
                frame.Size = new Size(width, height);
        }

        internal static string KeyOf(string name, string prefix)
        {
            return name != null && name.StartsWith(prefix) ? name.Substring(prefix.Length) : null;
        }
    }

    /// <summary>
    /// A field that shows a value read from the entry points: its path is in Info, and the label
    /// that names it in the editor has the translation id TranslateID (CONTEXT_RG).
    /// </summary>
    public abstract class ContextField : ReportField
    {
        public const string Prefix = "CTX:";

        public ContextInfo Info { get; internal set; }
        public int TranslateID { get; internal set; }

        public static bool IsContext(string name)
        {
            return KeyOf(name, Prefix) != null;
        }
    }

    public class ContextTextField : ContextField
    {
        public override eFieldType FieldType => eFieldType.Context;
    }

    /// <summary>
    /// A picture read from the entry points; in the editor a placeholder of the image's size.
    /// </summary>
    public class ContextImageField : ContextField
    {
        public override eFieldType FieldType => eFieldType.ContextGraphic;

        /// <summary>
        /// The label of the placeholder, drawn at the size the image was given.
        /// </summary>
        public string Label { get; private set; }

        public void Regenerate(string label, int width, int height)
        {
            Label = label;
            Regenerate(width, height);
        }
    }

    public class ContextBarcodeField : ContextField
    {
        public override eFieldType FieldType => eFieldType.Barcode;
    }

    /// <summary>
    /// A field that shows the value of a report parameter (or, for an image parameter, its image).
    /// </summary>
    public class ParameterField : ReportField
    {
        public const string Prefix = "PRM:";

        public Parameter Parameter { get; internal set; }

        public override eFieldType FieldType => Field is TextField ? eFieldType.Parameter : eFieldType.ParameterGraphic;

        public string Name
        {
            get { return Parameter?.Name ?? KeyOf((Field as TextField)?.Name ?? (Field as FrameBase)?.Name, Prefix); }
        }

        /// <summary>
        /// The name of the parameter the field of that name shows, or null for another field.
        /// </summary>
        public static string IsParameter(string name)
        {
            return KeyOf(name, Prefix);
        }

        /// <summary>
        /// Renames the parameter and every field that shows it.
        /// </summary>
        public void SetName(string name)
        {
            Structure.UpdateTextControlParametersName(Name, name);
        }
    }

    /// <summary>
    /// A field that shows what a script returns. A linked field runs a script of the report's
    /// ScriptsDefinitions; another holds its own code.
    /// </summary>
    public class ScriptField : ReportField
    {
        public const string Prefix = "SCR:";

        public string ScriptName { get; internal set; }

        public override eFieldType FieldType => eFieldType.Script;

        public bool IsLinked
        {
            get { return Structure != null && Structure.ScriptsDefinitions.ContainsKey(ScriptName); }
        }

        /// <summary>
        /// The name of the script the field of that name runs, or null for another field.
        /// </summary>
        public static string IsScript(string name)
        {
            return KeyOf(name, Prefix);
        }
    }

    /// <summary>
    /// A fixed label written in every language of the report; the field shows the current one.
    /// </summary>
    public class TranslationField : ReportField
    {
        public const string Prefix = "TRL:";

        public Dictionary<eLanguageCode, string> Translations { get; } = new Dictionary<eLanguageCode, string>();

        public override eFieldType FieldType => eFieldType.Translation;

        public static bool IsTranslation(string name)
        {
            return KeyOf(name, Prefix) != null;
        }

        /// <summary>
        /// Sets the label of a language; the field shows it when it is the current language.
        /// </summary>
        public void SetLanguage(eLanguageCode language, string text)
        {
            Translations[language] = text;
            if (Structure != null && Structure.CurrentLanguage == language)
                Text = text;
            if (Structure != null)
                Structure.TranslationsData[ID] = new Dictionary<eLanguageCode, string>(Translations);
        }

        /// <summary>
        /// Takes the text edited in the field as the label of the current language.
        /// </summary>
        public void UpdateCurrent()
        {
            SetLanguage(Structure.CurrentLanguage, Text);
        }

        public void ReadFrom(Dictionary<eLanguageCode, string> translations)
        {
            Translations.Clear();
            foreach (KeyValuePair<eLanguageCode, string> translation in translations)
                Translations[translation.Key] = translation.Value;
        }
    }

    /// <summary>
    /// A table or text frame: with a CodeListLoop it repeats its content for each item of a list.
    /// </summary>
    public abstract class LoopableField : ReportField
    {
        public CodeListLoop? CodeListLoop { get; set; }
    }

    public class TableField : LoopableField
    {
        public override eFieldType FieldType => eFieldType.Table;
    }

    public class TextFrameField : LoopableField
    {
        public override eFieldType FieldType => eFieldType.TextFrame;

        public new TextFrame Field
        {
            get { return (TextFrame)base.Field; }
        }
    }
}
