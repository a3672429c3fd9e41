namespace Welnevan.RubyScripting.ParameterManagement
{
    /// <summary>
    /// Kinds of source a parameter value can come from.
    /// </summary>
    public enum ValueChangeType
    {
        StaticDefault,
        DynamicDefault,
        Callobject,
        UserGUI,
        UserProgrammatic,
        Locked,

        // The names the RenviRen products use for values set by the program.
        Normal = UserProgrammatic,
        Structural = UserProgrammatic,
        Other = UserProgrammatic
    }
}
