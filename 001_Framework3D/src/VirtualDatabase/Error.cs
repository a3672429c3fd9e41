/*
 * Wraps an integer error number, which can also be given as a Value enum member through its
 * integer value.
 */
namespace Framework3D.VirtualDatabase
{
	public class Error
	{
        private int mErrorNumber;

        public Error(int ErrorNumber)
        {
            mErrorNumber = ErrorNumber;
        }

        /// <summary>
        /// The errors the framework's checks report.
        /// </summary>
        public enum Value
        {
            eConflitContrainteAlignement = 1
        }

        /// <summary>
        /// Error(Value.eConflitContrainteAlignement) stores 1.
        /// </summary>
        public Error(Value value)
            : this((int)value)
        {
        }
	}
}
