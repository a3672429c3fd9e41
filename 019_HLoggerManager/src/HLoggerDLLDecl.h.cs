/*
 * Defines two enumerations, one for log categories by application area and one for severity
 * levels.
 */
namespace HLoggerManager
{
    public enum eCategory
    {
        None,
        Debug,
        OpenGL,
        Thermal,
        Solar,
        Statics,
        DynamicSelection,
        License,
        Updater,
        ReportGenerator,
        Panel,
        ConfigurationFile,
        Trims,
    }
    public enum eSeverity
    {
        /// <summary>
        /// None is 0, the default, so an unset severity compares below LOW (1) and CRITICAL (4).
        /// </summary>
        None,
        LOW,
        MEDIUM,
        HIGH,
        CRITICAL,
    }
}
