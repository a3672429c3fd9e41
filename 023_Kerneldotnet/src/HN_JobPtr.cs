namespace Kernel.dotnet
{
    public unsafe partial class HN_JobPtr
    {
        public HN_JobPtr(H_Job* t)
            : base(t)
        {
        }

        /// <summary>
        /// The job that is open in the program.
        /// </summary>
        public static HN_JobPtr GetCurrentJob()
        {
            return new HN_JobPtr(Module1.Job_GetCurrent());
        }
    }
}
