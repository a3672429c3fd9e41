/*
 * Wraps native variables and builds translated views of them. Variable reads its name and data
 * type from native code on every access and folds the many native data types into a few
 * VariableType groups. CreateFromHVariable chooses VariableChoice for list data.
 * TranslatedVariable instances come only from CreateFromVariablesList, which looks up each
 * variable's name in localization tables and keeps those with a destination entry.
 */
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 808, DefaultLabel = "Variable")]
    public partial class Variable : Kernel.dotnet.NativeVariable
    {
        public unsafe Variable(H_Variable* t) : base(t)
        {
        }

        #region Properties

        [Kernel.dotnet.ContextProperty(TranslateID = 52, DefaultLabel = "Name")]
        public unsafe string Name
        {
            get
            {
                // A new managed string is built from the native name on each read, so repeated
                // reads call native code again.
                return new string(Module1.tza(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public unsafe VariableType Type
        {
            get
            {
                // tzj is read on every access. Several native kinds share one group, and a value
                // not listed gives UNDEFINED rather than an error.
                switch (Module1.tzj(pointer))
                {
                    // Every numeric kind here reports INTEGER, DATA_DOUBLE included.
                    case data_type.DATA_DOUBLE:
                    case data_type.DATA_INT:
                    case data_type.DATA_SHORT:
                    case data_type.DATA_BOOL:
                    case data_type.DATA_BYTE:
                    case data_type.DATA_LONG:
                        return VariableType.INTEGER;

                    case data_type.DATA_STR:
                    case data_type.DATA_STR_TRANSLATE:
                        return VariableType.STRING;

                    // DATA_DXF, DATA_PPROFILE and DATA_HLINE report STRING, the same as the text
                    // kinds.
                    case data_type.DATA_DXF:
                    case data_type.DATA_PPROFILE:
                    case data_type.DATA_HLINE:
                        return VariableType.STRING;

                    case data_type.DATA_LIST:
                        return VariableType.CHOICE;

                    // All five kinds here report IMAGE, DATA_TEXT among them.
                    case data_type.DATA_LAYER:
                    case data_type.DATA_GLASS:
                    case data_type.DATA_PPANEL:
                    case data_type.DATA_IMAGE:
                    case data_type.DATA_TEXT:
                        return VariableType.IMAGE;

                    case data_type.DATA_NONE:
                        return VariableType.NONE;

                    default:
                        return VariableType.UNDEFINED;
                }
            }
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Only DATA_LIST gets the VariableChoice subclass. Every other type, DATA_NONE included,
        /// gets a plain Variable around the same pointer.
        /// </summary>
        public static unsafe Variable CreateFromHVariable(H_Variable* p)
        {
            switch (Module1.tzj(p))
            {
                case data_type.DATA_LIST:
                    return new VariableChoice(p);
            }

            return new Variable(p);
        }

        #endregion
    }

    /// <summary>
    /// Pairs a Variable with its names in a destination language and a translation language. All
    /// properties return stored values and make no native calls.
    /// </summary>
    [Kernel.dotnet.ContextClass(TranslateID = 860, DefaultLabel = "Translated Variable")]
    public class TranslatedVariable
    {
        #region Private fields 
        /// <summary>
        /// These fields are set only by CreateFromVariablesList, right after construction. Nothing
        /// shown changes them once the object is returned.
        /// </summary>
        private Kernel.dotnet.eLanguageCode _languageOriginal;
        private Kernel.dotnet.eLanguageCode _languageDestination;
        private Kernel.dotnet.eLanguageCode _languageTranslation;
        private string _translation;
        private string _destination;
        private Variable _variable;
        #endregion

        #region Properties

        [Kernel.dotnet.ContextProperty(TranslateID = 870, DefaultLabel = "Destination Name")]
        public string DestinationName
        {
            get
            {
                return _destination;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 809, DefaultLabel = "Translated Name")]
        public string TranslatedName
        {
            get
            {
                return _translation;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 871, DefaultLabel = "Original Language")]
        public Kernel.dotnet.eLanguageCode OriginalLanguage
        {
            get
            {
                return _languageOriginal;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 872, DefaultLabel = "Destination Language")]
        public Kernel.dotnet.eLanguageCode DestinationLanguage
        {
            get
            {
                return _languageDestination;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 873, DefaultLabel = "Translated Language")]
        public Kernel.dotnet.eLanguageCode TranslatedLanguage
        {
            get
            {
                return _languageTranslation;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 808, DefaultLabel = "Variable")]
        public Variable Variable
        {
            get
            {
                return _variable;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Private, so instances come only from CreateFromVariablesList. _variable stays null until
        /// that method sets it.
        /// </summary>
        private TranslatedVariable()
        {
            _variable = null;
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Returns a new list in input order that holds only the variables found in both tables. An
        /// empty input gives an empty list, and a null input throws NullReferenceException in the
        /// foreach.
        /// </summary>
        public static List<TranslatedVariable> CreateFromVariablesList(List<Variable> variablesList, Kernel.dotnet.eLanguageCode origin, Kernel.dotnet.eLanguageCode destination, Kernel.dotnet.eLanguageCode translation)
        {
            List<TranslatedVariable> _translatedVariables = new List<TranslatedVariable>();

            // The origin and destination tables both use the "VAR_NAME" key, each in its own
            // language. The translation table uses "VAR_TRANS".
            Kernel.dotnet.HN_Localization _origin = new Kernel.dotnet.HN_Localization("VAR_NAME", origin);
            Kernel.dotnet.HN_Localization _destination = new Kernel.dotnet.HN_Localization("VAR_NAME", destination);
            Kernel.dotnet.HN_Localization _translation = new Kernel.dotnet.HN_Localization("VAR_TRANS", translation);

            foreach (Variable v in variablesList)
            {
                // The ID is looked up in the origin table by the variable's name. A result of -1
                // means the name is unknown there, and the variable is dropped. v.Name is read up
                // to three times per variable, each time from native code.
                int id = _origin.SearchID(v.Name);
                if (id != -1)
                {
                    // A variable whose ID has no destination entry is dropped too, so the result
                    // can be shorter than the input.
                    if (_destination.FindID(id))
                    {
                        TranslatedVariable translatedVariable = new TranslatedVariable();
                        translatedVariable._variable = v;

                        object[] args_dest = new object[] { };
                        // The variable's own name goes in as the second argument, and the empty
                        // array passes no extra arguments.
                        translatedVariable._destination = _destination.Translate(id, v.Name, args_dest);

                        object[] args_trans = new object[] { };
                        // The translation lookup gets the name with a "__" prefix. For example,
                        // "Width" becomes "__Width".
                        translatedVariable._translation = _translation.Translate(id, string.Format("__{0}", v.Name), args_trans);

                        translatedVariable._languageOriginal = origin;
                        translatedVariable._languageDestination = destination;
                        // All three language codes are stored as given, even when they are the
                        // same.
                        translatedVariable._languageTranslation = translation;

                        _translatedVariables.Add(translatedVariable);
                    }
                }
            }

            return _translatedVariables;
        }
        #endregion
    }
}
