using Welnevan.Math.LinearAlgebra;
using System;

namespace VisualDrawing
{
    /// <summary>
    /// Represents the result of a snap operation, including the location and type of snap.
    /// </summary>
    public class SnapResult
    {
        /// <summary>
        /// Private field to store the unique identifier of the element.
        /// </summary>
        private Guid mId;

        /// <summary>
        /// Private field to store the type of snap.
        /// </summary>
        private SnapType mType;

        /// <summary>
        /// Private field to store the location of the snap.
        /// </summary>
        private Vect2 mLocation;

        /// <summary>
        /// Gets or sets the identifier of the element.
        /// </summary>
        public Guid Id
        {
            get { return mId; }
            set { mId = value; }
        }

        /// <summary>
        /// Gets or sets the type of the snap.
        /// </summary>
        public SnapType Type
        {
            get { return mType; }
            set { mType = value; }
        }

        /// <summary>
        /// Gets or sets the location of the snap.
        /// </summary>
        public Vect2 Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        /// <summary>
        /// Gets a null (invalid) SnapResult object.
        /// </summary>
        public static SnapResult Null
        {
            // A fresh instance is built on every access, so callers can change it without touching
            // other results; test with IsNull rather than comparing against Null.
            get { return new SnapResult(Guid.Empty, SnapType.None, default(Vect2)); }
        }

        /// <summary>
        /// Gets a value indicating whether this SnapResult is null (invalid).
        /// </summary>
        public bool IsNull
        {
            // Validity depends on Type alone; a result with a real Id and location but
            // SnapType.None still counts as null.
            get { return mType == SnapType.None; }
        }

        /// <summary>
        /// Gets a value indicating whether this SnapResult is not null (valid).
        /// </summary>
        public bool IsNotNull
        {
            get { return mType != SnapType.None; }
        }

        /// <summary>
        /// Initializes a new instance of the SnapResult class.
        /// </summary>
        /// <param name="pId">The unique identifier of the element.</param>
        /// <param name="pType">The type of the snap.</param>
        /// <param name="pLocation">The location of the snap.</param>
        public SnapResult(Guid pId, SnapType pType, Vect2 pLocation)
        {
            // No arguments are checked, so Guid.Empty with a real snap type yields a valid result.
            mId = pId;
            mType = pType;
            mLocation = pLocation;
        }
    }
}
