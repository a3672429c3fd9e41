namespace Framework3D.VirtualDatabase
{
	/// <summary>
	/// Holds an error number; it is stored but not exposed.
	/// </summary>
	public class Error
	{
        private int mErrorNumber;

        public Error(int ErrorNumber)
        {
            mErrorNumber = ErrorNumber;
        }
	}
}
