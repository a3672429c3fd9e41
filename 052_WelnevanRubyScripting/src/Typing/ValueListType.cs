using Welnevan.RubyScripting.Utils;

namespace Welnevan.RubyScripting.Typing
{
    /// <summary>
    /// The value list as a script type: scripts create "ValueList.new" and fill it with add.
    /// It is no parameter type.
    /// </summary>
    public class ValueListType : UserTypeDescriptor
    {
        public static readonly ValueListType Instance = new ValueListType();

        private ValueListType()
            : base("valuelist", "ValueList", false, typeof(ValueList), typeof(ScriptValueList))
        {
        }

        /// <summary>
        /// A value list is handed on as it is, so the list a script fills is the list the GUI shows.
        /// </summary>
        protected override bool CloneOnS2FConversion
        {
            get { return false; }
        }
    }
}
