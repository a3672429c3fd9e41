namespace Kernel.dotnet
{
    /// <summary>
    /// The configuration of the user who is logged in to the program.
    /// </summary>
    public unsafe partial class HN_UserConfiguration : UserConfigurationBase
    {
        public HN_UserConfiguration(HP_UserConfiguration* t)
            : base(t)
        {
        }

        /// <summary>
        /// The kernel's user configuration.
        /// </summary>
        public static HP_UserConfiguration* GetPointer()
        {
            return Module1.UserConfiguration_Get();
        }

        public static HN_UserConfiguration GetInstance()
        {
            return new HN_UserConfiguration(GetPointer());
        }

        /// <summary>
        /// The language of the program's texts.
        /// </summary>
        public eLanguageCode GetProgramLanguage()
        {
            return Module1.UserConfiguration_ProgramLanguage(this.pointer);
        }

        /// <summary>
        /// The language of the data (articles, reports).
        /// </summary>
        public eLanguageCode GetDataLanguage()
        {
            return Module1.UserConfiguration_DataLanguage(this.pointer);
        }

        /// <summary>
        /// True when the user works with a client installation, whose permanent data it may not
        /// edit.
        /// </summary>
        public bool IsClient()
        {
            return Module1.UserConfiguration_IsClient(this.pointer);
        }
    }
}
