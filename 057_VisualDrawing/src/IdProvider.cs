using System;

namespace VisualDrawing
{
    /// <summary>
    /// Provides unique identifiers (Guids) for VisualDrawing elements using a customizable Id provider function.
    /// This class follows the Singleton pattern to ensure a single instance.
    /// </summary>
    public class IdProvider
    {
        /// <summary>
        /// Delegate type for Id provider functions.
        /// </summary>
        public delegate Guid IdProviderFunc();

        /// <summary>
        /// The internal delegate that holds the Id provider function.
        /// </summary>
        private IdProviderFunc mNewGuid;

        /// <summary>
        /// Gets or sets the Id provider function. Throws an exception if not set or attempted to be null.
        /// </summary>
        /// <value>The Id provider function.</value>
        /// <exception cref="Exception">Thrown when attempting to set the function to null.</exception>
        public IdProviderFunc NewGuid
        {
            get
            {
                // Unreachable after construction, because the constructor sets a default and the
                // setter rejects null.
                if (mNewGuid == null)
                {
                    throw new Exception("The VisualDrawing.Elements.IdProvider.Provider.NewGuid must be set first.");
                }
                return mNewGuid;
            }
            set
            {
                // Rejecting null here keeps the getter's guard from ever firing.
                if (value == null)
                {
                    throw new Exception("NewGuid delegate can't be set to null.");
                }
                mNewGuid = value;
            }
        }

        /// <summary>
        /// Gets the singleton instance of the IdProvider.
        /// </summary>
        /// <value>The singleton instance of the IdProvider.</value>
        public static IdProvider Provider
        {
            get
            {
                // This lazy setup has no locking, so two threads arriving first together could
                // each build an instance.
                if (mInstance == null)
                {
                    mInstance = new IdProvider();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// The singleton instance of the IdProvider.
        /// </summary>
        private static IdProvider mInstance;

        /// <summary>
        /// Private constructor to prevent direct instantiation.
        /// </summary>
        private IdProvider()
        {
            // Default Id provider function using GUID generation
            mNewGuid = Guid.NewGuid;
        }
    }
}
