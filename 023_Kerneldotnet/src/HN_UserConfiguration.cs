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
        /// The configuration new users start from, whose report settings apply to everyone; the
        /// caller releases it.
        /// </summary>
        public static HN_UserConfiguration GetDefaultUser()
        {
            HP_UserConfiguration* user = Module1.UserConfiguration_GetDefault();
            return user == null ? null : new HN_UserConfiguration(user);
        }

        /// <summary>
        /// The configuration of the user with the id, or null when there is none; the caller
        /// releases it.
        /// </summary>
        public static HN_UserConfiguration GetUserByID(H_DbIdPtr id)
        {
            HP_UserConfiguration* user = Module1.UserConfiguration_GetByID(id.ToPointer());
            return user == null ? null : new HN_UserConfiguration(user);
        }

        /// <summary>
        /// The code of the supervisor, whose settings apply to the users of a client installation.
        /// </summary>
        public static string GetSupervisorCode()
        {
            return new string(Module1.UserConfiguration_SupervisorCode());
        }

        public string GetCode()
        {
            return new string(Module1.UserConfiguration_Code(this.pointer));
        }

        /// <summary>
        /// True for a user who may edit the program's own reports and data.
        /// </summary>
        public bool HasSpecialRights()
        {
            return Module1.UserConfiguration_HasSpecialRights(this.pointer);
        }

        /// <summary>
        /// Lets go of a configuration got from GetDefaultUser or GetUserByID.
        /// </summary>
        public void Release()
        {
            Module1.UserConfiguration_Release(this.pointer);
            this.pointer = null;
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
