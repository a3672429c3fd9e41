/*
 * Wraps a native framework type reference for compositions and adds an offset and a side that live
 * only in managed fields marked Skip. The constructor rereads data from the native object through
 * UpdateData.
 */
using Welnevan.SerializationBase;
using Welnevan.Serialization.Attributes;

namespace Kernel.dotnet.Framework
{
    public class CompositionTypeReferencePtr : TypeReferencePtr
    {
        [Skip] private double mOffset;
        [Skip] private SideTypeEnum mSide;

        protected override void UpdateData()
        {
            base.UpdateData();
        }

        public unsafe CompositionTypeReferencePtr(H_FrameworkTypeReference* ptr) : base(ptr)
        {
            UpdateData();
        }

        public double Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        public SideTypeEnum Side
        {
            get { return mSide; }
            set { mSide = value; }
        }

        public EndCompositionType EndType
        {
            set {  }
        }
    }
}
