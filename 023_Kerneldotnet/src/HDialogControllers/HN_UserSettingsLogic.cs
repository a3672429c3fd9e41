namespace HDialogControllers
{
    /// <summary>
    /// A settings page of the user configuration: its values are read from and written to the
    /// current user's configuration by name.
    /// </summary>
    public abstract unsafe class HN_UserSettingsLogic
    {
        private readonly string _page;

        protected HN_UserSettingsLogic(string page)
        {
            _page = page;
        }

        protected T Get<T>(string name, T defaultValue)
        {
            object value = Module1.UserConfiguration_GetValue(Kernel.dotnet.HN_UserConfiguration.GetPointer(), _page + "." + name);
            return value is T ? (T)value : defaultValue;
        }

        protected void Set<T>(string name, T value)
        {
            Module1.UserConfiguration_SetValue(Kernel.dotnet.HN_UserConfiguration.GetPointer(), _page + "." + name, value);
        }

        /// <summary>
        /// True when the user is the supervisor (whose data goes to the shared permanent data).
        /// </summary>
        public bool IsSupervisor()
        {
            return Kernel.dotnet.HN_UserConfiguration.GetInstance().GetCode() == Kernel.dotnet.HN_UserConfiguration.GetSupervisorCode();
        }
    }
}
