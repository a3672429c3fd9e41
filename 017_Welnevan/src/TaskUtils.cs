using System.Threading.Tasks;

namespace Welnevan
{
    public static class TaskUtils
    {
        /// <summary>
        /// A task that has already finished, for methods with nothing to wait for (net48 has no
        /// Task.CompletedTask).
        /// </summary>
        public static readonly Task CompletedTask = Task.FromResult(true);
    }
}
