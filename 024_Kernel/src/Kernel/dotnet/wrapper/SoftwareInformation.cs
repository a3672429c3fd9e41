namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Information about the running program, for reports.
    /// </summary>
    public class SoftwareInformation
    {
        public static SoftwareInformation GetCurrentSoftwareInformation()
        {
            return new SoftwareInformation();
        }

        public void Release()
        {
        }
    }
}
